/*
 * Static configuration and session state shared across the game: screen indices, platform and save
 * mode, gem counts, sound clip numbers, and board layout and timing values. Other classes read and
 * write these fields directly; GameBaseData, for example, sets GEMNUM, GEMCHANGE and SIGNINGEMNUM.
 */
using System.Collections;

public class GameConfig
{	
	public static int 		MENU_INDEX = 1;
	public static int 		LEVEL_INDEX = 2;
	public static int 		MAIN_INDEX = 3;
	public static int 		HIGH_INDEX = 4;
	public static int 		LOCK_INDEX = 5;
	public static int 		HELP_INDEX = 6;
	
	
	/// <summary>
	/// Decides which interface cast GameBaseData uses for each platform call.
	/// </summary>
	public static int 		Platform = Constant.ANDROID;//0==web,1==android,2==iphone
	/// <summary>
	/// SAVE_HIGHMODE makes getHighScore and SaveDataToServer use the stored high score instead of
	/// per-level sums.
	/// </summary>
	public static int 		SaveServiceType = Constant.SAVE_HIGHMODE;
	
	public static int 		GEMNUM;
	public static int 		ButtonClip = 1;
	public static int 		BeginClip = 12;
	public static int 		CompletedClip = 13;
	public static int 		FishDropClip = 14;
	public static int 		GameOverClip = 15;
	public static int 		GoldClip = 16;
	public static int 		LevelClear = 17;
	public static int 		SpopClip = 18;
	public static int 		WrongClip = 19;
	
	/// <summary>
	/// Raised through GameBaseData.SaveGemNum and reset when data is sent to the server.
	/// </summary>
	public static bool 		GEMCHANGE;
	public static int 		SIGNINGEMNUM=2;
	public static int 		earnGems = 5;
	public static bool 		openEarn;
	public static bool 		canEarn;
	public static float 	opentime;
	public static string 	LocalConfig = string.Empty;
	
	//======================================
	public static int 		NOOFWANDS = 5;
	
	public static float 	map_x = 7;
	public static float 	map_y = 138;
	
	public static float 	BLOCK_WIDTH = 36;
	public static float 	BLOCK_HEIGHT = 36;
	public static int 		BLOCK_NUM = 3;
	public static int 		DIMENSION_X = 13;
	public static int 		DIMENSION_Y = 16;
	
	
	public static int 		BLOCK_DESTROYTIME = 200;
	public static int 		BLOCK_DROPACCELERATION = 1000;
	
	
	public static int 		SCORE_CLEAR = 1000;

	public static int 		BLOCK_MOVECOLUMNACCELERATION = 500;
	
	public static ArrayList levelList;
	
/// <summary>
/// Replaces levelList with a new empty list on each call; GameBaseData.InitAry calls it.
/// </summary>
public static void init() {
	levelList = new ArrayList();
}

	public GameConfig ()
	{
	}
	
}
