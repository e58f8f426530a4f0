/*
 * Represents a SOCKS5 failure as an IOException that carries either a numeric error code or a
 * wrapped cause, and turns it into a message key plus insert arguments for localized text.
 * getErrorMessageCode always returns the same key. getErrorMessageInserts uses the wrapped cause's
 * localized message when a cause was set and the numeric code otherwise. ToString and getMessage
 * both go through getLocalizedMessage with the default locale. Each printStackTrace overload
 * prints this exception's trace first, then the cause's trace after a prefix.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public partial class Socks5Exception : java.io.IOException
{
    /// <summary>
    /// Printed just before the wrapped exception's trace, so the chained output reads as the cause
    /// of the first trace.
    /// </summary>
    private const System.String CAUSE_PREFIX = "Caused by: ";
    /// <summary>
    /// Null until setWrappedException is called. Once set, it replaces the numeric code in the
    /// message inserts and adds a second trace to every printStackTrace overload.
    /// </summary>
    private java.lang.Throwable wrappedException;
    [System.ObsoleteAttribute()]
    public const int UNKNOWN_ERROR = 0;
    [System.ObsoleteAttribute()]
    public const int GENERAL_SERVER_FAILURE = UNKNOWN_ERROR + 1;
    [System.ObsoleteAttribute()]
    public const int RULESET_PROHIBITS = GENERAL_SERVER_FAILURE + 1;
    [System.ObsoleteAttribute()]
    public const int NETWORK_UNREACHABLE = RULESET_PROHIBITS + 1;
    [System.ObsoleteAttribute()]
    public const int HOST_UNREACHABLE = NETWORK_UNREACHABLE + 1;
    [System.ObsoleteAttribute()]
    public const int CONNECTION_REFUSED = HOST_UNREACHABLE + 1;
    [System.ObsoleteAttribute()]
    public const int TTL_EXPIRED = CONNECTION_REFUSED + 1;
    [System.ObsoleteAttribute()]
    public const int UNSUPPORTED_COMMAND = TTL_EXPIRED + 1;
    [System.ObsoleteAttribute()]
    public const int UNSUPPORTED_ADDRESS_TYPE = UNSUPPORTED_COMMAND + 1;
    [System.ObsoleteAttribute()]
    public const int BAD_SOCKET_SUPPLIED = UNSUPPORTED_ADDRESS_TYPE + 1;
    [System.ObsoleteAttribute()]
    public const int PROXY_UNABLE_TO_COMPLY = BAD_SOCKET_SUPPLIED + 1;
    [System.ObsoleteAttribute()]
    public const int PREMATURE_EOF = PROXY_UNABLE_TO_COMPLY + 1;
    [System.ObsoleteAttribute()]
    private int error;
    public virtual void  setWrappedException(java.lang.Throwable t)
    {
        wrappedException = t;
    }
    public virtual System.String getErrorMessageCode()
    {
        return "socks5Exception.failed";
    }
    public virtual System.Object[] getErrorMessageInserts()
    {
        if (wrappedException == null)
        {
            // With no cause set, the only insert is the numeric code boxed as a java.lang.Integer;
            // for example, code 5 gives a one-element array holding 5.
            return new System.Object[]{new java.lang.Integer(this.error)};
        }
        else
        {
            return new System.Object[]{wrappedException.getLocalizedMessage()};
        }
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
    public virtual int getError()
    {
        return error;
    }
    [System.ObsoleteAttribute()]
    public Socks5Exception(int error)
    {
        this.wrappedException = null;
        this.error = error;
    }
    [com.ms.vjsharp.cor.JavaFlags(4227076)]
    [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"
    )]
    public override System.Object MemberwiseClone()
    {
        com.ms.vjsharp.lang.ObjectImpl.clone(this);
        return base.MemberwiseClone();
    }
}
}
#pragma warning restore 108
