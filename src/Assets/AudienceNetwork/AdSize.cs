namespace AudienceNetwork
{
	//-------------------------------------------------------------------------
	/// @brief Enumerates the available banner ad sizes.
	public enum AdSize : int
	{
		/// <summary>
		/// Values are 0, 1, 2 in declaration order; reordering changes each name's int value.
		/// </summary>
		BANNER_HEIGHT_50 = 0,  // Specifies a banner ad size of height 50 points.
		BANNER_HEIGHT_90,      // Specifies a banner ad size of height 90 points.  
		RECTANGLE_HEIGHT_250,  // Specifies a rectangle ad size of height 250 points.
	};
}
