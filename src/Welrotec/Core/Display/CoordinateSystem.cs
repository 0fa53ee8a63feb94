using UnityEngine;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// The design size in the game's pixels (Flash_) and in engine units (Unity_), as GameBaseData
	/// sets them, and the conversions between them. Pixel 0,0 is the top left of the stage, at the
	/// engine's origin; pixels grow downward, units upward.
	/// </summary>
	public class CoordinateSystem
	{
		public static float Unity_DesignWidth = 4.8f;
		public static float Unity_DesignHeight = 8;
		public static float Unity_Clip_Width = 4.8f;
		public static float Unity_Clip_Height = 8;
		public static float Flash_DesignWidth = 480;
		public static float Flash_DesignHeight = 800;
		public static float Flash_Clip_width = 480;
		public static float Flash_Clip_height = 800;

		public static float FlashToUnity(float pixels)
		{
			return pixels * Unity_DesignWidth / Flash_DesignWidth;
		}

		public static float UnityToFlash(float units)
		{
			return units * Flash_DesignWidth / Unity_DesignWidth;
		}

		/// <summary>A screen point (pixels, y up from the bottom) in engine units.</summary>
		public static Vector3 ScreenToUnity(Vector3 screen)
		{
			return new Vector3(screen.x / Screen.width * Unity_DesignWidth, (screen.y / Screen.height - 1) * Unity_DesignHeight, 0);
		}

		/// <summary>A point in engine units on the screen (pixels, y up from the bottom).</summary>
		public static Vector3 UnityToScreen(Vector3 units)
		{
			return new Vector3(units.x / Unity_DesignWidth * Screen.width, (units.y / Unity_DesignHeight + 1) * Screen.height, 0);
		}
	}
}
