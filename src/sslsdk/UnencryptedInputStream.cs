/*
 * Presents decrypted bytes as a java.io.InputStream. Reads are served from an
 * UnencryptedInputStreamState buffer, which is refilled by calling context.decryptPacket and
 * passing this stream as the PutDataInterface target, so decrypted bytes arrive through putData.
 * Connection closure and errors are recorded in the same state object, and an error is raised only
 * after the buffered bytes are used up.
 */
using System.IO;

namespace com.obrotro.sdk.security.sslsdk
{
	public class UnencryptedInputStream : java.io.InputStream, PutDataInterface
	{
		public override int read() 
		{
			lock(this) 
			{
				// Asks for at least one byte. If the connection is closed and the buffer is empty,
				// readOneByte returns -1.
				doBlockingReadWait(1);
				return state.readOneByte();
			}
		}
		
		public override int read(sbyte[] data) 
		{
			return read(data, 0, data.Length);
		}
		
		public override int read(sbyte[] data, int offset, int length) 
		{
			lock(this) 
			{
				// For example, with length 10 and 3 bytes buffered, one non-blocking decrypt is
				// attempted. Because the buffer is no longer empty, no blocking wait follows, and
				// readByteArray returns however many bytes are now present, at most 10.
				doBlockingReadWait(length);
				return state.readByteArray(data, offset, length);
			}
		}
		
		public override int available() 
		{
			lock(this) 
			{
				// A stored exception is raised only when nothing is buffered. An empty buffer
				// triggers a single non-blocking decrypt attempt, and this method never waits.
				state.checkIOException();
				if (state.size() == 0)
				{
					context.setBlocking(false);
					context.decryptPacket(context, this);
					state.checkIOException();
				}
			
				return state.size();
			}
		}
		
		public override void close() 
		{
			// Not wrapped in lock(this); the state object synchronizes the call itself. Closing
			// drops any unread bytes, so later reads throw.
			state.setAPIClose();
		}
		
		/// <summary>
		/// Runs in three stages: an early return if the connection is closed, a non-blocking
		/// decrypt if fewer than length bytes are buffered, and then blocking decrypts until at
		/// least one byte arrives, the connection closes, or an exception is stored. A length of 0
		/// skips the blocking loop.
		/// </summary>
		private void doBlockingReadWait(int length)
		{
			state.checkIOException();
			if (state.isConnectionClosed())
			{
				return;
			}
			
			if (state.size() < length)
			{
				context.setBlocking(false);
				context.decryptPacket(context, this);
			}
			state.checkIOException();
			
			if (state.isConnectionClosed())
			{
				return;
			}
			
			// The loop waits only while the buffer is empty, not until length bytes are available.
			while (state.size() == 0 && length > 0)
			{
				context.setBlocking(true);
				context.decryptPacket(context, this);
				state.checkIOException();
				
				if (state.isConnectionClosed())
				{
					return;
				}
			}
		}

		/// <summary>
		/// Appends the bytes to the shared buffer; the return value comes from the state object.
		/// </summary>
		public int putData(sbyte[] data)
		{
			return state.putData(data);
		}
		
		
		private UnencryptedInputStreamState state = new UnencryptedInputStreamState();
		
		public UnencryptedInputStream(SSLContext context)
		{
			this.context = context;
		}
		
		private SSLContext context;
		
        public void setConnectionClosed()
        {
			state.setConnectionClosed();
        }

        public void setIOException(java.io.IOException e)
        {
			state.setIOException(e);
        }

        public java.io.IOException getIOException()
        {
			return state.getIOException();
        }
	}
}
