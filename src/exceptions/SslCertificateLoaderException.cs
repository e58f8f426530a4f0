/*
 * Collects the certificate files that failed to load, each paired with its I/O error, plus a flag
 * for the case where nothing loaded at all. From these it produces one of three message keys and a
 * newline-separated list of names. The two arrays grow together, so the name at index i matches
 * the error at index i.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslCertificateLoaderException : SslCertificateException
{
    private System.String[] failedCertificates;
    private java.io.IOException[] failedCertificateExceptions;
    private bool loadedNoCertificates;
    public SslCertificateLoaderException():base(SslException.LOCAL_CERTIFICATE_ERROR)
    {
        this.failedCertificates = new System.String[]{};
        this.failedCertificateExceptions = new java.io.IOException[]{};
        this.loadedNoCertificates = false;
    }
    public virtual void  addCertificateFileName(System.String filename, java.io.IOException e)
    {
        if (filename == null)
        {
            return ;
        }
        // On every call both arrays are copied into new arrays one slot longer, which keeps names
        // and errors at the same index. A null filename is dropped, but a null exception is
        // stored.
        System.String[] temp = new System.String[failedCertificates.Length + 1];
        java.lang.System.arraycopy(failedCertificates, 0, temp, 0, failedCertificates.Length);
        temp[temp.Length - 1] = filename;
        failedCertificates = temp;
        var tempE = new java.io.IOException[failedCertificateExceptions.Length + 1];
        java.lang.System.arraycopy(failedCertificateExceptions, 0, tempE, 0, failedCertificateExceptions.Length);
        tempE[tempE.Length - 1] = e;
        failedCertificateExceptions = tempE;
    }
    public virtual void  setFailedToLoadAnyCertificates()
    {
        this.loadedNoCertificates = true;
    }
    public virtual bool failedToLoadAnyCertificates()
    {
        return this.loadedNoCertificates;
    }
    public virtual System.String[] getCertificateFileNames()
    {
        return failedCertificates;
    }
    public virtual java.io.IOException[] getCertificateExceptions()
    {
        return failedCertificateExceptions;
    }
    public override System.String getErrorMessageCode()
    {
        if (loadedNoCertificates)
        {
            return "sslCertificateException.noCertificates";
        }
        // When the no-certificates flag is off, one or more recorded names gives the
        // failedCertificateNames key and no names gives failedCertificates.
        return "sslCertificateException.failedCertificate" + (failedCertificates.Length > 0?"Names":"s");
    }
    public override System.Object[] getErrorMessageInserts()
    {
        if (loadedNoCertificates || failedCertificates.Length == 0)
        {
            return new System.Object[]{};
        }
        else
        {
            System.String printNames = "";
            for (int i = 0; i < failedCertificates.Length; i++)
            {
                // Each name is followed by its error message in brackets when it has one, then a
                // newline; for example, files a and b with an error only on b give a, newline, b
                // [message], newline.
                printNames = printNames + failedCertificates[i];
                if (failedCertificateExceptions[i] != null)
                {
                    printNames = printNames + " [" + failedCertificateExceptions[i].getLocalizedMessage() + "]";
                }
                printNames = printNames + "\n";
            }
            return new System.Object[]{printNames};
        }
    }
}
}
#pragma warning restore 108
