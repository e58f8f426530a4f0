/*
 * Defines a fixed set of three protocol versions, and the private constructor allows no others.
 * Each takes the next ordinal in declaration order: SSLV20 is 0, SSLV30 is 1 and TLSV10 is 2.
 * ToString gives its name.
 */
namespace com.obrotro.sdk.security.ssl
{
	public class SslProtocolVersion
	{
		public new virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		private SslProtocolVersion(string anID)
		{
			id = anID;
			ord = upperBound++;
		}

		public override string ToString()
		{
			return id;
		}

		public virtual int getOrdinal()
		{
			return ord;
		}

		private string id;

		public readonly int ord;
		private static int upperBound;
		public static readonly SslProtocolVersion SSLV20 = new SslProtocolVersion("SSLv2");
		public static readonly SslProtocolVersion SSLV30 = new SslProtocolVersion("SSLv3");
		public static readonly SslProtocolVersion TLSV10 = new SslProtocolVersion("TLSv1");
	}
}
