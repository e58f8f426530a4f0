// Stands in for the J# runtime (vjslib): the java.net types the converted SDK uses, over System.Net.
using System;
using System.Net;
using System.Net.Sockets;
using com.ms.vjsharp.util;

namespace java.net
{
    public class SocketException : java.io.IOException
    {
        public SocketException() { }
        public SocketException(string message) : base(message) { }
    }

    /// <summary>
    /// In Java SocketTimeoutException derives from java.io.InterruptedIOException; here it derives
    /// from IOException directly, so a catch of InterruptedIOException does not see it in this
    /// stub.
    /// </summary>
    public class SocketTimeoutException : java.io.IOException
    {
        public SocketTimeoutException() { }
        public SocketTimeoutException(string message) : base(message) { }
    }

    public class UnknownHostException : java.io.IOException
    {
        public UnknownHostException() { }
        public UnknownHostException(string message) : base(message) { }
    }

    /// <summary>An IP address, with the host name it was looked up by (or found by reverse lookup).</summary>
    public class InetAddress
    {
        private string hostName;
        private readonly IPAddress address;

        internal InetAddress(string hostName, IPAddress address)
        {
            this.hostName = hostName;
            this.address = address.IsIPv4MappedToIPv6 ? address.MapToIPv4() : address;
        }

        internal IPAddress ip { get { return address; } }

        /// <summary>A literal address is parsed; a name is resolved, IPv4 first. null or "" is the loopback.</summary>
        public static InetAddress getByName(string host)
        {
            if (string.IsNullOrEmpty(host)) return new InetAddress("localhost", IPAddress.Loopback);
            string literal = host.StartsWith("[") && host.EndsWith("]") ? host.Substring(1, host.Length - 2) : host;
            IPAddress parsed;
            if (IPAddress.TryParse(literal, out parsed)) return new InetAddress(null, parsed);
            IPAddress[] found;
            try
            {
                found = Dns.GetHostAddresses(host);
            }
            catch (Exception e) when (e is System.Net.Sockets.SocketException || e is ArgumentException)
            {
                throw new UnknownHostException(host);
            }
            if (found.Length == 0) throw new UnknownHostException(host);
            foreach (IPAddress a in found)
                if (a.AddressFamily == AddressFamily.InterNetwork) return new InetAddress(host, a);
            return new InetAddress(host, found[0]);
        }

        /// <summary>
        /// For IPv6 Java prints all eight groups uncompressed (0:0:0:0:0:0:0:1), while
        /// IPAddress.ToString in this stub compresses zero runs (::1).
        /// </summary>
        public string getHostAddress() { return address.ToString(); }

        /// <summary>The name given, else a reverse lookup (the address text if that fails).</summary>
        public string getHostName()
        {
            if (hostName == null)
            {
                try { hostName = Dns.GetHostEntry(address).HostName; }
                catch (System.Net.Sockets.SocketException) { hostName = address.ToString(); }
            }
            return hostName;
        }

        public override string ToString() { return (hostName ?? "") + "/" + getHostAddress(); }
        public override bool Equals(object o) { return o is InetAddress other && other.address.Equals(address); }
        public override int GetHashCode() { return address.GetHashCode(); }
    }

    /// <summary>A TCP client socket. The parameterless constructor leaves it unconnected (for subclasses).</summary>
    public class Socket
    {
        private System.Net.Sockets.Socket sock;
        private InetAddress remote;
        private int port;
        private InetAddress local;
        private int localPort = -1;
        private int timeout;
        private volatile bool closed;
        private java.io.InputStream input;
        private java.io.OutputStream output;

        public Socket() { }

        public Socket(string host, int port) : this(InetAddress.getByName(host), port, null, 0, false) { }
        public Socket(InetAddress address, int port) : this(address, port, null, 0, false) { }
        public Socket(string host, int port, InetAddress localAddr, int localPort)
            : this(InetAddress.getByName(host), port, localAddr, localPort, true) { }
        public Socket(InetAddress address, int port, InetAddress localAddr, int localPort)
            : this(address, port, localAddr, localPort, true) { }

        /// <summary>
        /// With stream false, Java's deprecated constructors (this one and the next) create a
        /// datagram socket; this stub throws IOException from checkStream instead, before any
        /// socket is made.
        /// </summary>
        [Obsolete("Use DatagramSocket for UDP.")]
        public Socket(string host, int port, bool stream) : this(checkStream(stream) ? InetAddress.getByName(host) : null, port, null, 0, false) { }

        [Obsolete("Use DatagramSocket for UDP.")]
        public Socket(InetAddress address, int port, bool stream) : this(checkStream(stream) ? address : null, port, null, 0, false) { }

        private static bool checkStream(bool stream)
        {
            if (!stream) throw new java.io.IOException("datagram sockets not supported");
            return true;
        }

        private Socket(InetAddress address, int port, InetAddress localAddr, int localPort, bool bind)
        {
            if (address == null) throw new ArgumentNullException(nameof(address));
            var s = new System.Net.Sockets.Socket(address.ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if (bind)
                {
                    IPAddress any = address.ip.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any;
                    s.Bind(new IPEndPoint(localAddr != null ? localAddr.ip : any, localPort));
                }
                s.Connect(new IPEndPoint(address.ip, port));
            }
            catch (System.Net.Sockets.SocketException e)
            {
                s.Dispose();
                // Java reports a refused connection as ConnectException, an unusable local address
                // as BindException and an unreachable host as NoRouteToHostException, all
                // subclasses of SocketException; this stub throws a plain SocketException carrying
                // the CLR message for every bind or connect failure.
                throw new SocketException(e.Message);
            }
            sock = s;
            remote = address;
            this.port = port;
            var endPoint = (IPEndPoint)s.LocalEndPoint;
            local = new InetAddress(null, endPoint.Address);
            this.localPort = endPoint.Port;
        }

