// Stands in for the J# runtime (vjslib): java.security.Principal.
namespace java.security
{
    /// <summary>An identity, such as a certificate's subject or issuer.</summary>
    public interface Principal
    {
        string getName();
    }
}
