#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public partial class Socks5Exception
{
    public virtual System.String getLocalizedMessage(java.util.Locale locale)
    {
        // The SOCKS5 texts live in the same bundle as the SSL ones.
        return SslException.formatMessage(locale, getErrorMessageCode(), getErrorMessageInserts());
    }
}
}
#pragma warning restore 108
