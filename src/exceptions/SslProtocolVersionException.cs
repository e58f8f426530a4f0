/*
 * Reports that the two ends of a connection could not agree on an SSL protocol version. Each
 * constructor fills one pair of fields and nulls the other, and both message methods test
 * offeredProtocols first to tell which pair is in use. An empty offered list or a null offered
 * string selects the refused key with only the acceptable versions; otherwise both lists are
 * inserted.
 */
namespace com.obrotro.sdk.security.exceptions
{
	using SslProtocolVersion = com.obrotro.sdk.security.ssl.SslProtocolVersion;

	public class SslProtocolVersionException:SslProtocolException
	{
		public SslProtocolVersionException(SslProtocolVersion[] offeredProtocols,
			SslProtocolVersion[] acceptableProtocols):base(SslException.PROTOCOL_ERROR)
		{

			this.acceptableString = null;
			this.offeredString = null;
			this.offeredProtocols = offeredProtocols;
			this.acceptableProtocols = acceptableProtocols;
		}

		public SslProtocolVersionException(string acceptableString,
			string offeredString):base(SslException.PROTOCOL_ERROR)
		{

			offeredProtocols = null;
			acceptableProtocols = null;
			this.acceptableString = acceptableString;
			this.offeredString = offeredString;
		}

		public virtual com.obrotro.sdk.security.ssl.SslProtocolVersion[]
			getAcceptableProtocols()
		{
			return acceptableProtocols;
		}

		public virtual com.obrotro.sdk.security.ssl.SslProtocolVersion[]
			getOfferedProtocols()
		{
			return offeredProtocols;
		}

		/// <summary>
		/// Joins version names with " | ", so SSLv3 then TLSv1 gives "SSLv3 | TLSv1", and an empty
		/// array gives an empty string. Reading Length on a null array throws, so the array form
		/// needs acceptableProtocols set.
		/// </summary>
		private string createList(SslProtocolVersion[] versions)
		{
			string builder = "";

			if (versions.Length == 0)
			{
				return builder;
			}

			builder = versions[0].ToString();

			for (int idx = 1; idx < versions.Length; idx++)
			{
				builder += " | " + versions[idx].ToString();
			}

			return builder;
		}

		public override string getErrorMessageCode()
		{
			if (offeredProtocols != null)
			{
				if (offeredProtocols.Length == 0)
				{
					return "sslProtocolException.protocolVersionRefused";
				}

				return "sslProtocolException.protocolVersion";
			}

			if (offeredString == null)
			{
				return "sslProtocolException.protocolVersionRefused";
			}

			return "sslProtocolException.protocolVersion";
		}

		public override object[] getErrorMessageInserts()
		{
			// These branches mirror getErrorMessageCode, so the insert count matches the key
			// chosen: one for the refused key, two otherwise.
			if (offeredProtocols != null)
			{
				if (offeredProtocols.Length == 0)
				{
					object[] inserts = new object[1];
					inserts[0] = createList(acceptableProtocols);
					return inserts;
				}

				object[] bothInserts = new object[2];
				bothInserts[0] = createList(acceptableProtocols);
				bothInserts[1] = createList(offeredProtocols);
				return bothInserts;
			}

			if (offeredString == null)
			{
				object[] inserts = new object[1];
				inserts[0] = acceptableString;
				return inserts;
			}

			object[] bothStrings = new object[2];
			bothStrings[0] = acceptableString;
			bothStrings[1] = offeredString;
			return bothStrings;
		}

		public SslProtocolVersion[] offeredProtocols;
		public SslProtocolVersion[] acceptableProtocols;
		public string acceptableString;
		public string offeredString;
	}
}
