/*
 * A read-only view of a certificate revocation list. It looks up revoked entries by certificate or
 * by serial number and checks whether the list applies to a given certificate.
 */
using com.ms.vjsharp.cor;

namespace com.obrotro.sdk.security.certificate
{
	[JavaInterface]
	public interface X509CRL
	{
		sbyte[] getEncoded();
		java.security.Principal getIssuerDN();
		java.util.Date getNextUpdate();
		java.util.Date getThisUpdate();
		java.util.Vector getRevokedCertificates();
		bool isRevoked(X509Certificate certificate);
		X509CRLEntry getRevokedCertificate(java.math.BigInteger serialNumber);
		bool isCrlForCertificate(X509Certificate certificate);
	}
}
