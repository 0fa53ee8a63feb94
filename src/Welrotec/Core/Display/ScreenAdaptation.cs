using UnityEngine;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// The sizes that GameData sets for fitting the design to the real screen.
	/// </summary>
	public class ScreenAdaptation
	{
		public static float width;
		public static float height;
		public static float min_width;
		public static float min_height;
		public static float min_main_ad_width;
		public static float min_main_ad_height;
		public static float maxRatio;
		public static float MainAdShowRatio;

		/// <summary>
		/// Design pixels that a screen shorter than the design cuts off when the width fills it; 0 at
		/// the design's own ratio or a taller screen.
		/// </summary>
		public static float clip_flash_height
		{
			get { return Mathf.Max(0, height - width * Screen.height / Screen.width); }
		}
	}
}
