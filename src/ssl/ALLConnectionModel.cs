/*
 * A connection model offering three RSA suites (RC4 with SHA, RC4 with MD5, and 3DES with SHA) and
 * allowing every protocol the base class supports.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;


namespace com.obrotro.sdk.security.ssl
{
	public class ALLConnectionModel : ConnectionModel
	{
		public ALLConnectionModel():base()
		{
			suites = new System.String[] { "TLS_RSA_WITH_RC4_128_SHA", "TLS_RSA_WITH_RC4_128_MD5", "TLS_RSA_WITH_3DES_EDE_CBC_SHA" };
			for (java.util.Enumeration e = ConnectionModel.enumerateSupportedProtocols(); e.hasMoreElements(); )
			{
				addAllowedProtocol((SslProtocolVersion) e.nextElement());
			}
		}
	}
}
