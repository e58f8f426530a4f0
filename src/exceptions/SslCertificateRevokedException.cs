/*
 * Reports a revoked certificate. It stores the serial number as text, the revoking principal, an
 * optional revocation date and a reason name, and builds its message from these plus the
 * certificate name held by the verify base class. The issuer goes to the not-trusted base, but
 * this class supplies its own revoked or revokedNoDate key.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCertificateRevokedException : SslCertificateNotTrustedException
{
    private java.security.Principal certificate;
    private System.String serialNumber;
    private java.security.Principal revokedBy;
    private java.util.Date revocationDate;
    private System.String reason;
    /// <summary>
    /// Indexed by the numeric reason code. Slots 0 and 7 hold null, so those codes, like any code
    /// outside 0 to 8, give a null reason.
    /// </summary>
    private System.String[] reasonString = new System.String[]{null, "KEY_COMPROMISE", "CA_COMPROMISE", "AFFILIATION_CHANGED", "SUPERSEEDED", "CESSATION_OF_OPERATION", "CERTIFICATE_HOLD", null, "REMOVE_FROM_CRL"};
    public SslCertificateRevokedException(java.security.Principal issuer, java.math.BigInteger serialNumber, java.security.Principal revokedBy, java.util.Date revocationDate, int reason):base(issuer)
    {
        // Calls ToString on the BigInteger, so serialNumber must not be null; only its text form
        // is kept.
        this.serialNumber = serialNumber.ToString();
        this.revokedBy = revokedBy;
        this.revocationDate = revocationDate;
        this.reason = reason >= 0 && reason < reasonString.Length ? reasonString[reason] : null;
    }
    public SslCertificateRevokedException(java.security.Principal issuer, System.String serialNumber, java.security.Principal revokedBy, System.String reason):base(issuer)
    {
        this.serialNumber = serialNumber;
        this.revokedBy = revokedBy;
        this.revocationDate = null;
        this.reason = reason;
    }
    public virtual java.math.BigInteger getSerialNumber()
    {
        return null;
    }
    public virtual System.String getRevokedByName()
    {
        return revokedBy.getName();
    }
    public virtual java.util.Date getRevocationDate()
    {
        return revocationDate;
    }
    public virtual int getRevocationReason()
    {
        return 0;
    }
    public override System.String getErrorMessageCode()
    {
        return revocationDate != null?"sslCertificateVerifyException.revoked":"sslCertificateVerifyException.revokedNoDate";
    }
    public override System.Object[] getErrorMessageInserts()
    {
        // getCertificateName comes from the verify base and stays null unless setCertificateName
        // was called.
        return new System.Object[]{getCertificateName(), serialNumber, getRevokedByName(), getRevocationDate(), reason};
    }
}
}
#pragma warning restore 108
