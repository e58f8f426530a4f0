/*
 * Covers SocketFactory's version getters and a plain socket's lifetime. It also covers calls that
 * only need to return: the setup, session-clearing and pooling calls. Both a plain socket and a
 * Socks5Socket wrapped around it must report a framing overhead of zero.
 */
using com.obrotro.sdk.security.socks.impl;
using com.obrotro.sdk.security.ssl;
using Xunit;

namespace com.obrotro.sdk.security.tests
{
    [Collection("hosts")]
    public class SocketFactoryTests
    {
        readonly Hosts hosts;
        public SocketFactoryTests(Hosts hosts) { this.hosts = hosts; }

        [Fact]
        public void VersionNamesTheNativeBridge()
        {
            Assert.Equal(3, SocketFactory.getSdkVersionMajor());
            Assert.Equal(11, SocketFactory.getSdkVersionMinor());
            Assert.Equal("Native bridge: 3.11", SocketFactory.getSdkVersionString());
        }

        [Fact]
        public void PlainSocketCarriesBytesUntilDestroyed()
        {
            java.net.Socket socket = SocketFactory.createSocket(Hosts.Host, hosts.EchoPort);
            Assert.Equal("plain\n", Hosts.RoundTrip(socket, "plain\n"));
            // After destroySocket, the same socket must fail on read, which shows that destroy
            // closes the stream.
            SocketFactory.destroySocket(socket);
            Assert.ThrowsAny<java.io.IOException>(() => socket.getInputStream().read());
        }

        [Fact]
        public void ObsoleteAndSetupCallsReturnAndOverheadIsZero()
        {
            java.net.Socket plain = SocketFactory.createSocket(Hosts.Host, hosts.EchoPort);
            java.net.Socket socks = new Socks5Socket(plain);
            // Nothing is asserted for these calls beyond returning without an exception. This
            // includes each clearSessionDatabase overload: with no argument, with a model, and
            // with a socket.
            SocketFactory.initialise();
            SocketFactory.preSeed();
            SocketFactory.clearSessionDatabase();
            SocketFactory.clearSessionDatabase(new ALLConnectionModel());
            SocketFactory.clearSessionDatabase(socks);
            SocketFactory.enableSocketPooling();
            SocketFactory.enableSocketPooling(4);
            Assert.Equal(0, SocketFactory.getFramingOverhead(plain));
            Assert.Equal(0, SocketFactory.getFramingOverhead(socks));
            SocketFactory.destroySocket(socks);
        }
    }
}
