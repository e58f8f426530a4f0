/*
 * One revoked certificate in a revocation list, with its serial number, revocation date and reason
 * code.
 */
using com.ms.vjsharp.cor;

namespace com.obrotro.sdk.security.certificate
{
	[JavaInterface]
	public interface X509CRLEntry
	{
		/// <summary>
		/// getReasonCode returns one of these codes; no constant here has the value 7.
		/// </summary>
		public const int REASON_UNSPECIFIED = 0;
		public const int REASON_KEY_COMPROMISE = 1;
		public const int REASON_CA_COMPROMISE = 2;
		public const int REASON_AFFILIATION_CHANGED = 3;
		public const int REASON_SUPERSEEDED = 4;
		public const int REASON_CESSATION_OF_OPERATION = 5;
		public const int REASON_CERTIFICATE_HOLD = 6;
		public const int REASON_REMOVE_FROM_CRL = 8;
		java.math.BigInteger getSerialNumber();
		java.util.Date getRevocationDate();
		int getReasonCode();
	}
}
