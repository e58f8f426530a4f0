/*
 * An abstract SSL configuration. It holds a cipher-suite array set by subclasses, an optional
 * common name, a revocation policy number, and a vector of allowed protocol versions drawn from a
 * static supported list. The certificate and identity adders have empty bodies and the matching
 * getters return null, while setCipherSuites and setCACertificates throw IllegalStateException.
 * ToString renders the suites, protocols and revocation policy, and Equals and GetHashCode compare
 * that text. MemberwiseClone gives each copy its own protocol vector, which SslSocketFactory
 * relies on when it drops TLS 1.0 for a retry.
 */
using System;
using com.obrotro.sdk.security.exceptions;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.obrotro.sdk.security.ssl
{
	[JavaInterfaces("1;java/lang/Cloneable;")]
	public abstract partial class ConnectionModel:System.ICloneable
	{
		[JavaFlags(4)]
		public ConnectionModel():base()
		{
			commonName = null;
			// A policy of 0 leaves the revocation section out of ToString; values 1 to 3 are
			// described there.
			revocationPolicy = 0;
			allowedProtocols = new java.util.Vector();
		}
		
		public virtual System.String[] getCipherSuites()
		{
			// Returns the array itself, not a copy, so a caller that changes its elements changes
			// this model.
			return suites;
		}
		
		public virtual System.String[] getCACertificates()
		{
			return null;
		}
		
		public virtual void  setCipherSuites(System.String[] suites)
		{
			throw (new java.lang.IllegalStateException("Not supported by JavaNative SSLSDK"));
		}
		
		public virtual void  setCACertificates(System.String[] caCerts)
		{
			throw (new java.lang.IllegalStateException("Not supported by JavaNative SSLSDK"));
		}
		
		[JavaThrownExceptions("1;com/obrotro/sdk/security/exceptions/SslCertificateException;")]
		public virtual void  addCACertificate(sbyte[] certificate)
		{
		}
		
		public virtual void  addCACertificate(java.io.InputStream @in)
		{
		}
		
		[JavaThrownExceptions("1;com/obrotro/sdk/security/exceptions/SslCertificateLoaderException;")]
		public virtual void  addCACertificate(java.io.File certificate)
		{
		}
		
		[JavaThrownExceptions("1;com/obrotro/sdk/security/exceptions/SslCertificateException;")]
		public virtual void  addIdentity(java.io.File cert, System.String pass)
		{
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public virtual java.io.InputStream getIdentity()
		{
			return null;
		}
		
		public virtual System.String getIdPass()
		{
			return null;
		}
		
		public virtual java.util.Enumeration getRawCACertificates()
		{
			return null;
		}
		
		public virtual System.String[] getRawCipherSuites()
		{
			return null;
		}
		
		public virtual void  setCommonName(System.String commonName)
		{
			this.commonName = commonName;
		}
		
		public virtual System.String getCommonName()
		{
			return commonName;
		}
		
		public static java.util.Enumeration enumerateSupportedProtocols()
		{
			return supportedProtocols.elements();
		}
		
		public virtual java.util.Enumeration enumerateAllowedProtocols()
		{
			return allowedProtocols.elements();
		}
		
		public virtual void  addAllowedProtocol(SslProtocolVersion protocol)
		{
			// Ignores unsupported versions and versions already allowed, so the list has no
			// duplicates and keeps the order in which versions were added.
			if (supportedProtocols.contains(protocol) && !allowedProtocols.contains(protocol))
			{
				allowedProtocols.addElement(protocol);
			}
		}
		
		public virtual void  removeAllowedProtocol(SslProtocolVersion protocol)
		{
			// Builds a fresh vector instead of removing in place, so an enumeration taken earlier
			// still sees the old list. Removing a version that is not present leaves the contents
			// the same.
			java.util.Vector newProtocols = new java.util.Vector();
			for (java.util.Enumeration e = enumerateAllowedProtocols(); e.hasMoreElements(); )
			{
				SslProtocolVersion p = (SslProtocolVersion) e.nextElement();
				if (!p.Equals(protocol))
				{
					newProtocols.addElement(p);
				}
			}
			allowedProtocols = newProtocols;
		}
		
		public virtual void  setSessionReuseEnabled(bool enable)
		{
		}
		
		public virtual bool isSessionReuseEnabled()
		{
			// Always reports true, whatever was passed to setSessionReuseEnabled.
			return true;
		}
		
		public virtual void  clearSessionDatabase()
		{
		}
		
		public virtual void  setSslRevocationLookup(SslRevocationLookup crlLookupCallback, int revocationPolicy)
		{
			// The callback is not stored, so getSslRevocationLookup still returns null; only the
			// policy number is kept.
			this.revocationPolicy = revocationPolicy;
		}
		
		public virtual SslRevocationLookup getSslRevocationLookup()
		{
			return null;
		}
		
		public virtual int getSslRevocationPolicy()
		{
			return this.revocationPolicy;
		}
		
		public override System.String ToString()
		{
			System.String result = "\nCipherSuite:\n";
			for (int i = 0; suites != null && i < suites.Length; i++)
					result = result + "  " + suites[i] + "\n";
			result = result + "\nProtocols:\n";
			for (java.util.Enumeration e = enumerateAllowedProtocols(); e.hasMoreElements(); )
				result = result + "  " + e.nextElement() + "\n";
			// A value above 3 prints the heading with no description; zero or a negative value
			// leaves out the whole section.
			if (revocationPolicy > 0)
			{
				result = result + "\nRevocation Checking:  ";
				if (this.revocationPolicy == 1)
					result = result + "No network access.\n";
				if (this.revocationPolicy == 2) 
					result = result + "Full check.\n";
				if (this.revocationPolicy == 3)
					result = result + "Must succeed.\n";
			}
			return result;
		}
		
		public override bool Equals(System.Object other)
		{
			// Compares the rendered text, so two instances of the same subclass with the same
			// settings are equal. ALL and COM models differ because their suite lines differ. The
			// common name is not in the text, so it does not affect equality.
			return other != null && ToString().Equals(other.ToString());
		}
		
		public override int GetHashCode()
		{
			// Hashes the same text that Equals compares, which keeps the two consistent.
			return StringImpl.hashCode(ToString());
		}
		
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public new virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			ConnectionModel clone = (ConnectionModel) base.MemberwiseClone();
			// Without this copy, the clone and the original would share one vector, and
			// addAllowedProtocol on either one would change both.
			clone.allowedProtocols = (java.util.Vector) allowedProtocols.MemberwiseClone();
			return clone;
		}
	}
}
