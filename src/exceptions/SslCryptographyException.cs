/*
 * Reports a cryptography failure by numeric code, using one unknown-error message key with the
 * code as its only insert.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCryptographyException : SslException
{
    public SslCryptographyException(int error):base(error)
    {
    }
    public override System.String getErrorMessageCode()
    {
        return "sslCryptographyException.unknownError";
    }
    public override System.Object[] getErrorMessageInserts()
    {
        return new System.Object[]{new java.lang.Integer(getError())};
    }
}
}
#pragma warning restore 108
