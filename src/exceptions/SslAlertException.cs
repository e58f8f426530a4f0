/*
 * Describes an SSL alert that was either sent or received, recording its number, its name and
 * whether it was fatal. It sits on a protocol exception built with the CORRUPT_PACKET code.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslAlertException : SslProtocolException
{
    private int alertID;
    private System.String alertName;
    private bool alertReceived;
    private bool fatal;
    public SslAlertException(bool alertReceived, int alertID, System.String alertName, bool fatal):base(SslException.CORRUPT_PACKET)
    {
        this.alertID = alertID;
        this.alertName = alertName;
        this.alertReceived = alertReceived;
        this.fatal = fatal;
    }
    public virtual int getAlertNumber()
    {
        return alertID;
    }
    public virtual System.String getAlertName()
    {
        return alertName;
    }
    public virtual bool wasReceived()
    {
        return alertReceived;
    }
    public virtual bool isFatal()
    {
        return fatal;
    }
    public override System.String getErrorMessageCode()
    {
        // Alert number 20 always maps to the badMac key, whatever its direction or fatality. Any
        // other alert builds its key from parts: a received fatal alert gives
        // sslProtocolException.alertReceivedFatal, and a sent non-fatal one gives
        // sslProtocolException.alertSent.
        return alertID == 20?"sslProtocolException.badMac":"sslProtocolException.alert" + (!alertReceived?"Sent":"Received") + (!fatal?"":"Fatal");
    }
    public override System.Object[] getErrorMessageInserts()
    {
        if (alertID == 20)
        {
            return new System.Object[]{};
        }
        else
        {
            return new System.Object[]{alertName, new java.lang.Integer(alertID)};
        }
    }
}
}
#pragma warning restore 108
