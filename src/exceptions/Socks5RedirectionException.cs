/*
 * Extends the SOCKS5 exception with the host and port a connection was redirected to, and always
 * inserts those two values into the message. It chooses between two message keys depending on
 * whether the inherited error code is the ruleset-prohibition code.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class Socks5RedirectionException : Socks5Exception
{
    private System.String destinationUrl;
    private int destinationPort;
    public Socks5RedirectionException(System.String destinationUrl, int destinationPort, int errorNumber):base(errorNumber)
    {
        this.destinationUrl = destinationUrl;
        this.destinationPort = destinationPort;
    }
    public virtual System.String getDestinationUrl()
    {
        return destinationUrl;
    }
    public virtual int getDestinationPort()
    {
        return destinationPort;
    }
    public virtual bool isPolicyViolation()
    {
        // RULESET_PROHIBITS is 2, so only an errorNumber of 2 counts as a policy violation and
        // selects the redirectionPolicy key.
        return getError() == RULESET_PROHIBITS;
    }
    public override System.String getErrorMessageCode()
    {
        return !isPolicyViolation() ? "socks5Exception.redirection" : "socks5Exception.redirectionPolicy";
    }
    public override System.Object[] getErrorMessageInserts()
    {
        return new System.Object[]{getDestinationUrl(), new java.lang.Integer(getDestinationPort())};
    }
}
}
#pragma warning restore 108
