using System;
using com.ms.vjsharp.cor;

namespace com.obrotro.sdk.security.ssl
{
	public abstract partial class ConnectionModel
	{
		[JavaFlags(4)]
		protected System.String[] suites;
		private System.String commonName;
		private int revocationPolicy;
		private java.util.Vector allowedProtocols;
		
		/// <summary>
		/// The versions this SDK negotiates. The models carry only TLS_RSA_* suites, which SSLv2
		/// lacks.
		/// </summary>
		private static java.util.Vector supportedProtocols = new java.util.Vector();
		
		static ConnectionModel()
		{
			supportedProtocols.addElement(SslProtocolVersion.SSLV30);
			supportedProtocols.addElement(SslProtocolVersion.TLSV10);
		}
		
		System.Object System.ICloneable.Clone()
		{
			return MemberwiseClone();
		}
	}
}
