/*
 * Presents an SSL session as a java.net.Socket: reads and writes go through the plaintext streams
 * of an SSLContext, while addresses, ports and options are forwarded to the underlying socket. A
 * null context marks the socket closed, so close and the stream getters share one lock to test it.
 */
using com.obrotro.sdk.security.sslsdk;
namespace com.obrotro.sdk.security.ssl
{
	public class SslSocket:java.net.Socket,com.obrotro.sdk.security.Socket
	{
		/// <summary>
		/// With no context, both stream getters throw at once, as they do for a closed socket.
		/// </summary>
		public SslSocket()
		{
			impl = null;
			sis = null;
			sos = null;
			context = null;
		}

		public SslSocket(java.net.Socket underlying,
			SSLContext context)
		{
			impl = underlying;
			// The stream pair is taken once here, so every later call returns the same objects.
			sis = context.getUnencryptedInputStream();
			sos = context.getUnencryptedOutputStream();
			this.context = context;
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

		public override java.io.InputStream getInputStream()
		{
			lock (this)
			{
				if (context == null)
				{
					throw new java.io.IOException("Socket Closed");
				}

				return sis;
			}
		}

		public override java.io.OutputStream getOutputStream()
		{
			lock (this)
			{
				if (context == null)
				{
					throw new java.io.IOException("Socket Closed");
				}

				return sos;
			}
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

		/// <summary>
		/// Ends the SSL session with close_notify, releases the context and closes the underlying
		/// socket. The streams then fail as closed.
		/// </summary>
		public override void close()
		{
			lock (this)
			{
				// The null test lets a repeated close skip the context and only close impl again;
				// the context is closed first, while the underlying socket is still open for it to
				// use.
				if (context != null)
				{
					context.close();
					context = null;
				}

				impl.close();
			}
		}

		public override string ToString()
		{
			return impl.ToString();
		}

		/// <summary>
		/// No session cache is kept at this layer, so there is nothing to clear and no extra
		/// framing to report.
		/// </summary>
		public virtual void clearSessionDatabase()
		{
		}

		public virtual int getFramingOverhead()
		{
			return 0;
		}

		public override object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public java.net.Socket impl;
		public java.io.InputStream sis;
		public java.io.OutputStream sos;
		public SSLContext context;
	}
}
