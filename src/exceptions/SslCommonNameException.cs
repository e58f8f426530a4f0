/*
 * Reports a certificate whose common name does not match the expected one, and keeps both names
 * for the message with the received name first and the expected name second.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCommonNameException : SslCertificateVerifyException
{
    private System.String expected;
    private System.String received;
    public SslCommonNameException(System.String received, System.String expected):base(SslCertificateVerifyException.COMMON_NAME_UNVERIFIED)
    {
        // Null names become empty strings and all others are trimmed, so the getters and message
        // inserts never hold null.
        this.expected = expected != null?com.ms.vjsharp.lang.StringImpl.trim(expected):"";
        this.received = received != null?com.ms.vjsharp.lang.StringImpl.trim(received):"";
    }
    public virtual System.String getExpectedCommonName()
    {
        return expected;
    }
    public virtual System.String getReceivedCommonName()
    {
        return received;
    }
    public override System.String getErrorMessageCode()
    {
        return "sslCertificateVerifyException.incorrectCommonname";
    }
    public override System.Object[] getErrorMessageInserts()
    {
        return new System.Object[]{getReceivedCommonName(), getExpectedCommonName()};
    }
}
}
#pragma warning restore 108
