/*
 * Checks the text of the SDK's exception types. Each test builds an exception, sets any optional
 * fields, and passes it to AssertText, which requires the same string from the message, the
 * localized message and ToString. The formats covered are SOCKS5 failure and redirection, expired
 * and revoked certificates, protocol-version refusal and mismatch, and the certificate loader's
 * per-file list.
 */
using com.obrotro.sdk.security.exceptions;
using Xunit;

namespace com.obrotro.sdk.security.tests
{
    public class MessageTests
    {
        /// <summary>
        /// Because all three texts must be equal, ToString must not add the class-name prefix that
        /// Java's Throwable.toString adds.
        /// </summary>
        static void AssertText(java.lang.Throwable e, string expected)
        {
            Assert.Equal(expected, e.getMessage());
            Assert.Equal(expected, e.getLocalizedMessage());
            Assert.Equal(expected, e.ToString());
        }

        [Fact]
        public void Socks5ExceptionGivesItsCodeOrItsCause()
        {
            Socks5Exception e = new Socks5Exception(Socks5Exception.HOST_UNREACHABLE);
            AssertText(e, "The SOCKS5 connection failed: 4.");
            // Once a wrapped exception is set, its message replaces the numeric code in the text,
            // which was 4 before.
            e.setWrappedException(new java.io.IOException("no route"));
            AssertText(e, "The SOCKS5 connection failed: no route.");
        }

        [Fact]
        public void ExpiredCertificateNamesItsDatesOrNothing()
        {
            // These are epoch zero and one day later (86400000 ms). The expected text embeds each
            // date through its own string form, so the test holds in any time zone.
            java.util.Date from = new java.util.Date(0), to = new java.util.Date(86400000L);
            SslCertificateExpiredException e = new SslCertificateExpiredException(from, to);
            e.setCertificateName("CN=old");
            AssertText(e, "The certificate CN=old has expired: it is valid from " + from + " to " + to + ".");
            // With neither dates nor a certificate name, both clauses are dropped from the text.
            AssertText(new SslCertificateExpiredException(), "The certificate has expired.");
        }

        /// <summary>
        /// This Principal stub serves as both the issuer and the revoking authority. Its ToString
        /// returns the name, so the "revoked by" clause shows CN=ca.
        /// </summary>
        class Name : java.security.Principal
        {
            public string getName() { return "CN=ca"; }
            public override string ToString() { return getName(); }
        }

        [Fact]
        public void RevokedCertificateNamesSerialDateAndReason()
        {
            java.util.Date on = new java.util.Date(0);
            SslCertificateRevokedException e = new SslCertificateRevokedException(new Name(), new java.math.BigInteger("42"), new Name(), on, 1);
            e.setCertificateName("CN=leaf");
            // Reason code 1 is rendered by name as KEY_COMPROMISE, and the serial number by its
            // decimal value.
            AssertText(e, "The certificate CN=leaf with serial number 42 was revoked by CN=ca on " + on + ", reason: KEY_COMPROMISE.");
        }

        [Fact]
        public void ProtocolVersionRefusedAndMismatched()
        {
            // The cast picks the overload that takes a string. A null second version gives the
            // refusal text, and a non-null one gives the mismatch text listing both versions.
            AssertText(new SslProtocolVersionException("TLSv1", (string) null), "The server refused the protocol versions offered: TLSv1.");
            AssertText(new SslProtocolVersionException("TLSv1", "SSLv3"), "No protocol version could be agreed; acceptable: TLSv1, offered: SSLv3.");
        }

        [Fact]
        public void LoaderExceptionListsEachFile()
        {
            SslCertificateLoaderException e = new SslCertificateLoaderException();
            e.addCertificateFileName("a.pem", new java.io.IOException("bad"));
            e.addCertificateFileName("b.pem", null);
            // Each file name ends with a newline. A non-null cause adds its message in brackets,
            // and a null cause leaves the bare name.
            AssertText(e, "These certificates could not be loaded: a.pem [bad]\nb.pem\n");
        }

        [Fact]
        public void RedirectionWithAndWithoutPolicy()
        {
            AssertText(new Socks5RedirectionException("relay.example", 1080, 0),
                "The SOCKS5 proxy redirected the connection to relay.example port 1080.");
            // A non-zero code such as RULESET_PROHIBITS switches to the prohibited wording while
            // still naming the redirect target.
            AssertText(new Socks5RedirectionException("relay.example", 1080, Socks5Exception.RULESET_PROHIBITS),
                "The SOCKS5 proxy's rules prohibit the connection; it redirected it to relay.example port 1080.");
        }
    }
}
