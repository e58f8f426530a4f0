/*
 * A Socket that also reports its SOCKS5 destination host and port.
 */
using System;
using com.ms.vjsharp.cor;

namespace com.obrotro.sdk.security.socks
{
	[JavaInterfaces("1;com/obrotro/sdk/security/Socket;")]
	[JavaInterface]
	public interface Socks5Socket : Socket
	{
		System.String getDestinationHost();
		int getDestinationPort();
	}
}
