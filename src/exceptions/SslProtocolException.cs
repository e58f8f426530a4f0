/*
 * Reports a protocol failure under one fixed message key, with the base class error number boxed
 * as a Java Integer as its only insert.
 */
namespace com.obrotro.sdk.security.exceptions
{
	public class SslProtocolException:SslException
	{
		public SslProtocolException(int error):base(error)
		{
		}

		public override string getErrorMessageCode()
		{
			return "sslProtocolException.unknownError";
		}

		public override object[] getErrorMessageInserts()
		{
			object[] inserts = new object[1];
			inserts[0] = new java.lang.Integer(getError());
			return inserts;
		}
	}
}
