#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public partial class SslException
{
    public virtual System.String getLocalizedMessage(java.util.Locale locale)
    {
        return formatMessage(locale, getErrorMessageCode(), getErrorMessageInserts());
    }
    /// <summary>
    /// Looks the key up in the bundle for the locale and puts insert i into each {i} of its text.
    /// </summary>
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
    internal static System.String formatMessage(java.util.Locale locale, System.String key, System.Object[] inserts)
    {
        System.String pattern = getSSLResourceBundle(locale).getString(key);
        return System.Text.RegularExpressions.Regex.Replace(pattern, "\\{(\\d+)\\}", delegate(System.Text.RegularExpressions.Match m)
        {
            int i = System.Int32.Parse(m.Groups[1].Value);
            return i < inserts.Length ? (inserts[i] == null ? "null" : inserts[i].ToString()) : m.Value;
        });
    }
}
}
#pragma warning restore 108
