/*
 * Creates SSL client sockets in four steps: open or take a TCP socket, build a native SSLContext
 * for it, run a client handshake, and wrap the socket and context in an SslSocket. The
 * host-and-port paths treat an SSLNativePlatformException during the handshake as a soft failure.
 * They close the half-built socket and, when the model allows SSL 3.0, retry once with a copy of
 * the model that has TLS 1.0 removed. If that attempt also fails they throw SslException with
 * UNKNOWN_ERROR. The overloads that take an existing socket never retry. The multiplexed variants
 * pass a final host and port to the relay during the handshake.
 */
using System;
using System.Runtime.CompilerServices;
using com.obrotro.sdk.security.exceptions;
using com.obrotro.sdk.security.sslsdk;
using com.obrotro.sdk.security.ssl;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;


namespace com.obrotro.sdk.security
{
	public partial class SslSocketFactory
	{
		
		/// <summary>
		/// The Class object for this type, used as the monitor that preSeed locks.
		/// </summary>
		[JavaFlags(32778)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		private static java.lang.Class classObject = java.lang.Class.FromType(typeof(SslSocketFactory));
		
		public static void  initialise()
		{
		}
		
		/// <summary>
		/// Holds both the synchronized method lock and the classObject monitor around the try
		/// block, and releases the monitor in finally.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaThrownExceptions("1;com/obrotro/sdk/security/exceptions/SslCryptographyException;")]
		public static void  preSeed()
		{
			System.Threading.Monitor.Enter(classObject);
			try
			{
			}
			finally
			{
				System.Threading.Monitor.Exit(classObject);
			}
		}
		
		/// <summary>
		/// When this is null, createLocalSocket lets the system choose the local address.
		/// </summary>
		private static java.net.InetAddress localAddr = null;
		
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public static java.net.Socket createLocalSocket(System.String host, int port)
		{
			if (localAddr == null)
				return new java.net.Socket(host, port);
			// Binds to localAddr with local port 0, which lets the system choose a free local
			// port.
			return new java.net.Socket(host, port, localAddr, 0);
		}
		
		[JavaThrownExceptions("3;java/net/UnknownHostException;java/io/IOException;com/obrotro/sdk/security/exceptions/SslException;")]
		public static java.net.Socket createSocket(System.String host, int port, ConnectionModel model)
		{
			// The first attempt uses the model as given; a null result means the native handshake
			// failed.
			SslSocket sslSocket = internalCreateSocket(host, port, model);
			if (sslSocket == null)
			{
				// A retry happens only when removeTlsProtocol returns a copy, that is, when SSL
				// 3.0 is allowed. For example, a model that allows SSLV30 and TLSV10 retries
				// offering only SSLV30. The caller's model is left unchanged because the copy has
				// its own protocol vector.
				ConnectionModel newModel = removeTlsProtocol(model);
				if (newModel != null)
				{
					sslSocket = internalCreateSocket(host, port, newModel);
				}
			}
			
			// Reached when both attempts failed, or when the first failed and there was no
			// fallback model.
			if (sslSocket == null)
				throw new SslException(SslException.UNKNOWN_ERROR);
			return sslSocket;
		}
		[JavaThrownExceptions("3;java/net/UnknownHostException;java/io/IOException;com/obrotro/sdk/security/exceptions/SslException;")]
        private static SslSocket internalCreateSocket(System.String host, int port, ConnectionModel model)
		{
			java.net.Socket lower = createLocalSocket(host, port);
			// The name given to the context is the model's common name when one is set, otherwise
			// the host that was dialed.
			SSLContext context = createNativeContext(lower, model, model.getCommonName() != null ? model.getCommonName() : host);
			
            bool sslHandshakeFailed = false;
			try
			{
				context.performSslClientHandshake();
			}
			catch (SSLNativePlatformException)
			{
                // A native platform failure is only recorded, so the caller can retry with
                // different protocols.
                sslHandshakeFailed = true;
			}
			catch (java.io.IOException)
			{
				// An IOException closes the TCP socket here because no SslSocket owns it yet.
				lower.close();
				throw;
			}
			
			SslSocket result = new SslSocket(lower, context);
			// After a failed handshake the wrapper is closed at once and null is returned, which
			// tells the caller to try the fallback.
			if (sslHandshakeFailed)
			{
				result.close();
				result = null;
			}
			return result;
		}
		
		[JavaThrownExceptions("2;java/io/IOException;com/obrotro/sdk/security/exceptions/SslException;")]
		public static java.net.Socket createSocket(java.net.Socket lower, ConnectionModel model)
		{
			// With no host string given, the name defaults to getHostName(lower); for a SOCKS5
			// socket that is the destination host, not the proxy.
			SSLContext context = createNativeContext(lower, model, model.getCommonName() != null ? model.getCommonName() : getHostName(lower));
			try
			{
				context.performSslClientHandshake();
			}
			catch (java.io.IOException)
			{
				// This catch only rethrows, so on failure the lower socket is not closed and
				// closing it stays the caller's job.
				throw;
			}
			return new SslSocket(lower, context);
		}
		
		[JavaThrownExceptions("3;java/net/UnknownHostException;java/io/IOException;com/obrotro/sdk/security/exceptions/SslException;")]
		public static java.net.Socket createMultiplexedSocket(System.String relayHost, int relayPort, ConnectionModel model, System.String finalHost, int finalPort)
		{
			SslSocket sslSocket = internalCreateMultiplexedSocket(relayHost, relayPort, model, finalHost, finalPort);
			if (sslSocket == null)
			{
				ConnectionModel newModel = removeTlsProtocol(model);
				if (newModel != null)
				{
					sslSocket = internalCreateMultiplexedSocket(relayHost, relayPort, newModel, finalHost, finalPort);
				}
			}
			
			if (sslSocket == null)
				throw new SslException(SslException.UNKNOWN_ERROR);
			return sslSocket;
		}
		[JavaThrownExceptions("3;java/net/UnknownHostException;java/io/IOException;com/obrotro/sdk/security/exceptions/SslException;")]
        private static SslSocket internalCreateMultiplexedSocket(System.String relayHost, int relayPort, ConnectionModel model, System.String finalHost, int finalPort)
		{
			java.net.Socket lower = createLocalSocket(relayHost, relayPort);
			// The default name is the relay host, not the final host.
			SSLContext context = createNativeContext(lower, model, model.getCommonName() != null ? model.getCommonName() : relayHost);

            bool sslHandshakeFailed = false;
			try
			{
				// The final host and port are sent to the relay as part of this handshake.
				context.performMultiplexedClientHandshake(finalHost, finalPort);
			}
			catch (SSLNativePlatformException)
			{
                sslHandshakeFailed = true;
			}
			catch (java.io.IOException)
			{
				lower.close();
				throw;
			}
			
			SslSocket result = new SslSocket(lower, context);
			if (sslHandshakeFailed)
			{
				result.close();
				result = null;
			}
			return result;
		}
		
		[JavaThrownExceptions("2;java/io/IOException;com/obrotro/sdk/security/exceptions/SslException;")]
		public static java.net.Socket createMultiplexedSocket(java.net.Socket relay, ConnectionModel model, System.String finalHost, int finalPort)
		{
			// The default name comes from the relay socket, or from its SOCKS5 destination when
			// the relay is a Socks5Socket.
			SSLContext context = createNativeContext(relay, model, model.getCommonName() != null ? model.getCommonName() : getHostName(relay));
			try
			{
				context.performMultiplexedClientHandshake(finalHost, finalPort);
			}
			catch (java.io.IOException)
			{
				throw;
			}
			return new SslSocket(relay, context);
		}
		
		/// <summary>
		/// The host that an SSL session over an open socket runs to: a SOCKS5 socket's destination,
		/// else the socket's remote host.
		/// </summary>
		private static System.String getHostName(java.net.Socket socket)
		{
			if (socket is com.obrotro.sdk.security.socks.Socks5Socket)
				return ((com.obrotro.sdk.security.socks.Socks5Socket) socket).getDestinationHost();
			// InetAddress.getHostName can fall back to a reverse DNS lookup when the address was
			// not created from a name.
			return socket.getInetAddress().getHostName();
		}
		
		private static ConnectionModel removeTlsProtocol(ConnectionModel model)
		{
			// Returns null when SSL 3.0 is not in the allowed list, so the caller skips the retry.
			if (!isProtocolEnabled(model, SslProtocolVersion.SSLV30))
			{
				return null;
			}
			ConnectionModel result = null;
			try
			{
				// ConnectionModel.MemberwiseClone copies the allowed-protocol vector, so removing
				// TLS 1.0 from the clone leaves the caller's model intact.
				result = (ConnectionModel) model.MemberwiseClone();
				result.removeAllowedProtocol(SslProtocolVersion.TLSV10);
			}
			catch (java.lang.CloneNotSupportedException e)
			{
			}
			// If cloning throws, result is still null here, which the caller treats as having no
			// fallback.
			return result;
		}
		
		private static bool isProtocolEnabled(ConnectionModel model, SslProtocolVersion version)
		{
			// Scans the allowed protocols in order using Equals; an empty list returns false.
			for (java.util.Enumeration e = model.enumerateAllowedProtocols(); e.hasMoreElements(); )
			{
				if (version.Equals(e.nextElement()))
				{
					return true;
				}
			}
			return false;
		}
		[JavaFlags(4227076)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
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
