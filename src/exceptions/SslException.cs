/*
 * Serves as the root of the SSL exceptions. It holds either a numeric error code or an error
 * string, plus an optional wrapped cause, and exposes a message key and insert arguments that
 * subclasses override. It also loads the property bundle for those messages from resources
 * embedded in the running assembly. ToString, getMessage and getLocalizedMessage all go through
 * the locale-taking getLocalizedMessage with the default locale. Each printStackTrace overload
 * prints this trace and then, if a cause was set, the cause's trace after a prefix.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public partial class SslException : java.io.IOException
{
    [com.ms.vjsharp.cor.JavaFlags(28)]
    public const System.String LOCALIZED_STRINGS = "resources.SslErrorMessages";
    private const System.String CAUSE_PREFIX = "Caused by: ";
    private java.lang.Throwable wrappedException;
    /// <summary>
    /// The codes count up from 0 by one, so SSL_ERROR is 3, REMOTE_CERTIFICATE_ERROR is 5 and
    /// CORRUPT_PACKET is 16.
    /// </summary>
    [System.ObsoleteAttribute()]
    public const int UNKNOWN_ERROR = 0;
    [System.ObsoleteAttribute()]
    public const int KEYSTORE_ERROR = UNKNOWN_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int NETWORK_ERROR = KEYSTORE_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int SSL_ERROR = NETWORK_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int LOCAL_CERTIFICATE_ERROR = SSL_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int REMOTE_CERTIFICATE_ERROR = LOCAL_CERTIFICATE_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int CERTIFICATE_DATE_ERROR = REMOTE_CERTIFICATE_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int CERTIFICATE_ENCODING_ERROR = CERTIFICATE_DATE_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int PROTOCOL_ERROR = CERTIFICATE_ENCODING_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int HANDSHAKE_ERROR = PROTOCOL_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int KEY_ERROR = HANDSHAKE_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int UNVERIFIED_PEER = KEY_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int COMMON_NAME_UNVERIFIED = UNVERIFIED_PEER + 1;
    [System.ObsoleteAttribute()]
    public const int BAD_SOCKET_SUPPLIED = COMMON_NAME_UNVERIFIED + 1;
    [System.ObsoleteAttribute()]
    public const int UNABLE_TO_CREATE_RNG = BAD_SOCKET_SUPPLIED + 1;
    [System.ObsoleteAttribute()]
    public const int CLOSE_NOTIFY = UNABLE_TO_CREATE_RNG + 1;
    [System.ObsoleteAttribute()]
    public const int CORRUPT_PACKET = CLOSE_NOTIFY + 1;
    [System.ObsoleteAttribute()]
    private int error;
    /// <summary>
    /// Set only by the string constructor. When it is not null, it replaces the numeric code as the
    /// single message insert.
    /// </summary>
    private System.String errorString;
    public virtual void  setWrappedException(java.lang.Throwable t)
    {
        wrappedException = t;
    }
    public virtual System.String getErrorMessageCode()
    {
        return "internal.unknownError";
    }
    public virtual System.Object[] getErrorMessageInserts()
    {
        return errorString == null?new System.Object[]{new java.lang.Integer(this.error)}:new System.Object[]{errorString};
    }
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;"
    )]
    [com.ms.vjsharp.cor.JavaFlags(0x0008)]
    public static java.util.ResourceBundle getSSLResourceBundle(java.util.Locale locale)
    {
        return getResourceBundleFromAssembly(LOCALIZED_STRINGS, locale);
    }
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;"
    )]
    private static java.util.ResourceBundle getResourceBundleFromAssembly(System.String baseName, java.util.Locale locale)
    {
        // Candidates are checked from general to specific, and each later match overwrites the
        // earlier one, so language plus country wins over language alone, which wins over the
        // plain bundle. For locale en_US the names tried are name.properties, name_en.properties,
        // then name_en_US.properties.
        System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
        System.String[] resources = asm.GetManifestResourceNames();
        System.String resource = null;

        // first - look for non-local resource bundle's properties
        for (int i = 0; i < resources.Length; i++)
        {
            if (com.ms.vjsharp.lang.StringImpl.equals(resources[i], baseName + ".properties"))
            {
                resource = resources[i];
            }
        }

        //  second - look resource bundle's with local locale
        for (int i = 0; i < resources.Length; i++)
        {
            if (com.ms.vjsharp.lang.StringImpl.equals(resources[i], baseName + "_" + locale.getLanguage() + ".properties"))
            {
                resource = resources[i];
            }
        }

        // third - look resource bundle's with local locale and country
        for (int i = 0; i < resources.Length; i++)
        {
            if (com.ms.vjsharp.lang.StringImpl.equals(resources[i], baseName + "_" + locale.getLanguage() + "_" + locale.getCountry() + ".properties"))
            {
                resource = resources[i];
            }
        }
        // If none of the three names matched, resource is still null, and
        // GetManifestResourceStream throws ArgumentNullException.
        var s = asm.GetManifestResourceStream(resource);
        int size = (int)s.Length;
        sbyte[] buf = new sbyte[size];
        byte[] tmp = new byte[size];
        // The stream is read into a byte array and copied byte by byte into sbyte form, because
        // the Java-style ByteArrayInputStream takes signed bytes. Values above 127 become
        // negative, but their bits are unchanged.
        s.Read(tmp, 0, size);
        s.Close();
        for (int j = 0; j < size; j ++)
            buf[j] = (sbyte)tmp[j];

        // PropertyResourceBundle parses these bytes as a properties file of keys and values.
        return new java.util.PropertyResourceBundle(new java.io.ByteArrayInputStream(buf));
    }
    public override System.String ToString()
    {
        return getLocalizedMessage();
    }
    public override System.String getLocalizedMessage()
    {
        return getLocalizedMessage(java.util.Locale.getDefault());
    }
    public override System.String getMessage()
    {
        return getLocalizedMessage();
    }
    public override void  printStackTrace()
    {
        base.printStackTrace();
        if (wrappedException != null)
        {
            java.lang.System.err.print(CAUSE_PREFIX);
            wrappedException.printStackTrace();
        }
    }
    public override void  printStackTrace(java.io.PrintStream printStream)
    {
        base.printStackTrace(printStream);
        if (wrappedException != null)
        {
            printStream.print(CAUSE_PREFIX);
            wrappedException.printStackTrace(printStream);
        }
    }
    public override void  printStackTrace(java.io.PrintWriter printWriter)
    {
        base.printStackTrace(printWriter);
        if (wrappedException != null)
        {
            printWriter.print(CAUSE_PREFIX);
            wrappedException.printStackTrace(printWriter);
        }
    }
    [System.ObsoleteAttribute()]
    public SslException(int error)
    {
        // The code constructor clears errorString, so the inserts fall back to the numeric code.
        this.wrappedException = null;
        this.errorString = null;
        this.error = error;
    }
    /// <summary>
    /// The string form leaves error at 0, so getError cannot tell these instances apart from ones
    /// built with code 0.
    /// </summary>
    public SslException(System.String error)
    {
        this.wrappedException = null;
        this.error = 0;
        this.errorString = error;
    }
    [System.ObsoleteAttribute()]
    public virtual int getError()
    {
        return error;
    }
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"
    )]
    [com.ms.vjsharp.cor.JavaFlags(4227076)]
    public override System.Object MemberwiseClone()
    {
        com.ms.vjsharp.lang.ObjectImpl.clone(this);
        return base.MemberwiseClone();
    }
}
}
#pragma warning restore 108
