/*
 * Reports a lost connection as a network exception with the NETWORK_ERROR code, a fixed
 * connectionLost message key and no inserts.
 */
#pragma warning disable 108
namespace com.obrotro.sdk.security.exceptions
{
public class SslConnectionLostException : SslNetworkException
{
    public SslConnectionLostException():base(SslException.NETWORK_ERROR)
    {
    }
    public override System.String getErrorMessageCode()
    {
        return "sslNetworkException.connectionLost";
    }
    public override System.Object[] getErrorMessageInserts()
    {
        return new System.Object[]{};
    }
}
}
#pragma warning restore 108
