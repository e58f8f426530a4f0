/*
 * Reports a certificate that fails a usage check. The message key comes straight from the caller,
 * and the certificate name is placed before the caller's arguments.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCertificateUsageException : SslCertificateVerifyException
{
    private System.String reasonResourceId;
    private System.Object[] reasonArgs;
    public SslCertificateUsageException(System.String certificateName, System.String reasonResourceId, System.Object[] reasonArgs):base(SslException.REMOTE_CERTIFICATE_ERROR)
    {
        setCertificateName(certificateName);
        this.reasonResourceId = reasonResourceId;
        this.reasonArgs = reasonArgs != null?reasonArgs:new System.Object[]{};
    }
    public override System.String getErrorMessageCode()
    {
        return reasonResourceId;
    }
    public override System.Object[] getErrorMessageInserts()
    {
        // The caller's arguments shift right by one so the name is always insert 0; for example,
        // args {x, y} become {name, x, y}.
        System.Object[] temp = new System.Object[reasonArgs.Length + 1];
        java.lang.System.arraycopy(reasonArgs, 0, temp, 1, reasonArgs.Length);
        temp[0] = getCertificateName();
        return temp;
    }
}
}
#pragma warning restore 108
