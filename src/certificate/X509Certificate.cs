/*
 * A minimal certificate view giving the serial number, the issuer and subject names, and the start
 * and end of the validity period.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;

namespace com.obrotro.sdk.security.certificate
{
	[JavaInterface]
	public interface X509Certificate
	{
		java.math.BigInteger getSerialNumber();
		java.security.Principal getIssuerDN();
		java.security.Principal getSubjectDN();
		java.util.Date getNotAfter();
		java.util.Date getNotBefore();
	}
}
