/*
 * Reports an untrusted remote certificate and keeps the issuer as text when one is given. When the
 * issuer is null it uses the NoName message key and no inserts.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCertificateNotTrustedException : SslCertificateVerifyException
{
    private System.String issuer;
    public SslCertificateNotTrustedException(System.String issuerCertificate):base(SslCertificateVerifyException.REMOTE_CERTIFICATE_ERROR)
    {
        issuer = issuerCertificate;
    }
    public SslCertificateNotTrustedException(java.security.Principal issuerCertificate):base(SslCertificateVerifyException.REMOTE_CERTIFICATE_ERROR)
    {
        // The Principal is converted with ToString, so a null Principal throws here rather than
        // producing the NoName form.
        issuer = issuerCertificate.ToString();
    }
    public SslCertificateNotTrustedException():base(SslCertificateVerifyException.REMOTE_CERTIFICATE_ERROR)
    {
        issuer = null;
    }
    public virtual System.String getIssuerCommonName()
    {
        return issuer;
    }
    public override System.String getErrorMessageCode()
    {
        return issuer == null?"sslCertificateVerifyException.notTrustedNoName":"sslCertificateVerifyException.notTrusted";
    }
    public override System.Object[] getErrorMessageInserts()
    {
        return issuer == null?new System.Object[]{}:new System.Object[]{issuer};
    }
}
}
#pragma warning restore 108
