/*
 * A callback that fetches a revocation list for a certificate from the given URLs and removes a
 * cached list. ConnectionModel.setSslRevocationLookup accepts one but does not keep it.
 */
using System;
using com.obrotro.sdk.security.exceptions;
using com.ms.vjsharp.cor;


namespace com.obrotro.sdk.security.ssl
{
	[JavaInterface]
	public interface SslRevocationLookup
	{
		[JavaThrownExceptions("2;com/obrotro/sdk/security/exceptions/SslCertificateLoaderException;java/io/IOException;")]
		com.obrotro.sdk.security.certificate.X509CRL getCRL(com.obrotro.sdk.security.certificate.X509Certificate certificate, System.String[] urls);
		void  removeCRL(com.obrotro.sdk.security.certificate.X509Certificate certificate);
	}
}
