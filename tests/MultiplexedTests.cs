/*
 * Runs the multiplexed SSL socket against the shared hosts fixture in three ways: by relay and
 * destination addresses, over an already open socket to the relay, and towards a closed port. In
 * the closed-port case, the relay's refusal surfaces as a Socks5Exception carrying the proxy's
 * reply code.
 */
using com.obrotro.sdk.security.exceptions;
using com.obrotro.sdk.security.ssl;
using Xunit;

namespace com.obrotro.sdk.security.tests
{
    [Collection("hosts")]
    public class MultiplexedTests
    {
        /// <summary>
        /// xUnit supplies this to every class in the hosts collection, so the ports are shared
        /// across these test classes.
        /// </summary>
        readonly Hosts hosts;
        public MultiplexedTests(Hosts hosts) { this.hosts = hosts; }

        [Fact]
        public void EchoesThroughTheRelayByHostAndPort()
        {
            java.net.Socket socket = SocketFactory.createMultiplexedSslSocket(Hosts.Host, hosts.RelayPort, Hosts.Host, hosts.EchoPort, new GOVConnectionModel());
            Assert.Equal("via relay\n", Hosts.RoundTrip(socket, "via relay\n"));
            socket.close();
        }

        /// <summary>With no common name, the expected name is the relay's host.</summary>
        [Theory]
        [InlineData("localhost")]
        [InlineData(null)]
        public void EchoesThroughAnOpenSocketToTheRelay(string commonName)
        {
            ConnectionModel model = new ALLConnectionModel();
            model.setCommonName(commonName);
            java.net.Socket relay = SocketFactory.createSocket(Hosts.Host, hosts.RelayPort);
            java.net.Socket socket = SocketFactory.createMultiplexedSslSocket(relay, "localhost", hosts.EchoPort, model);
            Assert.Equal("relay socket\n", Hosts.RoundTrip(socket, "relay socket\n"));
            socket.close();
        }

        [Fact]
        public void RefusedDestinationGivesTheProxysReplyCode()
        {
            // Assert.Throws matches the exact type, so a subclass such as
            // Socks5RedirectionException would fail this test.
            Socks5Exception e = Assert.Throws<Socks5Exception>(() =>
                SocketFactory.createMultiplexedSslSocket(Hosts.Host, hosts.RelayPort, Hosts.Host, hosts.ClosedPort, new COMConnectionModel()));
            Assert.Equal(Socks5Exception.CONNECTION_REFUSED, e.getError());
        }
    }
}