        /// <summary>The connected socket, or SocketException when closed or never connected.</summary>
        private System.Net.Sockets.Socket open()
        {
            if (closed) throw new SocketException("Socket is closed");
            if (sock == null) throw new SocketException("Socket is not connected");
            return sock;
        }

        /// <summary>Any failure of the CLR socket as the Java exception.</summary>
        private java.io.IOException failure(Exception e)
        {
            if (closed || e is ObjectDisposedException) return new SocketException("Socket closed");
            var se = e as System.Net.Sockets.SocketException;
            if (se != null && se.SocketErrorCode == SocketError.TimedOut) return new SocketTimeoutException("Read timed out");
            return new SocketException(e.Message);
        }

        public virtual InetAddress getInetAddress() { return remote; }
        public virtual InetAddress getLocalAddress() { return local ?? new InetAddress("0.0.0.0", IPAddress.Any); }
        public virtual int getPort() { return port; }
        public virtual int getLocalPort() { return localPort; }

        public virtual java.io.InputStream getInputStream()
        {
            lock (this) { open(); return input ?? (input = new SocketInputStream(this)); }
        }

        public virtual java.io.OutputStream getOutputStream()
        {
            lock (this) { open(); return output ?? (output = new SocketOutputStream(this)); }
        }

        public virtual void setTcpNoDelay(bool on)
        {
            try { open().NoDelay = on; } catch (Exception e) when (!(e is java.io.IOException)) { throw failure(e); }
        }

        public virtual bool getTcpNoDelay()
        {
            try { return open().NoDelay; } catch (Exception e) when (!(e is java.io.IOException)) { throw failure(e); }
        }

        /// <summary>Linger on close for linger seconds when on (capped at 65535).</summary>
        public virtual void setSoLinger(bool on, int linger)
        {
            if (on && linger < 0) throw new ArgumentOutOfRangeException(nameof(linger));
            try { open().LingerState = new LingerOption(on, on ? Math.Min(linger, 65535) : 0); }
            catch (Exception e) when (!(e is java.io.IOException)) { throw failure(e); }
        }

        /// <summary>The linger time in seconds, or -1 when off.</summary>
        public virtual int getSoLinger()
        {
            try
            {
                LingerOption l = open().LingerState;
                return l.Enabled ? l.LingerTime : -1;
            }
            catch (Exception e) when (!(e is java.io.IOException)) { throw failure(e); }
        }

        /// <summary>Read timeout in milliseconds; 0 waits forever.</summary>
        public virtual void setSoTimeout(int timeout)
        {
            if (timeout < 0) throw new ArgumentOutOfRangeException(nameof(timeout));
            open();
            this.timeout = timeout;
        }

        public virtual int getSoTimeout() { open(); return timeout; }

        public virtual void close()
        {
            lock (this)
            {
                if (closed) return;
                closed = true;
                sock?.Dispose();
            }
        }

        public override string ToString()
        {
            if (sock == null) return "Socket[unconnected]";
            return "Socket[addr=" + remote + ",port=" + port + ",localport=" + localPort + "]";
        }

        public new virtual object MemberwiseClone() { return base.MemberwiseClone(); }

        internal int receive(sbyte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new ArgumentOutOfRangeException(nameof(len));
            System.Net.Sockets.Socket s = open();
            if (len == 0) return 0;
            try
            {
                int wait = timeout;
                if (wait > 0)
                {
                    // Poll takes microseconds: wait in slices that fit an int.
                    bool ready = false;
                    while (!ready && wait > 0)
                    {
                        int slice = Math.Min(wait, 1000000);
                        ready = s.Poll(slice * 1000, SelectMode.SelectRead);
                        wait -= slice;
                    }
                    if (!ready) throw new SocketTimeoutException("Read timed out");
                }
                int n = s.Receive(SByteArrays.AsBytes(b, off, len));
                return n == 0 ? -1 : n;
            }
            catch (Exception e) when (!(e is java.io.IOException)) { throw failure(e); }
        }

        internal int availableBytes()
        {
            try { return open().Available; } catch (Exception e) when (!(e is java.io.IOException)) { throw failure(e); }
        }

        internal void send(sbyte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new ArgumentOutOfRangeException(nameof(len));
            System.Net.Sockets.Socket s = open();
            try
            {
                while (len > 0)
                {
                    int n = s.Send(SByteArrays.AsBytes(b, off, len));
                    off += n;
                    len -= n;
                }
            }
            catch (Exception e) when (!(e is java.io.IOException)) { throw failure(e); }
        }

        private sealed class SocketInputStream : java.io.InputStream
        {
            private readonly Socket socket;
            internal SocketInputStream(Socket socket) { this.socket = socket; }

            public override int read()
            {
                sbyte[] one = new sbyte[1];
                return socket.receive(one, 0, 1) == -1 ? -1 : one[0] & 0xff;
            }

            public override int read(sbyte[] b, int off, int len) { return socket.receive(b, off, len); }
            public override int available() { return socket.availableBytes(); }
            public override void close() { socket.close(); }
        }

        private sealed class SocketOutputStream : java.io.OutputStream
        {
            private readonly Socket socket;
            internal SocketOutputStream(Socket socket) { this.socket = socket; }

            public override void write(int b) { socket.send(new sbyte[] { (sbyte)b }, 0, 1); }
            public override void write(sbyte[] b, int off, int len) { socket.send(b, off, len); }
            public override void close() { socket.close(); }
        }
    }
}
