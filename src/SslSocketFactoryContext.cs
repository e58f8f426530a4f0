using System;
using com.obrotro.sdk.security.exceptions;
using com.obrotro.sdk.security.sslsdk;
using com.obrotro.sdk.security.ssl;
using com.ms.vjsharp.cor;

namespace com.obrotro.sdk.security
{
	public partial class SslSocketFactory
	{
		/// <summary>
		/// The policy offers each protocol the model allows, with the model's suites and
		/// revocation policy, and expects commonName on the server's certificate.
		/// </summary>
		[JavaThrownExceptions("1;com/obrotro/sdk/security/exceptions/SslException;")]
		private static SSLContext createNativeContext(java.net.Socket lower, ConnectionModel model, System.String commonName)
		{
			SSLPolicy policy = new SSLPolicy();
			for (java.util.Enumeration e = model.enumerateAllowedProtocols(); e.hasMoreElements(); )
			{
				policy.setProtocolVersion(((SslProtocolVersion) e.nextElement()).getOrdinal(), false);
			}
			policy.setCipherSuites(System.String.Join(":", model.getCipherSuites()));
			policy.setRevocationPolicy(model.getSslRevocationPolicy());
			policy.setCommonNameVerification(commonName);
			return new SSLContext(lower, policy);
		}
	}
}
