/*
 * A static entry point that creates sockets or hands their creation to other factories. Plain
 * sockets are built directly, SOCKS5 sockets go to Socks5SocketFactory, and SSL and multiplexed
 * SSL sockets go to SslSocketFactory together with a ConnectionModel. The host-and-port overloads
 * open the first TCP connection, either here or inside the delegate. The socket overloads build on
 * a socket that is already connected. The session-clearing and pooling members have empty bodies,
 * and the private constructor keeps callers on the static members.
 */
using System;
using com.obrotro.sdk.security.exceptions;
using com.obrotro.sdk.security.socks.impl;
using com.obrotro.sdk.security.ssl;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.obrotro.sdk.security
{
	public class SocketFactory
	{
		/// <summary>
		/// The body is empty, so calling this has no effect.
		/// </summary>
		public static void  initialise()
		{
		}
		
		public static int getSdkVersionMajor()
		{
			return 3;
		}
		public static int getSdkVersionMinor()
		{
			return 11;
		}
		public static System.String getSdkVersionString()
		{
			// Joins "Native bridge: ", the major number, "." and the minor number; with the values
			// above this gives "Native bridge: 3.11".
			return new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("Native bridge: ").append(getSdkVersionMajor()).ToString()).append(".").ToString()).append(getSdkVersionMinor()).ToString();
		}
		private SocketFactory()
		{
			// Constructor
		}
		
		[JavaThrownExceptions("1;com/obrotro/sdk/security/exceptions/SslException;")]
		public static void  preSeed()
		{
			SslSocketFactory.preSeed();
		}
		
		
		
		
		
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public static void  destroySocket(java.net.Socket socket)
		{
			socket.close();
		}
		
		[JavaThrownExceptions("2;java/net/UnknownHostException;java/io/IOException;")]
		public static java.net.Socket createSocket(System.String host, int port)
		{
			return new java.net.Socket(host, port);
		}
		
		[JavaThrownExceptions("3;java/net/UnknownHostException;java/io/IOException;com/obrotro/sdk/security/exceptions/Socks5Exception;")]
		public static java.net.Socket createSocks5Socket(System.String proxyHost, int proxyPort, System.String finalHost, int finalPort)
		{
			// Connects to the proxy here, then passes that connected socket to the socket overload
			// below, which wraps it through Socks5SocketFactory.createSocket.
			return createSocks5Socket(new java.net.Socket(proxyHost, proxyPort), finalHost, finalPort);
		}
		
		[JavaThrownExceptions("3;java/net/UnknownHostException;java/io/IOException;com/obrotro/sdk/security/exceptions/SslException;")]
		public static java.net.Socket createSslSocket(System.String host, int port, ConnectionModel model)
		{
			// SslSocketFactory opens the TCP connection itself. If the native handshake fails and
			// the model allows SSL 3.0, it retries once without TLS 1.0.
			return SslSocketFactory.createSocket(host, port, model);
		}
		
		[JavaThrownExceptions("4;java/net/UnknownHostException;java/io/IOException;com/obrotro/sdk/security/exceptions/Socks5Exception;com/obrotro/sdk/security/exceptions/SslException;")]
		public static java.net.Socket createMultiplexedSslSocket(System.String relayHost, int relayPort, System.String finalHost, int finalPort, ConnectionModel model)
		{
			// The argument order changes here: SslSocketFactory takes the model before the final
			// host and port.
			return SslSocketFactory.createMultiplexedSocket(relayHost, relayPort, model, finalHost, finalPort);
		}
		
		[JavaThrownExceptions("2;java/io/IOException;com/obrotro/sdk/security/exceptions/Socks5Exception;")]
		[System.Obsolete]
		public static java.net.Socket createSocks5Socket(java.net.Socket proxy, System.String finalHost, int finalPort)
		{
			return Socks5SocketFactory.createSocket(proxy, finalHost, finalPort);
		}
		
		[JavaThrownExceptions("2;java/io/IOException;com/obrotro/sdk/security/exceptions/SslException;")]
		public static java.net.Socket createSslSocket(java.net.Socket server, ConnectionModel model)
		{
			// Builds on a socket that is already connected; this path has no retry without TLS
			// 1.0.
			return SslSocketFactory.createSocket(server, model);
		}
		
		[JavaThrownExceptions("3;java/io/IOException;com/obrotro/sdk/security/exceptions/Socks5Exception;com/obrotro/sdk/security/exceptions/SslException;")]
		public static java.net.Socket createMultiplexedSslSocket(java.net.Socket relay, System.String finalHost, int finalPort, ConnectionModel model)
		{
			return SslSocketFactory.createMultiplexedSocket(relay, model, finalHost, finalPort);
		}
		
		public static int getFramingOverhead(java.net.Socket socket)
		{
			int overhead = 0;
			// Only sockets that implement this package's Socket interface report an overhead. Any
			// other socket, such as the plain one from createSocket, gives 0.
			if (socket is Socket)
				overhead = ((Socket) socket).getFramingOverhead();
			return overhead;
		}
		
		
		/// <summary>
		/// This overload and the clearSessionDatabase and enableSocketPooling overloads that follow
		/// have empty bodies, so calls to them change nothing.
		/// </summary>
		[Obsolete]
		public static void  clearSessionDatabase()
		{
		}
		
		[Obsolete]
		public static void  clearSessionDatabase(ConnectionModel model)
		{
		}
		
		[Obsolete]
		public static void  clearSessionDatabase(java.net.Socket s)
		{
			if (s is Socket)
			{
			}
		}
		
		[Obsolete]
		public static void  enableSocketPooling()
		{
		}
		
		[Obsolete]
		public static void  enableSocketPooling(int ignored)
		{
		}
		[JavaFlags(4227076)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public new virtual object MemberwiseClone()
		{
			// ObjectImpl.clone runs before the shallow copy, so any exception it throws stops the
			// copy from being made.
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			// Formats the object the way java.lang.Object.toString does, through
			// ObjectImpl.jloToString.
			return ObjectImpl.jloToString(this);
		}
	}
}
