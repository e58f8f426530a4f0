#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCipherSuiteException : SslProtocolException
{
    private System.String[] acceptableCipherSuites;
    public SslCipherSuiteException(System.String[] acceptableCipherSuites):base(SslException.PROTOCOL_ERROR)
    {
        this.acceptableCipherSuites = acceptableCipherSuites;
    }
    public SslCipherSuiteException(System.String cs):base(SslException.PROTOCOL_ERROR)
    {
        this.acceptableCipherSuites = new System.String[]{cs};
    }
    public virtual System.String[] getAcceptableCipherSuites()
    {
        return acceptableCipherSuites;
    }
    public override System.String getErrorMessageCode()
    {
        return "sslProtocolException.cipherSuites";
    }
    public override System.Object[] getErrorMessageInserts()
    {
        // Names are joined with " | " and no trailing separator, so {A, B, C} gives "A | B | C".
        // An empty array gives an empty insert.
        System.String commaSeparatedList = "";
        for (int i = 0; i < acceptableCipherSuites.Length; i++)
        {
            commaSeparatedList += acceptableCipherSuites[i] + (i < acceptableCipherSuites.Length - 1 ? " | " : "");
        }
        return new System.Object[]{commaSeparatedList};
    }
}
}
#pragma warning restore 108
