/*
 * Describes a failed certificate revocation list check as one of four reason codes, plus the
 * details that reason needs. The constructor chosen decides which details are set: a date range,
 * an unrecognised critical extension, or neither. getErrorMessageCode turns the reason into a
 * message key, and getErrorMessageInserts builds the matching argument array, which always starts
 * with the certificate name from the base class.
 */
namespace com.obrotro.sdk.security.exceptions
{
	using Date = java.util.Date;

	public class SslInvalidCRLException:SslInvalidCertificateException
	{
		/// <summary>
		/// Clears every detail so the other constructors set only what applies; the reason is kept
		/// here as well as in the base class.
		/// </summary>
		public SslInvalidCRLException(int reasonCode):base(reasonCode)
		{

			effectiveDate = null;
			nextUpdate = null;
			unrecognisedExtension = null;
			this.reasonCode = reasonCode;
		}

		public SslInvalidCRLException(int reasonCode, Date effective,
			Date nextUpdate):this(reasonCode)
		{

			effectiveDate = effective;
			this.nextUpdate = nextUpdate;
		}

		public SslInvalidCRLException(int reasonCode,
			string criticalExtension):this(reasonCode)
		{

			unrecognisedExtension = criticalExtension;
		}

		public virtual int getReasonCode()
		{
			return reasonCode;
		}

		public virtual Date getEffectiveDate()
		{
			return effectiveDate;
		}

		public virtual Date getNextUpdate()
		{
			return nextUpdate;
		}

		public virtual string getUnrecognisedExtension()
		{
			return unrecognisedExtension;
		}

		public override string getErrorMessageCode()
		{
			string code = "sslCertificateVerifyException.invalidCertificate."
				+ "crl.";

			// Reason 2 gives the key ending in crl.unrecognisedExtension; a code outside 1 to 4,
			// such as 7, falls through to crl.unknown.
			switch (getReasonCode())
			{
				case INVALID_DATE_RANGE:
					return code + "invalidDateRange";
				case UNRECOGNISED_EXTENSION:
					return code + "unrecognisedExtension";
				case INVALID_SIGNATURE:
					return code + "invalidSignature";
				case BAD_ENCODING:
					return code + "badEncoding";
				default:
					return code + "unknown";
			}
		}

		public override object[] getErrorMessageInserts()
		{
			int reason = getReasonCode();

			if (reason == INVALID_DATE_RANGE)
			{
				object[] inserts = new object[3];
				inserts[0] = getCertificateName();
				inserts[1] = getEffectiveDate();
				inserts[2] = getNextUpdate();
				return inserts;
			}

			if (reason == UNRECOGNISED_EXTENSION)
			{
				object[] inserts = new object[2];
				inserts[0] = getCertificateName();
				inserts[1] = getUnrecognisedExtension();
				return inserts;
			}

			// Signature and encoding failures carry no detail beyond the certificate name.
			if ((reason == INVALID_SIGNATURE) || (reason == BAD_ENCODING))
			{
				object[] inserts = new object[1];
				inserts[0] = getCertificateName();
				return inserts;
			}

			// For an unrecognised code the number goes in as text, so reason 7 gives the name and
			// "7".
			object[] unknownInserts = new object[2];
			unknownInserts[0] = getCertificateName();
			unknownInserts[1] = getReasonCode().ToString();
			return unknownInserts;
		}

		public const int INVALID_DATE_RANGE = 1;
		public const int UNRECOGNISED_EXTENSION = 2;
		public const int INVALID_SIGNATURE = 3;
		public const int BAD_ENCODING = 4;
		private int reasonCode;
		private Date effectiveDate;
		private Date nextUpdate;
		private string unrecognisedExtension;
	}
}
