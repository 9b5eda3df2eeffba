/*
 * Declares the callback delegates for native ad events; the non-public ones also carry an integer
 * id.
 */
namespace AudienceNetwork
{
	public delegate void FBNativeAdBridgeCallback();
	public delegate void FBNativeAdBridgeErrorCallback(string error);
	delegate void FBNativeAdBridgeExternalCallback( int uniqueId );
	delegate void FBNativeAdBridgeErrorExternalCallback( int uniqueId, string error );
}
