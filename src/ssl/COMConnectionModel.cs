/*
 * A connection model limited to the two RC4 suites that allows every protocol the base class
 * supports.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.obrotro.sdk.security.ssl
{
	public class COMConnectionModel : ConnectionModel
	{
		public COMConnectionModel():base()
		{
			suites = new System.String[] { "TLS_RSA_WITH_RC4_128_SHA", "TLS_RSA_WITH_RC4_128_MD5" };
			for (java.util.Enumeration e = ConnectionModel.enumerateSupportedProtocols(); e.hasMoreElements(); )
			{
				addAllowedProtocol((SslProtocolVersion) e.nextElement());
			}
		}
	}
}
