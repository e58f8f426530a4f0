/*
 * A socket contract that mirrors java.net.Socket's address, option, stream and close members, and
 * adds two extras: a framing overhead per socket and a clear of the session database.
 * SocketFactory.getFramingOverhead reads the overhead only from sockets that implement this
 * interface.
 */
using System;
using com.ms.vjsharp.cor;

namespace com.obrotro.sdk.security
{
	[JavaInterface]
	public interface Socket
	{
		java.net.InetAddress getInetAddress();
		java.net.InetAddress getLocalAddress();
		int getPort();
		int getLocalPort();
		[JavaThrownExceptions("1;java/net/SocketException;")]
		void setTcpNoDelay(bool on);
		[JavaThrownExceptions("1;java/net/SocketException;")]
		bool getTcpNoDelay();
		[JavaThrownExceptions("1;java/net/SocketException;")]
		void setSoLinger(bool on, int val);
		[JavaThrownExceptions("1;java/net/SocketException;")]
		int getSoLinger();
		[JavaThrownExceptions("1;java/net/SocketException;")]
		void setSoTimeout(int timeout);
		[JavaThrownExceptions("1;java/net/SocketException;")]
		int getSoTimeout();
		[JavaThrownExceptions("1;java/io/IOException;")]
		java.io.InputStream getInputStream();
		[JavaThrownExceptions("1;java/io/IOException;")]
		java.io.OutputStream getOutputStream();
		[JavaThrownExceptions("1;java/io/IOException;")]
		void  close();
		System.String ToString();
		/// <summary>
		/// Implementers report their own overhead; SocketFactory.getFramingOverhead returns 0 for
		/// any java.net.Socket that does not implement this interface.
		/// </summary>
		int getFramingOverhead();
		void  clearSessionDatabase();
	}
}
