/*
 * xUnit tests that pin the observable behaviour of the connection models: each model's cipher
 * suites, its allowed-protocol enumeration, adding and removing protocols, cloning, and the text
 * form together with equality and hash codes. Every protocol check goes through one helper that
 * flattens the enumeration into a comma-joined string, so the order of the protocols is asserted
 * as well as the set.
 */
using System.Collections.Generic;
using com.obrotro.sdk.security.ssl;
using Xunit;

namespace com.obrotro.sdk.security.tests
{
    public class ConnectionModelTests
    {
        /// <summary>
        /// Drains the enumeration with hasMoreElements and nextElement and joins the ToString of
        /// each element, so "SSLv3,TLSv1" fixes both the members and their order.
        /// </summary>
        static string Protocols(ConnectionModel model)
        {
            List<string> ids = new List<string>();
            for (java.util.Enumeration e = model.enumerateAllowedProtocols(); e.hasMoreElements(); )
                ids.Add(e.nextElement().ToString());
            return string.Join(",", ids);
        }

        /// <summary>
        /// Each row pairs a model with its expected getCipherSuites output, joined by commas in the
        /// order that method returns them.
        /// </summary>
        public static TheoryData<ConnectionModel, string> Models = new TheoryData<ConnectionModel, string>
        {
            { new ALLConnectionModel(), "TLS_RSA_WITH_RC4_128_SHA,TLS_RSA_WITH_RC4_128_MD5,TLS_RSA_WITH_3DES_EDE_CBC_SHA" },
            { new COMConnectionModel(), "TLS_RSA_WITH_RC4_128_SHA,TLS_RSA_WITH_RC4_128_MD5" },
            { new GOVConnectionModel(), "TLS_RSA_WITH_3DES_EDE_CBC_SHA" },
        };

        [Theory]
        [MemberData(nameof(Models))]
        public void ModelsCarryTheirSuitesAndTheSupportedProtocols(ConnectionModel model, string suites)
        {
            Assert.Equal(suites, string.Join(",", model.getCipherSuites()));
            Assert.Equal("SSLv3,TLSv1", Protocols(model));
            // Also fixes the ordinals of SSLV20, SSLV30 and TLSV10 at 0, 1 and 2.
            Assert.Equal(new[] { 0, 1, 2 }, new[] { SslProtocolVersion.SSLV20.getOrdinal(), SslProtocolVersion.SSLV30.getOrdinal(), SslProtocolVersion.TLSV10.getOrdinal() });
        }

        [Fact]
        public void UnsupportedVersionIsNotAddedAndRemovalKeepsOrder()
        {
            ConnectionModel model = new ALLConnectionModel();
            // Adding SSLV20 leaves the list unchanged and adding TLSV10, already present, adds no
            // duplicate; once SSLV30 is removed, adding it back appends it at the end rather than
            // restoring its first place.
            model.addAllowedProtocol(SslProtocolVersion.SSLV20);
            model.addAllowedProtocol(SslProtocolVersion.TLSV10);
            Assert.Equal("SSLv3,TLSv1", Protocols(model));
            model.removeAllowedProtocol(SslProtocolVersion.SSLV30);
            Assert.Equal("TLSv1", Protocols(model));
            model.addAllowedProtocol(SslProtocolVersion.SSLV30);
            Assert.Equal("TLSv1,SSLv3", Protocols(model));
        }

        [Fact]
        public void CloneIsIndependentOfItsOriginal()
        {
            ConnectionModel model = new COMConnectionModel();
            // The copy must equal the original at first, then differ from it once only the copy
            // has lost TLSV10.
            ConnectionModel copy = (ConnectionModel) ((System.ICloneable) model).Clone();
            Assert.Equal(model, copy);
            copy.removeAllowedProtocol(SslProtocolVersion.TLSV10);
            Assert.Equal("SSLv3", Protocols(copy));
            Assert.Equal("SSLv3,TLSv1", Protocols(model));
            Assert.NotEqual(model, copy);
        }

        [Theory]
        [InlineData(0, null)]
        [InlineData(1, "No network access.")]
        [InlineData(2, "Full check.")]
        [InlineData(3, "Must succeed.")]
        public void EqualityAndHashFollowTheTextWithItsRevocationPolicy(int policy, string text)
        {
            ConnectionModel a = new GOVConnectionModel(), b = new GOVConnectionModel();
            // b is never given a policy and equals a only when a's policy is 0; for policy 1 the
            // text gains "\nRevocation Checking:  No network access.\n". Hashes are required to
            // differ for policies 1 to 3.
            a.setSslRevocationLookup(null, policy);
            Assert.Equal("\nCipherSuite:\n  TLS_RSA_WITH_3DES_EDE_CBC_SHA\n\nProtocols:\n  SSLv3\n  TLSv1\n"
                + (text == null ? "" : "\nRevocation Checking:  " + text + "\n"), a.ToString());
            Assert.Equal(policy == 0, a.Equals(b));
            Assert.Equal(policy == 0, a.GetHashCode() == b.GetHashCode());
        }
    }
}
