/// <summary>
/// Fixed values that the settings in GameConfig and GameBaseData are compared with.
/// </summary>
public class Constant
{
	// GameConfig.Platform: 0 web, 1 Android, 2 iPhone.
	public const int ANDROID = 1;
	public const int IPHONE = 2;
	// GameBaseData.ScreenMode: landscape 0, portrait 1.
	public const int LANDSCAPE = 0;
	public const int PORTRAIR = 1;
	// GameBaseData.ScreenAlign: left 0, centre 1, right 2.
	public const int SCREENALIGNLEFT = 0;
	// GameConfig.SaveServiceType: the high score alone (1), or the stars and scores of every level.
	public const int SAVE_HIGHMODE = 1;
	/// <summary>The sign-in period, in the hours that publicMethods.GetTimes counts.</summary>
	public const int DayTimes = 24;
	/// <summary>Hint slots, and the parts a saved hint string must have more of to be read back.</summary>
	public const int cmaxHint = 5;
	public const int cmaxLevel = 4;
}

/// <summary>
/// Values of GameBaseData.NetAvailable.
/// </summary>
public class NetAvailableCode
{
	public const int NetBlock = 1;
}
