/*
 * Reports a certificate date failure. It holds the validity window and whether the certificate has
 * already expired or is not yet valid, and chooses its message key and inserts from whatever is
 * known.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCertificateExpiredException : SslCertificateVerifyException
{
    private java.util.Date validFrom;
    private java.util.Date validTo;
    private bool certificateHasExpired;
    public SslCertificateExpiredException(java.util.Date validFrom, java.util.Date validTo):base(SslCertificateVerifyException.CERTIFICATE_DATE_ERROR)
    {
        this.validFrom = validFrom;
        this.validTo = validTo;
        if (validTo != null)
        {
            // Expired means the current time is after validTo. With a null validTo the flag stays
            // false, so the key reads notYetValid.
            certificateHasExpired = new java.util.Date().after(validTo);
        }
    }
    public SslCertificateExpiredException():base(SslCertificateVerifyException.CERTIFICATE_DATE_ERROR)
    {
        validFrom = null;
        validTo = null;
        certificateHasExpired = true;
    }
    public virtual java.util.Date getValidFrom()
    {
        return validFrom;
    }
    public virtual java.util.Date getValidTo()
    {
        return validTo;
    }
    public virtual bool hasExpired()
    {
        return certificateHasExpired;
    }
    public override System.String getErrorMessageCode()
    {
        // Only validFrom decides the NoName suffix; for example, the no-argument constructor gives
        // sslCertificateVerifyException.expiredNoName with no inserts.
        return "sslCertificateVerifyException." + (!certificateHasExpired?"notYetValid":"expired") + (validFrom != null?"":"NoName");
    }
    public override System.Object[] getErrorMessageInserts()
    {
        if (validFrom == null)
        {
            return new System.Object[]{};
        }
        else
        {
            return new System.Object[]{getCertificateName(), getValidFrom(), getValidTo()};
        }
    }
}
}
#pragma warning restore 108
