/*
 * Builds Socks5Socket instances and passes the final destination host and port to each one. One
 * overload connects to the proxy by host and port; the other wraps a lower socket that is already
 * connected.
 */
using System;
using com.obrotro.sdk.security.exceptions;
using com.obrotro.sdk.security.socks.impl;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.obrotro.sdk.security
{
	[JavaFlags(32)]
	public class Socks5SocketFactory
	{
		[JavaThrownExceptions("3;java/net/UnknownHostException;java/io/IOException;com/obrotro/sdk/security/exceptions/Socks5Exception;")]
		public static java.net.Socket createSocket(System.String host, int port, System.String finalHost, int finalPort)
		{
			return new Socks5Socket(host, port, finalHost, finalPort);
		}
		[JavaThrownExceptions("2;java/io/IOException;com/obrotro/sdk/security/exceptions/Socks5Exception;")]
		public static java.net.Socket createSocket(java.net.Socket lower, System.String finalHost, int finalPort)
		{
			// SocketFactory's socket overload of createSocks5Socket comes here; the lower socket
			// serves as the connection to the proxy.
			return new Socks5Socket(lower, finalHost, finalPort);
		}

		[JavaFlags(0)]
		public Socks5SocketFactory()
		{
		}
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227076)]
		public new virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
