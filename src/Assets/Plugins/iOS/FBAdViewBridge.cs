/*
 * Declares the callback delegates for banner ad view events; the non-public ones also carry an
 * integer id.
 */
namespace AudienceNetwork
{
	public delegate void FBAdViewBridgeCallback();
	public delegate void FBAdViewBridgeErrorCallback(string error);
	delegate void FBAdViewBridgeExternalCallback( int uniqueId );
	delegate void FBAdViewBridgeErrorExternalCallback( int uniqueId, string error );
}
