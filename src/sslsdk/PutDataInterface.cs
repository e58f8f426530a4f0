/*
 * A sink that accepts a block of bytes and returns an int count.
 */
using com.ms.vjsharp.cor;

namespace com.obrotro.sdk.security.sslsdk
{
	[JavaInterface]
	public interface PutDataInterface
	{
		int putData(sbyte[] data);
	}
}
