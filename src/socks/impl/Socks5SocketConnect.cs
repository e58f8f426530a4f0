using System;
namespace com.obrotro.sdk.security.socks.impl
{
	public partial class Socks5Socket
	{
		/// <summary>
		/// SOCKS5 CONNECT for the stored destination: version 5, command 1, reserved 0, address
		/// type 3 (the host name, preceded by its length), the port in network order. Flushed
		/// before reading the reply.
		/// </summary>
		private void sendConnectRequest()
		{
			byte[] name = System.Text.Encoding.UTF8.GetBytes(destinationHost);
			sbyte[] body = new sbyte[7 + name.Length];

			body[0] = 0x05;
			body[1] = 0x01;
			body[2] = 0x00;
			body[3] = 0x03;
			body[4] = (sbyte) name.Length;
			for (int i = 0; i < name.Length; i++)
			{
				body[5 + i] = (sbyte) name[i];
			}
			body[5 + name.Length] = (sbyte) (destinationPort >> 8);
			body[6 + name.Length] = (sbyte) destinationPort;
			impl.getOutputStream().write(body);
			impl.getOutputStream().flush();
			receiveConnectReply();
		}

		/// <summary>
		/// The reply: version 5, the reply code (0 granted, else the failure that
		/// Socks5Exception's codes 1 to 8 name), reserved, the address type, the bound address
		/// by its type and the bound port.
		/// </summary>
		private void receiveConnectReply()
		{
			sbyte[] reply = readFully(4);

			if (reply[0] != 0x05)
			{
				throw new com.obrotro.sdk.security.exceptions.Socks5Exception(com.obrotro.sdk.security.exceptions.Socks5Exception.PROXY_UNABLE_TO_COMPLY);
			}

			if (reply[1] != 0x00)
			{
				throw new com.obrotro.sdk.security.exceptions.Socks5Exception(reply[1] & 0xff);
			}

			switch (reply[3])
			{
				case 0x01:
					boundHostName = new System.Net.IPAddress((byte[]) (object) readFully(4)).ToString();
					break;
				case 0x03:
					boundHostName = System.Text.Encoding.UTF8.GetString((byte[]) (object) readFully(readFully(1)[0] & 0xff));
					break;
				case 0x04:
					boundHostName = new System.Net.IPAddress((byte[]) (object) readFully(16)).ToString();
					break;
				default:
					throw new com.obrotro.sdk.security.exceptions.Socks5Exception(com.obrotro.sdk.security.exceptions.Socks5Exception.UNSUPPORTED_ADDRESS_TYPE);
			}

			sbyte[] port = readFully(2);
			boundPort = ((port[0] & 0xff) << 8) | (port[1] & 0xff);
		}

		/// <summary>
		/// Reads exactly length bytes. The proxy closing first raises PREMATURE_EOF.
		/// </summary>
		private sbyte[] readFully(int length)
		{
			sbyte[] buf = new sbyte[length];

			for (int done = 0; done < length; )
			{
				int count = impl.getInputStream().read(buf, done, length - done);
				if (count < 0)
				{
					throw new com.obrotro.sdk.security.exceptions.Socks5Exception(com.obrotro.sdk.security.exceptions.Socks5Exception.PREMATURE_EOF);
				}
				done += count;
			}

			return buf;
		}
	}
}
