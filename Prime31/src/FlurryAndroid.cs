/*
 * Declares two value-only enums in the Prime31 namespace, with no logic.
 */
using UnityEngine;


namespace Prime31
{
	public enum FlurryGender
	{
		/// <summary>
		/// Implicit values: Male 0, Female 1, Unknown 2.
		/// </summary>
		Male,
		Female,
		Unknown
	}


	public enum FlurryAdPlacement
	{
		BannerBottom,
		BannerTop,
		FullScreen
	}
}
