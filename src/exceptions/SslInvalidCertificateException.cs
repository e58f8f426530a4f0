/*
 * Reports a certificate that cannot be decoded, with the message key and inserts fixed at
 * construction. The inserts are either a numeric code, or a certificate name, an encoding name and
 * the encoded text.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslInvalidCertificateException : SslCertificateVerifyException
{
    private int errorCode;
    private System.String messageCode;
    private System.Object[] inserts;
    public SslInvalidCertificateException(int errorCode):base(SslCertificateVerifyException.CERTIFICATE_ENCODING_ERROR)
    {
        this.errorCode = errorCode;
        this.messageCode = "sslCertificateVerifyException.invalidCertificate";
        this.inserts = new System.Object[]{new java.lang.Integer(errorCode)};
    }
    public SslInvalidCertificateException(System.String certificateName, System.String encodingName, System.String encodedString, bool isEncodingUnsupported):base(SslCertificateVerifyException.CERTIFICATE_ENCODING_ERROR)
    {
        errorCode = 0;
        // The flag only adds Unsupported to the key: true gives
        // sslCertificateVerifyException.invalid.UnsupportedCharacterEncodingException, and false
        // gives sslCertificateVerifyException.invalid.CharacterEncodingException.
        messageCode = "sslCertificateVerifyException.invalid." + (!isEncodingUnsupported?"":"Unsupported") + "CharacterEncodingException";
        inserts = new System.Object[]{certificateName, encodingName, encodedString};
    }
    public override System.String getErrorMessageCode()
    {
        return messageCode;
    }
    public override System.Object[] getErrorMessageInserts()
    {
        return inserts;
    }
}
}
#pragma warning restore 108
