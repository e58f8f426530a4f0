/*
 * xUnit collection fixture that starts the local network peers the tests connect to and stops them
 * afterwards. The constructor first makes self-signed certificates with certtool next to the path
 * in SSL_CERT_FILE, then opens an in-process echo listener and launches microsocks, three
 * gnutls-serv echo servers and the relay executable, each through Start, which picks a free port,
 * puts it in place of "{port}" in the arguments and waits until a TCP connect succeeds. The ports
 * are published as public fields for the tests, and Dispose kills every launched process tree and
 * stops the listener. RoundTrip is the shared helper that pushes a line through a java.net.Socket
 * and reads the echo back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace com.obrotro.sdk.security.tests
{
    /// <summary>
    /// The local hosts the tests talk to, all on 127.0.0.1: an echo listener, microsocks, gnutls-serv
    /// as TLS echo server (with a trusted and an untrusted certificate, and one that speaks no TLSv1.0),
    /// and the relay stand-in in front of microsocks.
    /// </summary>
    public sealed class Hosts : IDisposable
    {
        public const string Host = "127.0.0.1";
        /// <summary>
        /// GnuTLS priority string: NORMAL plus TLS 1.0, 3DES-CBC, RC4-128 (ARCFOUR), RSA key
        /// exchange and MD5, so these servers also accept the older suites named in the
        /// connection-model tests.
        /// </summary>
        const string Priority = "NORMAL:+VERS-TLS1.0:+3DES-CBC:+ARCFOUR-128:+RSA:+MD5";

        /// <summary>
        /// Nothing is started on ClosedPort; it was only free when FreePort probed it, so another
        /// process may take it in the meantime.
        /// </summary>
        public int EchoPort, SocksPort, SslPort, UntrustedSslPort, NoTls10SslPort, RelayPort, ClosedPort;
        readonly List<Process> processes = new List<Process>();
        readonly TcpListener echo;

        public Hosts()
        {
            // SSL_CERT_FILE comes from test.runsettings: the certificate made there is the one the stand-in trusts.
            string trusted = Environment.GetEnvironmentVariable("SSL_CERT_FILE");
            // The trusted certificate is written at the exact path SSL_CERT_FILE names, with its
            // key beside it; the untrusted one lives in the same directory.
            string dir = Path.GetDirectoryName(trusted);
            Directory.CreateDirectory(dir);
            string key = MakeCertificate(dir, "localhost", trusted);
            string untrusted = Path.Combine(dir, "untrusted.pem");
            string untrustedKey = MakeCertificate(dir, "untrusted.test", untrusted);

            // Port 0 lets the operating system choose, and the chosen port is read back from
            // LocalEndpoint once the listener is started.
            echo = new TcpListener(IPAddress.Loopback, 0);
            echo.Start();
            EchoPort = ((IPEndPoint) echo.LocalEndpoint).Port;
            new Thread(Echo) { IsBackground = true }.Start();
            ClosedPort = FreePort();

            // The relay has to be started after microsocks because its arguments include
            // SocksPort; the NoTls10 server removes TLS 1.0 and 1.1 from NORMAL.
            SocksPort = Start("microsocks", "-i", Host, "-p", "{port}");
            SslPort = Start("gnutls-serv", "--echo", "-p", "{port}", "--x509certfile", trusted, "--x509keyfile", key, "--priority", Priority);
            UntrustedSslPort = Start("gnutls-serv", "--echo", "-p", "{port}", "--x509certfile", untrusted, "--x509keyfile", untrustedKey, "--priority", Priority);
            NoTls10SslPort = Start("gnutls-serv", "--echo", "-p", "{port}", "--x509certfile", trusted, "--x509keyfile", key, "--priority", "NORMAL:-VERS-TLS1.0:-VERS-TLS1.1");
            RelayPort = Start(Path.Combine(AppContext.BaseDirectory, "relay"), trusted, key, "{port}", Host, SocksPort.ToString());
        }

        static string MakeCertificate(string dir, string name, string certificate)
        {
            // For example, /x/untrusted.pem gives the key /x/untrusted.key and the template
            // /x/untrusted.cfg.
            string key = Path.ChangeExtension(certificate, ".key");
            string template = Path.ChangeExtension(certificate, ".cfg");
            File.WriteAllText(template, "cn = \"" + name + "\"\ndns_name = \"" + name + "\"\nip_address = \"127.0.0.1\"\n"
                + "expiration_days = 2\ntls_www_server\nencryption_key\nsigning_key\n");
            Run("certtool", "--generate-privkey", "--bits", "2048", "--outfile", key);
            Run("certtool", "--generate-self-signed", "--load-privkey", key, "--template", template, "--outfile", certificate);
            return key;
        }

        static void Run(string file, params string[] args)
        {
            using (Process p = Process.Start(Info(file, args)))
            {
                // Standard output is read to the end before WaitForExit, so the child never blocks
                // on a full output pipe while being waited for.
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // A failing tool fails the fixture's constructor, and with it every test in the
                // collection.
                Assert.True(p.ExitCode == 0, file + " failed: " + p.StandardError.ReadToEnd());
            }
        }

        static ProcessStartInfo Info(string file, string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo(file) { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in args)
                info.ArgumentList.Add(arg);
            return info;
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint) l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Starts a host on a free port and waits until it accepts connections.</summary>
        int Start(string file, params string[] args)
        {
            int port = FreePort();
            // For example, with a port of 41000, the arguments "-p", "{port}" become "-p",
            // "41000".
            Process p = Process.Start(Info(file, Array.ConvertAll(args, a => a.Replace("{port}", port.ToString()))));
            processes.Add(p);
            // The empty handlers together with BeginOutputReadLine and BeginErrorReadLine keep
            // draining both redirected pipes for the whole life of the server.
            p.OutputDataReceived += (s, e) => { };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            // About 100 tries 100 ms apart, roughly ten seconds, before giving up; the process is
            // already in processes, so Dispose still kills it.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    // Returns as soon as a connect succeeds; the using closes the probe connection
                    // again straight away.
                    using (TcpClient c = new TcpClient(Host, port))
                        return port;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException(file + " did not start on port " + port);
        }

        void Echo()
        {
            try
            {
                while (true)
                {
                    TcpClient client = echo.AcceptTcpClient();
                    // Each accepted client gets its own background thread, so one slow client does
                    // not hold up the rest.
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // stopped
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream s = client.GetStream();
                    byte[] buf = new byte[4096];
                    int n;
                    // Writes back each chunk as soon as it is read, until Read returns 0 when the
                    // client closes its side.
                    while ((n = s.Read(buf, 0, buf.Length)) > 0)
                        s.Write(buf, 0, n);
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }

        public void Dispose()
        {
            foreach (Process p in processes)
            {
                // Kill(true) ends the whole process tree, including any children the host spawned.
                p.Kill(true);
                p.WaitForExit();
            }
            echo.Stop();
        }

        /// <summary>Writes a line through the socket and reads back as many bytes.</summary>
        public static string RoundTrip(java.net.Socket socket, string line)
        {
            // The cast through object reinterprets the byte[] as sbyte[] without copying; ASCII
            // turns any non-ASCII character into '?', so every character is exactly one byte.
            sbyte[] data = (sbyte[]) (object) System.Text.Encoding.ASCII.GetBytes(line);
            // The stub caches the stream, so each getOutputStream and getInputStream call returns
            // the same object.
            socket.getOutputStream().write(data);
            socket.getOutputStream().flush();
            sbyte[] reply = new sbyte[data.Length];
            // One read may return fewer bytes than asked for, so the loop keeps going until reply
            // is full; an end of stream (-1) fails with the number of bytes received so far.
            for (int done = 0; done < reply.Length; )
            {
                int n = socket.getInputStream().read(reply, done, reply.Length - done);
                Assert.True(n > 0, "end of stream after " + done + " bytes");
                done += n;
            }
            return System.Text.Encoding.ASCII.GetString((byte[]) (object) reply);
        }
    }

    /// <summary>
    /// Test classes marked [Collection("hosts")] share a single Hosts instance, created before
    /// their first test and disposed after their last.
    /// </summary>
    [CollectionDefinition("hosts")]
    public class HostsCollection : ICollectionFixture<Hosts> { }
}
