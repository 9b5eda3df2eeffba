/// <summary>
/// Enumerates the video zone types.
/// </summary>
public enum ADCVideoZoneType
{
	/// <summary>
	/// Specifies no video zone type.
	/// </summary>
	None,
	/// <summary>
	/// Specifies an interstitial video zone type that notifies server
	/// when a video completes.
	/// </summary>
	Interstitial,
	/// <summary>
	/// Specifies a video zone type that rewards users for watching
	/// advertisements.
	/// </summary>
	V4VC
};
