/*
 * Exercises SSL sockets against the fixture's servers: an echo for each connection model, stream
 * behaviour after close, and SSL layered over a SOCKS5 socket. It also checks the failures for a
 * wrong common name, an untrusted issuer, a missing CRL, and a server that ends in a generic
 * SslException. One test checks the native policy handle's create and destroy return codes
 * directly.
 */
using System;
using System.Threading;
using com.obrotro.sdk.security.exceptions;
using com.obrotro.sdk.security.ssl;
using com.obrotro.sdk.security.sslsdk;
using Xunit;

namespace com.obrotro.sdk.security.tests
{
    [Collection("hosts")]
    public class SslSocketTests
    {
        readonly Hosts hosts;
        public SslSocketTests(Hosts hosts) { this.hosts = hosts; }

        /// <summary>
        /// Each model listed here becomes one run of the echo theory below.
        /// </summary>
        public static TheoryData<ConnectionModel> Models = new TheoryData<ConnectionModel>
        {
            new GOVConnectionModel(), new COMConnectionModel(), new ALLConnectionModel(),
        };

        [Theory]
        [MemberData(nameof(Models))]
        public void EachModelEchoesThroughGnutlsServ(ConnectionModel model)
        {
            java.net.Socket socket = SocketFactory.createSslSocket(Hosts.Host, hosts.SslPort, model);
            Assert.IsType<SslSocket>(socket);
            Assert.Equal("hello over ssl\n", Hosts.RoundTrip(socket, "hello over ssl\n"));
            socket.close();
        }

        [Fact]
        public void AvailableCountsArrivedBytesAndClosedStreamsThrow()
        {
            java.net.Socket socket = SocketFactory.createSslSocket(Hosts.Host, hosts.SslPort, new ALLConnectionModel());
            java.io.InputStream input = socket.getInputStream();
            // Nothing has been sent yet, so no bytes are buffered.
            Assert.Equal(0, input.available());
            // The double cast reinterprets the byte[] as sbyte[]. The CLR allows this at run time,
            // though C# refuses the direct cast.
            socket.getOutputStream().write((sbyte[]) (object) System.Text.Encoding.ASCII.GetBytes("12345\n"));
            // The echo arrives asynchronously, so the loop polls up to 100 times at 20 ms
            // intervals, about two seconds in all, until all six bytes are counted.
            for (int i = 0; i < 100 && input.available() < 6; i++)
                Thread.Sleep(20);
            Assert.Equal(6, input.available());
            socket.close();
            // The stream taken before close still hands back the six buffered bytes, even when
            // read into a ten-byte array.
            Assert.Equal(6, input.read(new sbyte[10]));
            Assert.Equal("Socket Closed", Assert.Throws<java.io.IOException>(() => socket.getInputStream()).getMessage());
            Assert.Equal("Socket Closed", Assert.Throws<java.io.IOException>(() => socket.getOutputStream()).getMessage());
            // With the buffer drained, a further read on the closed socket throws.
            Assert.Throws<java.io.IOException>(() => input.read());
        }

        /// <summary>With no common name, the expected name is the SOCKS5 destination's.</summary>
        [Theory]
        [InlineData("localhost")]
        [InlineData(null)]
        public void SslRunsOverASocks5Socket(string commonName)
        {
            java.net.Socket socks = SocketFactory.createSocks5Socket(Hosts.Host, hosts.SocksPort, "localhost", hosts.SslPort);
            ConnectionModel model = new COMConnectionModel();
            model.setCommonName(commonName);
            // The SSL socket is built on the already connected SOCKS5 socket, whose destination is
            // the SSL server.
            java.net.Socket socket = SocketFactory.createSslSocket(socks, model);
            Assert.Equal("ssl in socks\n", Hosts.RoundTrip(socket, "ssl in socks\n"));
            socket.close();
        }

        [Fact]
        public void WrongCommonNameGivesBothNames()
        {
            ConnectionModel model = new ALLConnectionModel();
            model.setCommonName("other.example");
            SslCommonNameException e = Assert.Throws<SslCommonNameException>(() => SocketFactory.createSslSocket(Hosts.Host, hosts.SslPort, model));
            Assert.Equal("localhost", e.getReceivedCommonName());
            Assert.Equal("other.example", e.getExpectedCommonName());
            Assert.Equal("The certificate's common name localhost does not match the expected name other.example.", e.getMessage());
        }

        [Fact]
        public void UntrustedServerIsRefused()
        {
            SslCertificateNotTrustedException e = Assert.Throws<SslCertificateNotTrustedException>(() =>
                SocketFactory.createSslSocket(Hosts.Host, hosts.UntrustedSslPort, new ALLConnectionModel()));
            Assert.Equal("untrusted.test", e.getIssuerCommonName());
        }

        [Fact]
        public void MustSucceedRevocationFailsWithoutACrl()
        {
            ConnectionModel model = new ALLConnectionModel();
            // A null first argument together with the value 3 makes the handshake fail with
            // SslNoCRLException instead of connecting.
            model.setSslRevocationLookup(null, 3);
            Assert.Throws<SslNoCRLException>(() => SocketFactory.createSslSocket(Hosts.Host, hosts.SslPort, model));
        }

        [Fact]
        public void NativePolicyHandleIsReleasedOnceAndCanBeMadeAgain()
        {
            SSLNativeLibraryPolicy policy = new SSLNativeLibraryPolicy();
            Assert.Equal(0, policy.create());
            Assert.Equal(0, policy.destroy());
            Assert.Equal(0, policy.create());
            Assert.Equal(0, policy.destroy());
            // A second destroy with no create in between returns 1, while create succeeds again
            // after a destroy.
            Assert.Equal(1, policy.destroy());
        }

        [Fact]
        public void ServerWithoutTls10EndsAfterTheRetryInSslException()
        {
            SslException e = Assert.Throws<SslException>(() => SocketFactory.createSslSocket(Hosts.Host, hosts.NoTls10SslPort, new ALLConnectionModel()));
            // Assert.Throws needs the exact type, so any subclass would fail this test. The final
            // message carries code 0.
            Assert.Equal("An unknown internal error occurred: 0.", e.getMessage());
        }
    }
}
