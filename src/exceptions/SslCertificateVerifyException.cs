/*
 * Base class for certificate verification failures. It carries an optional certificate name that
 * subclasses set and insert into their messages. On its own it reports an unknown-error key with
 * the numeric code as the only insert.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCertificateVerifyException : SslException
{
    private System.String certificateName;
    [com.ms.vjsharp.cor.JavaFlags(0x0004)]
    public SslCertificateVerifyException(int error):base(error)
    {
    }
    public virtual void  setCertificateName(System.String fullName)
    {
        certificateName = fullName;
    }
    public virtual System.String getCertificateName()
    {
        return certificateName;
    }
    public override System.String getErrorMessageCode()
    {
        return "sslCertificateVerifyException.unknownError";
    }
    public override System.Object[] getErrorMessageInserts()
    {
        return new System.Object[]{new java.lang.Integer(getError())};
    }
}
}
#pragma warning restore 108
