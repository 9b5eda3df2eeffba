/*
 * Declares the callback delegates for interstitial ad events; the non-public ones also carry an
 * integer id.
 */
namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeCallback();
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);
	delegate void FBInterstitialAdBridgeExternalCallback( int uniqueId );
	delegate void FBInterstitialAdBridgeErrorExternalCallback( int uniqueId, string error );
}
