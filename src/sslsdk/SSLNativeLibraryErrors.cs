/*
 * Turns the numeric error code held by an SSLNativeLibraryContext into a typed exception object.
 * generateException checks the SOCKS5 codes first and then the TLS/SSL codes. Each case reads its
 * details by position from the context's int, string and date error parameters, so every branch
 * depends on the parameter order for its code. The private Principal class wraps name strings so
 * that the revocation exception can receive them as java.security.Principal values.
 */
using System;

using com.obrotro.sdk.security.exceptions;

namespace com.obrotro.sdk.security.sslsdk
{
    public sealed class SSLNativeLibraryErrors
	{
		/// <summary>
		/// Codes compared against context.getExceptionNumber(). The values are not contiguous: 7 to
		/// 13 are not defined, and SSL_INTERNAL_NO_LOCALISED_MESSAGE has no case of its own, so it
		/// reaches the default branch of generateSslException.
		/// </summary>
		public const int SSL_INTERNAL_UNKNOWN_ERROR = 2;
		public const int SSL_INTERNAL_NO_LOCALISED_MESSAGE = 3;
		public const int SSL_NETWORK_EXCEPTION_UNKNOWN_ERROR = 4;
		public const int SSL_NETWORK_EXCEPTION_CONNECTION_LOST = 5;
		public const int SSL_CERTIFICATE_EXCEPTION_UNKNOWN_ERROR = 6;
		/// <summary>
		/// EXPIRED and NOT_YET_VALID share one branch and build the same exception type from the
		/// same parameter layout.
		/// </summary>
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_EXPIRED = 14;
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_NOT_YET_VALID = 15;
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_NOT_TRUSTED = 16;
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_INCORRECT_COMMONNAME = 17;
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_INVALID_CERTIFICATE = 18;
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_INVALID_CERTIFICATE_NAME = 19;
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_REVOKED = 20;
		public const int SSL_PROTOCOL_EXCEPTION_UNKNOWN_ERROR = 21;
		public const int SSL_PROTOCOL_EXCEPTION_CIPHER_SUITES = 22;
		public const int SSL_PROTOCOL_EXCEPTION_PROTOCOL_VERSION = 23;
		public const int SSL_PROTOCOL_EXCEPTION_PROTOCOL_VERSION_REFUSED = 24;
		public const int SSL_PROTOCOL_EXCEPTION_ALERT_RECEIVED = 25;
		public const int SSL_PROTOCOL_EXCEPTION_ALERT_SENT = 26;
		public const int SSL_PROTOCOL_EXCEPTION_ALERT_RECEIVED_FATAL = 27;
		public const int SSL_PROTOCOL_EXCEPTION_ALERT_SENT_FATAL = 28;
		public const int SSL_PROTOCOL_EXCEPTION_BAD_MAC = 29;
		public const int SSL_CRYPTOGRAPHY_EXCEPTION_UNKNOWN_ERROR = 30;
		/// <summary>
		/// Codes 31 to 33 are matched only by generateSocks5Exception; the other codes here are
		/// matched by generateSslException.
		/// </summary>
		public const int SOCKS5_EXCEPTION_FAILED = 31;
		public const int SOCKS5_EXCEPTION_REDIRECTION = 32;
		public const int SOCKS5_EXCEPTION_REDIRECTION_POLICY = 33;
        public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_ENHANCED_KEY = 34;
        public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_KEY_USAGE = 35;
        public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_BASIC_CONSTRAINTS = 36;
        public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_PATH_LENGTH = 37;
        public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_KEY_LENGTH = 38;
        public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_DATE_NESTING = 39;
        public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_NETSCAPE = 40;
        public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_CHAIN_LENGTH = 41;
        public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_CRITICAL_EXTENSION = 42;
		/// <summary>
		/// The NO_CRL and NO_NAME variants build their exceptions without reading any parameters
		/// from the context.
		/// </summary>
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_REVOKED_NO_CRL = 43;
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_EXPIRED_NO_NAME = 44;
		public const int SSL_CERTIFICATE_VERIFY_EXCEPTION_NOT_TRUSTED_NO_NAME = 45;

