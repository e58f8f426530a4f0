/*
 * Holds a native policy handle created and freed through the SSLSDK_B library, and forwards each
 * setting to it. create and destroy return 0 on success and 1 otherwise, and the setters return
 * the native call's result unchanged.
 */
using System;

using System.Runtime.InteropServices;

namespace com.obrotro.sdk.security.sslsdk
{
    public class SSLNativeLibraryPolicy
    {
        public IntPtr policy;
    
        public SSLNativeLibraryPolicy()
        {
            policy = System.IntPtr.Zero;
        }
    
        /// <summary>
        /// Returns 1 in two cases: when a handle already exists, which is kept rather than
        /// replaced, and when the native create call returns a zero pointer.
        /// </summary>
        public virtual int create()
        {
            if (policy.Equals(System.IntPtr.Zero))
            {
                policy = SSLPCreate();
                if (!policy.Equals(System.IntPtr.Zero))
                {
                    return 0;
                }
            }

            return 1;
        }
    
        public virtual int destroy()
        {
            // The handle is reset to Zero after it is freed, so a second destroy call returns 1
            // instead of passing the freed handle to the native library again.
            if (!policy.Equals(System.IntPtr.Zero))
            {
                SSLPDestroy(policy);
                policy = System.IntPtr.Zero;
                
                return 0;
            }

            return 1;
        }
        
        public virtual int setProtocolVersion(int protocolVersion, bool clientAuthentication)
        {
            // The flag is inverted when it crosses to the native call: true is sent as 0 and false
            // as 1.
            return SSLPSetSslProtocolVersion(policy, protocolVersion, clientAuthentication ? 0 : 1);
        }
        
        public virtual int setCipherSuites(String cipherSuites)
        {
            // The handle is passed as it stands, even if create was never called or failed.
            return SSLPSetCipherSuites(policy, cipherSuites);
        }
        
        public virtual int setRevocationPolicy(int revocationPolicy)
        {
            return SSLPSetRevocationPolicy(policy, revocationPolicy);
        }
        
        [DllImport("SSLSDK_B", EntryPoint="SSLPCreate")]
        private static extern IntPtr SSLPCreate();
        
        [DllImport("SSLSDK_B", EntryPoint="SSLPDestroy")]
        private static extern void SSLPDestroy(IntPtr p);

        [DllImport("SSLSDK_B", EntryPoint="SSLPSetSslProtocolVersion")]
        private static extern int SSLPSetSslProtocolVersion(IntPtr policy, int versionNumber, int clientAuthentication);
        
        [DllImport("SSLSDK_B", EntryPoint="SSLPSetCipherSuites")]
        private static extern int SSLPSetCipherSuites(IntPtr policy, String cipherSuites);

        [DllImport("SSLSDK_B", EntryPoint="SSLPSetRevocationPolicy")]
        private static extern int SSLPSetRevocationPolicy(IntPtr policy, int revocationPolicy);
    };
}
