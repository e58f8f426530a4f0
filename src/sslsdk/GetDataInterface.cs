/*
 * A source that hands out at most maxData bytes per call.
 */
using com.ms.vjsharp.cor;

namespace com.obrotro.sdk.security.sslsdk
{
	[JavaInterface]
	public interface GetDataInterface
	{
		sbyte[] getData(int maxData);
	}
}
