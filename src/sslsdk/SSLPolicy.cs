/*
 * Manages a native policy through SSLNativeLibraryPolicy and turns any nonzero native return code
 * into an SslException whose message is that code. The expected common name is only stored in this
 * object and handed back through getExpectedCommonname; it is not forwarded to the native policy.
 * Call destroy to release the native handle.
 */
using System;

using com.obrotro.sdk.security.exceptions;

namespace com.obrotro.sdk.security.sslsdk
{
    public class SSLPolicy
    {
        public SSLNativeLibraryPolicy sslsdkPolicy;
        private String commonname;
    
        public SSLPolicy()
        {
            
            commonname = null;
            
            // Setup the sslsdk
            sslsdkPolicy = new SSLNativeLibraryPolicy();
            
            // If creation fails, the field is cleared before the exception is thrown, so the
            // failed object holds no policy.
            int returnCode = sslsdkPolicy.create();
            if(returnCode != 0)
            {
                sslsdkPolicy = null;
                throw new SslException(returnCode.ToString());
            }
        }
        
        public virtual void setProtocolVersion(int protocolVersion, bool clientAuthentication)
        {
            int returnCode = sslsdkPolicy.setProtocolVersion(protocolVersion, clientAuthentication);
            if(returnCode != 0)
            {
                throw new SslException(returnCode.ToString());
            }
        }
        
        public virtual void setCipherSuites(String cipherSuites)
        {
            int returnCode = sslsdkPolicy.setCipherSuites(cipherSuites);
            if(returnCode != 0)
            {
                throw new SslException(returnCode.ToString());
            }
        }
        
        public virtual void setRevocationPolicy(int revocationPolicy)
        {
            int returnCode = sslsdkPolicy.setRevocationPolicy(revocationPolicy);
            if(returnCode != 0)
            {
                throw new SslException(returnCode.ToString());
            }
        }
        
        /// <summary>
        /// A null value, which is also the default, means no expected name has been set.
        /// </summary>
        public virtual void setCommonNameVerification(String commonname)
        {
            this.commonname = commonname;
        }
        
        public virtual String getExpectedCommonname()
        {
            return commonname;
        }
        
        public virtual void destroy()
        {
            // Clearing the field makes repeated destroy calls do nothing.
            if (sslsdkPolicy != null)
            {
                sslsdkPolicy.destroy();
                sslsdkPolicy = null;
            }
        }
    };
}
