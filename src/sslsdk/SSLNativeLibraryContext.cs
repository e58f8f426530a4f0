using System;

using System.Runtime.InteropServices;

namespace com.obrotro.sdk.security.sslsdk
{
    /// <summary>
    /// Owns the native context handle, where IntPtr.Zero means no handle. The lifecycle methods
    /// return 0 on success and 1 on failure. A failed native call leaves its exception number and
    /// parameters in the context, where SSLNativeLibraryErrors reads them.
    /// </summary>
    public class SSLNativeLibraryContext
    {
        /// <summary>
        /// Fills buffer from the lower socket: the bytes read, 0 at end of stream, -1 when nothing
        /// has arrived yet in non-blocking mode, -2 on failure.
        /// </summary>
        public delegate int ReadCallback(IntPtr buffer, int maxLength);
        
        /// <summary>
        /// Sends the whole buffer on the lower socket: length on success, -2 on failure.
        /// </summary>
        public delegate int WriteCallback(IntPtr buffer, int length);
        
        public IntPtr context;
        
        // Held here so that the delegates live as long as the native side may call them.
        private ReadCallback readCallback;
        private WriteCallback writeCallback;
    
        public SSLNativeLibraryContext()
        {
            context = System.IntPtr.Zero;
        }
    
        /// <summary>
        /// Returns 1 both when a handle already exists and when the native call returns a null
        /// handle.
        /// </summary>
        public virtual int create(SSLNativeLibraryPolicy policy, String expectedCommonName, ReadCallback read, WriteCallback write)
        {
            if (context.Equals(System.IntPtr.Zero))
            {
                readCallback = read;
                writeCallback = write;
                context = SSLCCreate(policy.policy, expectedCommonName, read, write);
                if (!context.Equals(System.IntPtr.Zero))
                {
                    return 0;
                }
            }

            return 1;
        }
    
        public virtual int destroy()
        {
            if (!context.Equals(System.IntPtr.Zero))
            {
                SSLCDestroy(context);
                context = System.IntPtr.Zero;
                
                return 0;
            }

            return 1;
        }
        
        public virtual int handshake()
        {
            return SSLCHandshake(context);
        }
        
        public virtual int multiplexedHandshake(String host, int port)
        {
            return SSLCMultiplexedHandshake(context, host, port);
        }
        
        public virtual int encrypt(sbyte[] data)
        {
            return SSLCEncrypt(context, data, data.Length);
        }
        
        /// <summary>
        /// Returns the plaintext bytes put into buffer, 0 when nothing is there yet, -1 at the end
        /// of the stream and -2 on failure.
        /// </summary>
        public virtual int decrypt(sbyte[] buffer)
        {
            return SSLCDecrypt(context, buffer, buffer.Length);
        }
        
        public virtual int close()
        {
            return SSLCClose(context);
        }
        
        public virtual int getExceptionNumber()
        {
            return SSLCGetExceptionNumber(context);
        }
        
        public virtual int getIntErrorParameter(int slot)
        {
            return SSLCGetIntErrorParameter(context, slot);
        }
        
        public virtual String getStringErrorParameter(int slot)
        {
            return Marshal.PtrToStringUTF8(SSLCGetStringErrorParameter(context, slot));
        }
        
        public virtual java.util.Date getDateErrorParameter(int slot)
        {
            return new java.util.Date(SSLCGetDateErrorParameter(context, slot));
        }
        
        public virtual String getLastErrorMessage()
        {
            return Marshal.PtrToStringUTF8(SSLCGetLastErrorMessage(context));
        }
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCCreate")]
        private static extern IntPtr SSLCCreate(IntPtr policy, String expectedCommonName, ReadCallback read, WriteCallback write);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCDestroy")]
        private static extern void SSLCDestroy(IntPtr context);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCHandshake")]
        private static extern int SSLCHandshake(IntPtr context);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCMultiplexedHandshake")]
        private static extern int SSLCMultiplexedHandshake(IntPtr context, String host, int port);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCEncrypt")]
        private static extern int SSLCEncrypt(IntPtr context, sbyte[] data, int length);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCDecrypt")]
        private static extern int SSLCDecrypt(IntPtr context, [Out] sbyte[] buffer, int length);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCClose")]
        private static extern int SSLCClose(IntPtr context);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCGetExceptionNumber")]
        private static extern int SSLCGetExceptionNumber(IntPtr context);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCGetIntErrorParameter")]
        private static extern int SSLCGetIntErrorParameter(IntPtr context, int slot);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCGetStringErrorParameter")]
        private static extern IntPtr SSLCGetStringErrorParameter(IntPtr context, int slot);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCGetDateErrorParameter")]
        private static extern long SSLCGetDateErrorParameter(IntPtr context, int slot);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLCGetLastErrorMessage")]
        private static extern IntPtr SSLCGetLastErrorMessage(IntPtr context);
    };
}