        /// <summary>
        /// The SOCKS5 mapping is tried first because it returns null for any code it does not know.
        /// The SSL mapping then catches everything else, including unknown codes through its
        /// default branch, so the result is never null.
        /// </summary>
        static public java.io.IOException generateException(SSLNativeLibraryContext context)
        {
            java.io.IOException exception = SSLNativeLibraryErrors.generateSocks5Exception(context);
            
            if (exception == null)
            {
                exception = SSLNativeLibraryErrors.generateSslException(context);
            }
            
            return exception;
        }
        
        /// <summary>
        /// Returns null for every code except 31, 32 and 33, so callers must test the result before
        /// using it.
        /// </summary>
        static public Socks5Exception generateSocks5Exception(SSLNativeLibraryContext context)
        {
            Socks5Exception exception = null;
            
            switch(context.getExceptionNumber())
            {
                case SSLNativeLibraryErrors.SOCKS5_EXCEPTION_FAILED:
                    // The native SOCKS5 failure code is read from int parameter 0.
                    exception = new Socks5Exception(context.getIntErrorParameter(0));
                    break;
                
                case SSLNativeLibraryErrors.SOCKS5_EXCEPTION_REDIRECTION:
                    // The redirection codes differ only in the third argument, UNKNOWN_ERROR here
                    // and RULESET_PROHIBITS for the policy variant.
                    exception = new Socks5RedirectionException(context.getStringErrorParameter(0), context.getIntErrorParameter(1), Socks5Exception.UNKNOWN_ERROR);
                    break;
                
                case SSLNativeLibraryErrors.SOCKS5_EXCEPTION_REDIRECTION_POLICY:
                    exception = new Socks5RedirectionException(context.getStringErrorParameter(0), context.getIntErrorParameter(1), Socks5Exception.RULESET_PROHIBITS);
                    break;
            }
            
            return exception;
        }
        
