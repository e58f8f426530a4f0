/*
 * Provides static entry points for reading X.509 certificates and certificate revocation lists
 * from an input stream, and declares the loader, certificate and I/O exceptions a caller has to
 * handle. As written, loadCertificates and loadCRLs both return null without reading the stream,
 * so callers receive a null array.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.certificate
{
public class X509CertificateLoader
{
    [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/sdk/security/exceptions/SslCertificateLoaderException;com/obrotro/sdk/security/exceptions/SslCertificateException;java/io/IOException;"
    )]
    public static X509Certificate[] loadCertificates(java.io.InputStream @in)
    {
        return null;
    }
    [com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/sdk/security/exceptions/SslCertificateLoaderException;com/obrotro/sdk/security/exceptions/SslCertificateException;java/io/IOException;"
    )]
    public static X509CRL[] loadCRLs(java.io.InputStream @in)
    {
        return null;
    }
    public X509CertificateLoader()
    {
    }
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"
    )]
    [com.ms.vjsharp.cor.JavaFlags(4227076)]
    public virtual System.Object MemberwiseClone()
    {
        // Same order as in the other classes: the runtime clone step runs first, then the shallow
        // copy.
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
