/*
 * Wraps a java.net.Socket and, when given a destination, runs the client side of a SOCKS5
 * handshake over it. Every socket call is forwarded to impl, which is either a new connection to
 * the proxy or a socket handed in by the caller. connect records the destination, then the
 * handshake runs as a chain: greeting, method selection reply, then the connect request. Any
 * IOException in that chain closes impl before it is rethrown.
 */
using System;
namespace com.obrotro.sdk.security.socks.impl
{
	public partial class Socks5Socket:java.net.Socket,com.obrotro.sdk.security.socks.Socks5Socket
	{
		/// <summary>
		/// Leaves impl null, so the forwarding members work only once impl is assigned.
		/// </summary>
		public Socks5Socket()
		{
			impl = null;
		}

		public Socks5Socket(string host,
			int port)
		{

			impl = new java.net.Socket(host, port);
		}

		public Socks5Socket(java.net.InetAddress host,
			int port)
		{

			impl = new java.net.Socket(host, port);
		}

		public Socks5Socket(string host, int port, java.net.InetAddress localHost,
			int localPort)
		{

			impl = new java.net.Socket(host, port, localHost, localPort);
		}

		public Socks5Socket(java.net.InetAddress host, int port,
			java.net.InetAddress localHost,
			int localPort)
		{

			impl = new java.net.Socket(host, port, localHost, localPort);
		}

		public override java.net.InetAddress getInetAddress()
		{
			return impl.getInetAddress();
		}

		public override java.net.InetAddress getLocalAddress()
		{
			return impl.getLocalAddress();
		}

		public override int getPort()
		{
			return impl.getPort();
		}

		public override int getLocalPort()
		{
			return impl.getLocalPort();
		}

		[System.Obsolete()]
		public Socks5Socket(string host, int port,
			bool stream)
		{

			impl = new java.net.Socket(host, port, stream);
		}

		[System.Obsolete()]
		public Socks5Socket(java.net.InetAddress host, int port,
			bool stream)
		{

			impl = new java.net.Socket(host, port, stream);
		}

		public override java.io.InputStream getInputStream()
		{
			return impl.getInputStream();
		}

		public override java.io.OutputStream getOutputStream()
		{
			return impl.getOutputStream();
		}

		public override void setTcpNoDelay(bool on)
		{
			impl.setTcpNoDelay(on);
		}

		public override bool getTcpNoDelay()
		{
			return impl.getTcpNoDelay();
		}

		public override void setSoLinger(bool on, int val)
		{
			impl.setSoLinger(on, val);
		}

		public override int getSoLinger()
		{
			return impl.getSoLinger();
		}

		public override void setSoTimeout(int timeout)
		{
			lock (this)
			{
				impl.setSoTimeout(timeout);
			}
		}

		public override int getSoTimeout()
		{
			lock (this)
			{
				return impl.getSoTimeout();
			}
		}

		public override void close()
		{
			lock (this)
			{
				impl.close();
			}
		}

		public override string ToString()
		{
			return impl.ToString();
		}

		public java.net.Socket impl;

		/// <summary>
		/// Opens a plain connection to the proxy and completes the handshake inside the
		/// constructor, so a returned object is already tunnelled to the destination.
		/// </summary>
		public Socks5Socket(string proxyHost, int proxyPort,
			string destinationHost, int destinationPort)
		{
			impl = new java.net.Socket(proxyHost, proxyPort);
			connect(destinationHost, destinationPort);
		}

		public Socks5Socket(java.net.InetAddress proxyHost, int proxyPort,
			string destinationHost,
			int destinationPort)
		{
			impl = new java.net.Socket(proxyHost, proxyPort);
			connect(destinationHost, destinationPort);
		}

		/// <summary>
		/// Takes over an existing socket, which may itself be a layered one; a failed handshake
		/// closes it.
		/// </summary>
		public Socks5Socket(java.net.Socket lower, string destinationHost,
			int destinationPort)
		{
			impl = lower;
			connect(destinationHost, destinationPort);
		}

		/// <summary>
		/// Adopts the socket without any handshake; connect can run it later.
		/// </summary>
		public Socks5Socket(java.net.Socket lower)
		{
			impl = lower;
		}

		/// <summary>
		/// Only records the destination; unlike connect, no bytes are sent.
		/// </summary>
		public virtual void setDestination(string destinationHost,
			int destinationPort)
		{
			this.destinationHost = destinationHost;
			this.destinationPort = destinationPort;
		}

		public virtual string getDestinationHost()
		{
			return destinationHost;
		}

		public virtual int getDestinationPort()
		{
			return destinationPort;
		}

		/// <summary>
		/// Delegates when the wrapped socket is an SDK Socket layer that reports its own overhead;
		/// a plain socket adds nothing, so 0.
		/// </summary>
		public virtual int getFramingOverhead()
		{
			if (impl is Socket)
			{
				return ((Socket) impl).getFramingOverhead();
			}

			return 0;
		}

		public virtual void connect(string destinationHost,
			int destinationPort)
		{
			try
			{
				this.destinationHost = destinationHost;
				this.destinationPort = destinationPort;
				beginSocks5Handshake();
			}
			catch (java.io.IOException)
			{
				impl.close();
				throw;
			}
		}

		private void beginSocks5Handshake()
		{
			// Greeting: version 5, one method offered, method 0 meaning no authentication.
			sbyte[] body = new sbyte[3];

			body[0] = 0x05;
			body[1] = 0x01;
			body[2] = 0x00;
			impl.getOutputStream().write(body);
			// Flushes before reading so the greeting is not left in a buffer while this side waits
			// for the reply.
			impl.getOutputStream().flush();
			receiveMethodSelection();
		}

		/// <summary>
		/// The reply must be 2 bytes: version 5 and the accepted "no authentication" method. The
		/// proxy closing first and any other reply raise different codes. On success this moves on
		/// to the connect request.
		/// </summary>
		private void receiveMethodSelection()
		{
			sbyte[] responseBuf = readFully(2);

			if (responseBuf[0] != 0x05 || responseBuf[1] != 0x00)
			{
				throw new com.obrotro.sdk.security.exceptions.Socks5Exception(com.obrotro.sdk.security.exceptions.Socks5Exception.PROXY_UNABLE_TO_COMPLY);
			}

			sendConnectRequest();
		}

		public virtual void clearSessionDatabase()
		{
			// A plain underlying socket has no session cache, so nothing happens.
			if (impl is Socket)
			{
				((Socket) impl).clearSessionDatabase();
			}
		}

		public override object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		private string destinationHost;
		private int destinationPort;
		private string boundHostName;
		private int boundPort;
	}
}
