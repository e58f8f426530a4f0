/*
 * Reports a certificate failure by its numeric error code, using a single unknown-error message
 * key with the code as the only insert. The loader exception builds on this class.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCertificateException : SslException
{
    public SslCertificateException(int error):base(error)
    {
    }
    public override System.String getErrorMessageCode()
    {
        return "sslCertificateException.unknownError";
    }
    public override System.Object[] getErrorMessageInserts()
    {
        return new System.Object[]{new java.lang.Integer(getError())};
    }
}
}
#pragma warning restore 108
