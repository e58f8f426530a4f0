/*
 * Reports that no revocation list could be fetched for an issuer, as a network exception with the
 * fixed NETWORK_ERROR code. The issuer name and the tried URLs are kept for callers to read, but
 * the message key takes no inserts, so neither appears in the formatted message.
 */
namespace com.obrotro.sdk.security.exceptions
{
	public class SslNoCRLException:SslNetworkException
	{
		private string issuerName;
		private string[] attemptedUrl;

		public SslNoCRLException(string issuerName,
			string[] attemptedUrl):base(SslException.NETWORK_ERROR)
		{

			this.issuerName = issuerName;
			this.attemptedUrl = attemptedUrl;
		}

		public SslNoCRLException():base(SslException.NETWORK_ERROR)
		{

			issuerName = null;
			attemptedUrl = null;
		}

		public virtual string getIssuerName()
		{
			return issuerName;
		}

		public virtual string[] getAttemptedUrl()
		{
			return attemptedUrl;
		}

		private string formatUrls(string[] urls)
		{
			string list = "";

			for (int idx = 0; idx < urls.Length; idx++)
			{
				list += urls[idx] + (idx == (urls.Length - 1) ? "" : ", ");
			}

			return list;
		}

		public override string getErrorMessageCode()
		{
			return "sslCertificateVerifyException.revokedNoCrl";
		}

		public override object[] getErrorMessageInserts()
		{
			object[] inserts = new object[0];
			return inserts;
		}
	}
}
