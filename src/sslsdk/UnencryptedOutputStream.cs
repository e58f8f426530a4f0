/*
 * Buffers plaintext from callers and drives the SSLContext to encrypt it. After each write, and on
 * flush, it calls context.encryptPacket with itself as the data source until the buffer is empty,
 * and getData hands out at most maxData bytes per call. An IOException recorded through
 * setIOException, or the one set by close, is thrown on the next write or flush. Writes, flush and
 * close are synchronized on the stream.
 */
using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.obrotro.sdk.security.sslsdk
{
	[JavaInterfaces("1;com/obrotro/sdk/security/sslsdk/GetDataInterface;")]
	public class UnencryptedOutputStream : java.io.OutputStream, GetDataInterface
	{
		[JavaFlags(4)]
		public virtual void  setIOException(java.io.IOException e)
		{
			ioException = e;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  write(int b)
		{
			@out.write(b);
			flushData();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  write(sbyte[] b)
		{
			write(b, 0, b.Length);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  write(sbyte[] b, int off, int len)
		{
			@out.write(b, off, len);
			flushData();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  flush()
		{
			flushData();
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[JavaThrownExceptions("1;java/io/IOException;")]
		public override void  close()
		{
			flushData();
			// Flushes pending data first; after that, every write or flush fails with this
			// exception.
			ioException = new java.io.IOException("OutputStream closed");
		}
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  flushData()
		{
			// A stored error stops the flush before any encryption is attempted.
			if (ioException != null)
			{
				throw ioException;
			}
			
			// Each encryptPacket call must take data through getData for the buffer to shrink; an
			// error it records through setIOException ends the loop with that exception.
			while (@out.size() > 0)
			{
				context.encryptPacket(this, context);
				
				if (ioException != null)
				{
					throw ioException;
				}
			}
		}
		public virtual sbyte[] getData(int maxData)
		{
			// For example, with 10 bytes buffered and maxData 4, bytes 0 to 3 are returned and
			// bytes 4 to 9 are written back, leaving 6 for the next call.
			sbyte[] data = (sbyte[]) @out.toByteArray().Clone();
			@out.reset();
			if (data.Length > maxData)
			{
				sbyte[] newData = new sbyte[maxData];
				java.lang.System.arraycopy(data, 0, newData, 0, maxData);
				@out.write(data, maxData, data.Length - maxData);
				data = newData;
			}
			return data;
		}
		
		public UnencryptedOutputStream(SSLContext context):base()
		{
			@out = new java.io.ByteArrayOutputStream();
			ioException = null;
			
			this.context = context;
		}
		[JavaFlags(4227076)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		
		private SSLContext context;
		private java.io.ByteArrayOutputStream @out;
		private java.io.IOException ioException;
	}
}
