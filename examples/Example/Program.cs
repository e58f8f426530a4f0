using System;
using com.obrotro.sdk.security;
using com.obrotro.sdk.security.ssl;

namespace com.obrotro.sdk.security.examples
{
	/// <summary>
	/// Opens the socket its arguments name, writes a line, prints the reply and closes it:
	///   plain HOST PORT | socks5 PROXYHOST PROXYPORT HOST PORT | ssl HOST PORT MODEL |
	///   mux RELAYHOST RELAYPORT HOST PORT MODEL, where MODEL is all, com or gov.
	/// </summary>
	public class Example
	{
		public static int Main(System.String[] args)
		{
			Console.WriteLine(SocketFactory.getSdkVersionString());
			try
			{
				java.net.Socket socket = open(args);
				sbyte[] line = (sbyte[]) (object) System.Text.Encoding.ASCII.GetBytes("hello from the " + args[0] + " socket\n");
				socket.getOutputStream().write(line);
				socket.getOutputStream().flush();
				sbyte[] reply = new sbyte[line.Length];
				int done = 0, n;
				while (done < reply.Length && (n = socket.getInputStream().read(reply, done, reply.Length - done)) > 0)
				{
					done += n;
				}
				Console.Write("reply: " + System.Text.Encoding.ASCII.GetString((byte[]) (object) reply, 0, done));
				SocketFactory.destroySocket(socket);
				return 0;
			}
			catch (java.io.IOException e)
			{
				Console.WriteLine(e.getMessage());
				return 1;
			}
		}

		private static java.net.Socket open(System.String[] a)
		{
			switch (a[0])
			{
				case "plain":
					return SocketFactory.createSocket(a[1], int.Parse(a[2]));
				case "socks5":
					return SocketFactory.createSocks5Socket(a[1], int.Parse(a[2]), a[3], int.Parse(a[4]));
				case "ssl":
					return SocketFactory.createSslSocket(a[1], int.Parse(a[2]), model(a[3]));
				case "mux":
					return SocketFactory.createMultiplexedSslSocket(a[1], int.Parse(a[2]), a[3], int.Parse(a[4]), model(a[5]));
			}
			throw new ArgumentException("unknown mode " + a[0]);
		}

		private static ConnectionModel model(System.String name)
		{
			switch (name)
			{
				case "com":
					return new COMConnectionModel();
				case "gov":
					return new GOVConnectionModel();
			}
			return new ALLConnectionModel();
		}
	}
}
