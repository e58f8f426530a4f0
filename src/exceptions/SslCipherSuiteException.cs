/*
 * Reports a cipher suite mismatch as a protocol error, holding the acceptable suites and listing
 * them in a single message insert.
 */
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
    public SslCipherSuiteException(System.String cipherSuite):base(SslException.PROTOCOL_ERROR)
    {
        // A single suite is wrapped in a one-element array, so the same list logic serves both
        // constructors.
        this.acceptableCipherSuites = new System.String[]{cipherSuite};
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
        System.String suiteList = "";
        for (int i = 0; i < acceptableCipherSuites.Length; i++)
        {
            // Suites are joined with " | " and no trailing separator; for example, A and B give "A
            // | B", and an empty array gives an empty string.
            suiteList += acceptableCipherSuites[i] + (i < acceptableCipherSuites.Length - 1 ? " | " : "");
        }
        return new System.Object[]{suiteList};
    }
}
}
#pragma warning restore 108