        /// <summary>
        /// Reads the exception number once and switches on it. Each case takes its arguments from
        /// fixed parameter positions. The default branch wraps context.getLastErrorMessage(), which
        /// covers code 3 and any unlisted value, including SOCKS5 codes if this method is called
        /// directly.
        /// </summary>
        static public SslException generateSslException(SSLNativeLibraryContext context)
        {
            SslException exception = null;
            
            int exceptionNumber = context.getExceptionNumber();
            
            switch(exceptionNumber)
            {
                case SSLNativeLibraryErrors.SSL_INTERNAL_UNKNOWN_ERROR:
                    exception = new SslException(context.getLastErrorMessage());
                    break;
                
                case SSLNativeLibraryErrors.SSL_NETWORK_EXCEPTION_UNKNOWN_ERROR:
                    exception = new SslNetworkException(context.getIntErrorParameter(0));
                    break;
                
                case SSLNativeLibraryErrors.SSL_NETWORK_EXCEPTION_CONNECTION_LOST:
                    exception = new SslConnectionLostException();
                    break;
                
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_EXCEPTION_UNKNOWN_ERROR:
                    exception = new SslCertificateException(context.getIntErrorParameter(0));
                    break;
                
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_EXPIRED:
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_NOT_YET_VALID:
                    // String parameter 0 holds the certificate name, and date parameters 1 and 2
                    // feed the constructor. The cast to SslCertificateVerifyException is needed
                    // because the local variable is typed as SslException.
                    exception = new SslCertificateExpiredException(context.getDateErrorParameter(1), context.getDateErrorParameter(2));
                    ((SslCertificateVerifyException)exception).setCertificateName(context.getStringErrorParameter(0));
                    break;

                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_EXPIRED_NO_NAME:
                    exception = new SslCertificateExpiredException();
                    break;
                
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_NOT_TRUSTED:
                    exception = new SslCertificateNotTrustedException(context.getStringErrorParameter(0));
                    break;

                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_NOT_TRUSTED_NO_NAME:
                    exception = new SslCertificateNotTrustedException();
                    break;
                    
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_INCORRECT_COMMONNAME:
                    exception = new SslCommonNameException(context.getStringErrorParameter(0), context.getStringErrorParameter(1));
                    break;
                
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_INVALID_CERTIFICATE:
                    exception = new SslInvalidCertificateException(context.getIntErrorParameter(0));
                    break;
                
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_INVALID_CERTIFICATE_NAME:
                    // Unlike INVALID_CERTIFICATE, this variant puts the name in string slot 0, so
                    // its int code moves to slot 1.
                    exception = new SslInvalidCertificateException(context.getIntErrorParameter(1));
                    ((SslCertificateVerifyException)exception).setCertificateName(context.getStringErrorParameter(0));
                    break;
                
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_REVOKED:
                    // Reads four string parameters. Slots 0 and 2 are wrapped as Principal
                    // objects, and slots 1 and 3 are passed as plain strings. Slot 0 is also
                    // recorded as the certificate name.
                    exception = new SslCertificateRevokedException(new SSLNativeLibraryErrors.Principal(context.getStringErrorParameter(0)), context.getStringErrorParameter(1), new SSLNativeLibraryErrors.Principal(context.getStringErrorParameter(2)), context.getStringErrorParameter(3));
                    ((SslCertificateVerifyException)exception).setCertificateName(context.getStringErrorParameter(0));
                    break;
                
                case SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_UNKNOWN_ERROR:
                    exception = new SslProtocolException(context.getIntErrorParameter(0));
                    break;
                
                case SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_CIPHER_SUITES:
                    // The native layer reports a single suite name, wrapped here in a one-element
                    // array because the constructor takes an array.
                    String[] cipherSuites = new String[1];
                    cipherSuites[0] = context.getStringErrorParameter(0);
                    exception = new SslCipherSuiteException(cipherSuites);
                    break;
                
                case SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_PROTOCOL_VERSION:
                    // String parameters 0 and 1 are both passed through; the REFUSED case below
                    // supplies only the first and passes null for the second.
                    exception = new SslProtocolVersionException(context.getStringErrorParameter(0), context.getStringErrorParameter(1));
                    break;
                
                case SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_PROTOCOL_VERSION_REFUSED:
                    exception = new SslProtocolVersionException(context.getStringErrorParameter(0), null);
                    break;
                
                case SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_ALERT_RECEIVED:
                    // Across the four alert cases, the first flag is true for RECEIVED codes and
                    // false for SENT codes, and the last flag is true only for the FATAL codes.
                    // Int parameter 0 and string parameter 1 are passed through.
                    exception = new SslAlertException(true, context.getIntErrorParameter(0), context.getStringErrorParameter(1), false);
                    break;
                
                case SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_ALERT_SENT:
                    exception = new SslAlertException(false, context.getIntErrorParameter(0), context.getStringErrorParameter(1), false);
                    break;
                
                case SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_ALERT_RECEIVED_FATAL:
                    exception = new SslAlertException(true, context.getIntErrorParameter(0), context.getStringErrorParameter(1), true);
                    break;
                
                case SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_ALERT_SENT_FATAL:
                    exception = new SslAlertException(false, context.getIntErrorParameter(0), context.getStringErrorParameter(1), true);
                    break;
                
                case SSLNativeLibraryErrors.SSL_PROTOCOL_EXCEPTION_BAD_MAC:
                    exception = new SslAlertException(false, SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_REVOKED, "BAD_MAC", true);
                    break;
                
                case SSLNativeLibraryErrors.SSL_CRYPTOGRAPHY_EXCEPTION_UNKNOWN_ERROR:
                    exception = new SslCryptographyException(context.getIntErrorParameter(0));
                    break;
                    
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_ENHANCED_KEY:
                    // Usage exceptions take the certificate name from string slot 0, a message
                    // resource key, and an array of message arguments; an empty array means the
                    // message has no arguments.
                    exception = new SslCertificateUsageException(context.getStringErrorParameter(0),
                                                          "sslCertificateVerifyException.usage.EnhancedKey",
                                                          new Object[0]);
                    break;
                
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_KEY_USAGE:
                    exception = new SslCertificateUsageException(context.getStringErrorParameter(0),
                                                          "sslCertificateVerifyException.usage.KeyUsage",
                                                          new Object[0]);
                    break;
                    
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_BASIC_CONSTRAINTS:
                    exception = new SslCertificateUsageException(context.getStringErrorParameter(0),
                                                          "sslCertificateVerifyException.usage.BasicConstraints",
                                                          new Object[0]);
                    break;

                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_PATH_LENGTH:
                    Object[] pathLength = new Object[1];
                    // The numeric detail comes from int slot 1, because slot 0 of the string
                    // parameters holds the name. It is boxed as java.lang.Integer so that it fits
                    // in the Object[] message arguments.
                    pathLength[0] = new java.lang.Integer(context.getIntErrorParameter(1));
                    
                    exception = new SslCertificateUsageException(context.getStringErrorParameter(0),
                                                          "sslCertificateVerifyException.usage.PathLength",
                                                          pathLength);
                    break;
                    
                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_KEY_LENGTH:
                    Object[] keyLength = new Object[1];
                    // Same layout as the path length case: the name comes from string slot 0 and
                    // the length value from int slot 1, boxed as a single message argument.
                    keyLength[0] = new java.lang.Integer(context.getIntErrorParameter(1));
                    
                    exception = new SslCertificateUsageException(context.getStringErrorParameter(0),
                                                          "sslCertificateVerifyException.usage.KeyLengthTooShort",
                                                          keyLength);
                    break;

                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_DATE_NESTING:
                    exception = new SslCertificateUsageException(context.getStringErrorParameter(0),
                                                          "sslCertificateVerifyException.usage.DateNesting",
                                                          new Object[0]);
                    break;

                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_NETSCAPE:
                    exception = new SslCertificateUsageException(context.getStringErrorParameter(0),
                                                          "sslCertificateVerifyException.usage.NetscapeExtension",
                                                          new Object[0]);
                    break;

                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_CHAIN_LENGTH:
                    Object[] chainLength = new Object[1];
                    chainLength[0] = new java.lang.Integer(context.getIntErrorParameter(1));
                    
                    exception = new SslCertificateUsageException(context.getStringErrorParameter(0),
                                                          "sslCertificateVerifyException.usage.BasicConstraints",
                                                          chainLength);
                    break;

                case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_USAGE_CRITICAL_EXTENSION:
                    exception = new SslCertificateUsageException(context.getStringErrorParameter(0),
                                                          "sslCertificateVerifyException.usage.BasicConstraints",
                                                          new Object[0]);
                    break;
					
				case SSLNativeLibraryErrors.SSL_CERTIFICATE_VERIFY_EXCEPTION_REVOKED_NO_CRL:
					// No parameters are read for this code.
					exception = new SslNoCRLException();
					break;
                
                default:
                    exception = new SslException(context.getLastErrorMessage());
                    break;
            }

            return exception;
        }
        
        /**
        	Simple class used to create javax.security.cert.X509Certificate Principals for exceptions.
        */
        private class Principal : java.security.Principal
        {
            /// <summary>
            /// Holds the name string as given, which may be null. getName and ToString both return
            /// this value directly.
            /// </summary>
            public String name;
            
            public Principal(String name)
            {
                this.name = name;
            }
            
            public override bool Equals(Object other)
            {
                return name.Equals(other);
            }
            
            public virtual String getName()
            {
                return name;
            }
            
            public override int GetHashCode()
            {
                // The hash is computed from the name string using the runtime's Java-style string
                // hash.
                return com.ms.vjsharp.lang.StringImpl.hashCode(name);
            }
            
            public override String ToString()
            {
                return name;
            }
        }
    }
}
