/*
 * Tests SOCKS5 connections through the fixture's proxy, both by address and over an open socket.
 * It then drives the client against a throwaway listener that replies with scripted bytes. This
 * lets each malformed or refused reply be matched to the Socks5Exception code it must produce. The
 * fake runs on its own thread while the client call blocks in the test thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.obrotro.sdk.security.exceptions;
using com.obrotro.sdk.security.socks.impl;
using Xunit;

namespace com.obrotro.sdk.security.tests
{
    [Collection("hosts")]
    public class Socks5Tests
    {
        readonly Hosts hosts;
        public Socks5Tests(Hosts hosts) { this.hosts = hosts; }

        [Fact]
        public void ConnectsThroughTheProxyByHostAndPort()
        {
            java.net.Socket socket = SocketFactory.createSocks5Socket(Hosts.Host, hosts.SocksPort, Hosts.Host, hosts.EchoPort);
            Assert.Equal("through socks\n", Hosts.RoundTrip(socket, "through socks\n"));
            // The returned socket is a Socks5Socket that keeps the requested destination, not the
            // proxy's address.
            Assert.Equal(Hosts.Host, ((Socks5Socket) socket).getDestinationHost());
            Assert.Equal(hosts.EchoPort, ((Socks5Socket) socket).getDestinationPort());
            socket.close();
        }

        [Fact]
        public void ConnectsThroughAnOpenSocketToTheProxy()
        {
            java.net.Socket proxy = new java.net.Socket(Hosts.Host, hosts.SocksPort);
            java.net.Socket socket = SocketFactory.createSocks5Socket(proxy, "localhost", hosts.EchoPort);
            Assert.Equal("over a socket\n", Hosts.RoundTrip(socket, "over a socket\n"));
            socket.close();
        }

        [Fact]
        public void RefusedDestinationGivesTheProxysReplyCode()
        {
            Socks5Exception e = Assert.Throws<Socks5Exception>(() =>
                SocketFactory.createSocks5Socket(Hosts.Host, hosts.SocksPort, Hosts.Host, hosts.ClosedPort));
            Assert.Equal(Socks5Exception.CONNECTION_REFUSED, e.getError());
            // Without a wrapped exception, the message ends in the numeric code, which is 5 for a
            // refusal.
            Assert.Equal("The SOCKS5 connection failed: 5.", e.getMessage());
        }

        /// <summary>A fake proxy answers the greeting (in two writes when split), then the CONNECT, with these bytes and closes.</summary>
        [Theory]
        [InlineData(new byte[] { 5, 0xff }, null, Socks5Exception.PROXY_UNABLE_TO_COMPLY)]
        [InlineData(new byte[] { 5 }, null, Socks5Exception.PREMATURE_EOF)]
        [InlineData(new byte[] { 5, 0 }, new byte[] { 4, 0, 0, 1, 127, 0, 0, 1, 0, 80 }, Socks5Exception.PROXY_UNABLE_TO_COMPLY)]
        [InlineData(new byte[] { 5, 0 }, new byte[] { 5, 0, 0, 9, 127, 0, 0, 1, 0, 80 }, Socks5Exception.UNSUPPORTED_ADDRESS_TYPE)]
        [InlineData(new byte[] { 5, 0 }, new byte[] { 5, 0, 0, 1, 127, 0 }, Socks5Exception.PREMATURE_EOF)]
        [InlineData(new byte[] { 5, 0 }, new byte[] { 5, 5, 0, 1, 127, 0, 0, 1, 0, 80 }, Socks5Exception.CONNECTION_REFUSED, true)]
        public void BadProxyRepliesGiveTheirCodes(byte[] methodSelection, byte[] connectReply, int code, bool splitMethodSelection = false)
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
            // below.
            TcpListener fake = new TcpListener(IPAddress.Loopback, 0);
            fake.Start();
            Thread proxy = new Thread(() =>
            {
                using (TcpClient c = fake.AcceptTcpClient())
                {
                    try
                    {
                        NetworkStream s = c.GetStream();
                        // Reading exactly three greeting bytes means the client is expected to
                        // offer a single method.
                        s.ReadExactly(new byte[3]);
                        // When split, one byte goes first and the rest follows after 200 ms, so
                        // the client must keep reading across two arrivals. The last data row
                        // passes only if it does; stopping after one byte would never reach the
                        // CONNECT reply that yields CONNECTION_REFUSED.
                        int first = splitMethodSelection ? 1 : methodSelection.Length;
                        s.Write(methodSelection, 0, first);
                        if (splitMethodSelection)
                            Thread.Sleep(200);
                        s.Write(methodSelection, first, methodSelection.Length - first);
                        if (connectReply != null)
                        {
                            // A CONNECT request by name is five header bytes, then the name, then
                            // a two-byte port: 7 + 11 = 18 bytes for example.org.
                            s.ReadExactly(new byte[7 + "example.org".Length]);
                            s.Write(connectReply);
                        }
                    }
                    catch (IOException)
                    {
                        // the client gave up early; the assertion below says why
                    }
                }
            });
            proxy.Start();
            int port = ((IPEndPoint) fake.LocalEndpoint).Port;
            Socks5Exception e = Assert.Throws<Socks5Exception>(() => SocketFactory.createSocks5Socket(Hosts.Host, port, "example.org", 80));
            Assert.Equal(code, e.getError());
            // Join comes after the assertion, so the fake thread has ended before its listener is
            // stopped.
            proxy.Join();
            fake.Stop();
        }
    }
}
