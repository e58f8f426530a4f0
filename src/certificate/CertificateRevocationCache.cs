/*
 * Implements the SslRevocationLookup interface so it can act as the revocation-list source for SSL
 * certificate checks. Its constructors take an optional keystore directory and an optional cache
 * directory. As written, getCRL returns null, addCRL and removeCRL do nothing, and the
 * constructors store no state, so a lookup through this class yields no revocation list.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.certificate
{
[com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/sdk/security/ssl/SslRevocationLookup;")]
public class CertificateRevocationCache : com.obrotro.sdk.security.ssl.SslRevocationLookup
{
    [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/sdk/security/exceptions/SslCertificateLoaderException;java/io/IOException;"
    )]
    public virtual X509CRL getCRL(X509Certificate certificate, string[] url)
    {
        return null;
    }
    public virtual void  removeCRL(X509Certificate certificate)
    {
    }
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
    public virtual void  addCRL(X509CRL crl)
    {
    }
    public CertificateRevocationCache()
    {
    }
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
    public CertificateRevocationCache(java.io.File crlKeystoreDirectory)
    {
    }
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
    public CertificateRevocationCache(java.io.File crlKeystoreDirectory, java.io.File crlCacheDirectory)
    {
    }
    [com.ms.vjsharp.cor.JavaFlags(4227076)]
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"
    )]
    public virtual System.Object MemberwiseClone()
    {
        // ObjectImpl.clone runs before the shallow copy, so if it throws, for example the declared
        // CloneNotSupportedException, no copy is made.
        com.ms.vjsharp.lang.ObjectImpl.clone(this);
        return base.MemberwiseClone();
    }
    [com.ms.vjsharp.cor.JavaFlags(4227073)]
    public override System.String ToString()
    {
        return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
    }
}
}
#pragma warning restore 108
