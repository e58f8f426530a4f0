/*
 * An SslException with the UNKNOWN_ERROR code whose text reports that TLS/SSL detection failed.
 */
using System;

using com.obrotro.sdk.security.exceptions;

namespace com.obrotro.sdk.security.sslsdk
{
	public class SSLNativePlatformException : SslException
    {
    	public SSLNativePlatformException() : base(SslException.UNKNOWN_ERROR)
        {
        }
                
        public override String ToString()
        {
            return "SSLNativePlatformException: Failed to automatically detect TLS/SSL.";
        }
    };
}
