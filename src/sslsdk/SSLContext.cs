using System;

using System.Runtime.InteropServices;

using com.obrotro.sdk.security.exceptions;

namespace com.obrotro.sdk.security.sslsdk
{
    /// <summary>
    /// One SSL session run by the native library over a lower socket. The encrypted bytes go
    /// through two callbacks that use the lower socket's streams, so SSL runs over any socket,
    /// a SOCKS5 socket too. The plaintext goes through the two unencrypted streams.
    /// </summary>
    public class SSLContext
    {
        /// <summary>
        /// The most plaintext one SSL record carries.
        /// </summary>
        private const int MAX_RECORD = 16384;
        
        private java.net.Socket lower;
        private SSLPolicy policy;
        private SSLNativeLibraryContext sslsdkContext;
        private UnencryptedInputStream inputStream;
        private UnencryptedOutputStream outputStream;
        private volatile bool blocking;
        
        /// <summary>
        /// On failure the policy is released before throwing, as SSLPolicy does with its handle.
        /// </summary>
        public SSLContext(java.net.Socket lower, SSLPolicy policy)
        {
            this.lower = lower;
            this.policy = policy;
            blocking = true;
            inputStream = new UnencryptedInputStream(this);
            outputStream = new UnencryptedOutputStream(this);
            
            sslsdkContext = new SSLNativeLibraryContext();
            int returnCode = sslsdkContext.create(policy.sslsdkPolicy, policy.getExpectedCommonname(),
                                                  new SSLNativeLibraryContext.ReadCallback(readLower),
                                                  new SSLNativeLibraryContext.WriteCallback(writeLower));
            if(returnCode != 0)
            {
                policy.destroy();
                throw new SslException(returnCode.ToString());
            }
        }
        
        public virtual UnencryptedInputStream getUnencryptedInputStream()
        {
            return inputStream;
        }
        
        public virtual UnencryptedOutputStream getUnencryptedOutputStream()
        {
            return outputStream;
        }
        
        /// <summary>
        /// While false, a decrypt returns at once when the lower socket has nothing available.
        /// </summary>
        public virtual void setBlocking(bool blocking)
        {
            this.blocking = blocking;
        }
        
        public virtual void performSslClientHandshake()
        {
            setBlocking(true);
            if (sslsdkContext.handshake() != 0)
            {
                throw handshakeFailure();
            }
        }
        
        /// <summary>
        /// The handshake with the relay, then, inside the tunnel, the relay's connection on to
        /// host:port. A refusal by the relay comes back as a Socks5Exception.
        /// </summary>
        public virtual void performMultiplexedClientHandshake(String host, int port)
        {
            setBlocking(true);
            if (sslsdkContext.multiplexedHandshake(host, port) != 0)
            {
                throw handshakeFailure();
            }
        }
        
        /// <summary>
        /// A server that accepts none of the offered versions gives SSLNativePlatformException, on
        /// which the socket factory tries again without TLSv1.0.
        /// </summary>
        private java.io.IOException handshakeFailure()
        {
            if (sslsdkContext.getExceptionNumber() == SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_PROTOCOL_VERSION_REFUSED)
            {
                return new SSLNativePlatformException();
            }
            
            return SSLNativeLibraryErrors.generateException(sslsdkContext);
        }
        
        /// <summary>
        /// One decrypt step: the plaintext goes to putData, the end of the stream and failures go
        /// to the input stream.
        /// </summary>
        public virtual void decryptPacket(SSLContext context, PutDataInterface putData)
        {
            sbyte[] buffer = new sbyte[MAX_RECORD];
            int result = context.sslsdkContext.decrypt(buffer);
            
            if (result > 0)
            {
                sbyte[] data = new sbyte[result];
                Array.Copy(buffer, 0, data, 0, result);
                putData.putData(data);
            }
            else if (result == -1)
            {
                context.inputStream.setConnectionClosed();
            }
            else if (result < -1)
            {
                context.inputStream.setIOException(SSLNativeLibraryErrors.generateException(context.sslsdkContext));
            }
        }
        
        /// <summary>
        /// Takes at most one record of plaintext from getData and sends it.
        /// </summary>
        public virtual void encryptPacket(GetDataInterface getData, SSLContext context)
        {
            if (context.sslsdkContext.encrypt(getData.getData(MAX_RECORD)) != 0)
            {
                context.outputStream.setIOException(SSLNativeLibraryErrors.generateException(context.sslsdkContext));
            }
        }
        
        /// <summary>
        /// Sends close_notify and releases the native context and policy. The input stream decrypts
        /// no more; the streams fail from then on, once the bytes already decrypted are read.
        /// </summary>
        public virtual void close()
        {
            java.io.IOException closed = new java.io.IOException("Socket Closed");
            inputStream.setConnectionClosed();
            inputStream.setIOException(closed);
            outputStream.setIOException(closed);
            
            sslsdkContext.close();
            sslsdkContext.destroy();
            policy.destroy();
        }
        
        private int readLower(IntPtr buffer, int maxLength)
        {
            // No exception may cross back into the native library.
            try
            {
                java.io.InputStream input = lower.getInputStream();
                if (!blocking && input.available() == 0)
                {
                    return -1;
                }
                
                sbyte[] data = new sbyte[maxLength];
                int count = input.read(data, 0, maxLength);
                if (count < 0)
                {
                    return 0;
                }
                
                Marshal.Copy((byte[]) (object) data, 0, buffer, count);
                return count;
            }
            catch (Exception)
            {
                return -2;
            }
        }
        
        private int writeLower(IntPtr buffer, int length)
        {
            try
            {
                sbyte[] data = new sbyte[length];
                Marshal.Copy(buffer, (byte[]) (object) data, 0, length);
                
                java.io.OutputStream output = lower.getOutputStream();
                output.write(data, 0, length);
                output.flush();
                return length;
            }
            catch (Exception)
            {
                return -2;
            }
        }
    };
}
