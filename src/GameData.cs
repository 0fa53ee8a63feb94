/*
 * Keeps a single shared GameData and fills in this game's settings before the GameBaseData setup
 * runs. getInstance creates the instance on its first call and returns that same object
 * afterwards. InitAry sets the leaderboard count, the index-aligned high-score lists, the package
 * and leaderboard ids, the orientation, platform and save mode, the design sizes for screen
 * adaptation, and the resource paths. It then calls base.InitAry last. InitGameData only forwards
 * to the base. Both methods are declared with new, so they hide the base versions: a call through
 * a GameBaseData reference runs the base method instead of these.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;

public class GameData : GameBaseData
{  
	/// <summary>
	/// The shared instance, null until the first getInstance call.
	/// </summary>
	private static GameData single;
	public GameData ()
	{
	}

    /// <summary>
    /// Static switch; when true, InitAry sets NetAvailable to NetBlock.
    /// </summary>
    public static bool IsDebug = false;
    public static GameData getInstance()
	{
		if( single == null )
		{
			single = new GameData();
		}
		return single;
	}
	
	public new void InitAry()
	{

        if (IsDebug)
        {
        }
       
        if (IsDebug)
        {
            NetAvailable = NetAvailableCode.NetBlock;
		}
        LeaderNum = 1;
        HighscoreType = new ArrayList();
        // LeaderNum is 1 at this point, so this branch runs. Both scoreMode_Index and
        // levelMode_Index become 0, and HighscoreType holds the single entry 0. With 2, the level
        // mode would be index 0 and the score mode index 1.
        if (LeaderNum == 1 || LeaderNum == 0)
        {
            scoreMode_Index = 0;
            HighscoreType.Add(levelMode_Index = 0);
        }
        else if (LeaderNum == 2)
        {
            HighscoreType.Add(levelMode_Index = 0);
            HighscoreType.Add(scoreMode_Index = 1);
        }
        HIGHSCORE = new ArrayList();
        SubmitHighScore = new ArrayList();
        CanSubmitToServer = new ArrayList();

        // Even a count of 0 gets one slot, so the three lists are never empty. With LeaderNum 1,
        // each list gets one entry: HIGHSCORE [0], SubmitHighScore [0], CanSubmitToServer [false].
        if (LeaderNum == 0)
        {
            HIGHSCORE.Add(0);
            SubmitHighScore.Add(0); CanSubmitToServer.Add(false);
        }
        else
        {
            for (int i = 0; i < LeaderNum; i++)
            {
                HIGHSCORE.Add(0);
                SubmitHighScore.Add(0); CanSubmitToServer.Add(false);
            }
        }

        leaderboardID = new ArrayList();
        leaderboardID.Add("com.ZenveRel.BubbleBuster.leader");
        UmengId = string.Empty;
        packId = "com.ZenveRel.BubbleBuster";
        ScreenMode = Constant.PORTRAIR;
        GameConfig.Platform = Constant.ANDROID;
        GameConfig.SaveServiceType = Constant.SAVE_HIGHMODE;

        ScreenAlign = Constant.SCREENALIGNLEFT;

        // ScreenMode was set to portrait above, so the else branch runs. It gives maxRatio =
        // 480/720 ≈ 0.667 and MainAdShowRatio = 480/800 = 0.6. Both branches divide the short side
        // by the long side.
        if (ScreenMode == Constant.LANDSCAPE)
        {
            ScreenAdaptation.min_width = 640f;
            ScreenAdaptation.min_height = 480f;
            ScreenAdaptation.min_main_ad_width = 800f;
            ScreenAdaptation.min_main_ad_height = 480f;
            ScreenAdaptation.maxRatio = ScreenAdaptation.min_height / ScreenAdaptation.min_width;
            ScreenAdaptation.MainAdShowRatio = ScreenAdaptation.min_main_ad_height / ScreenAdaptation.min_main_ad_width;
        }
        else
        {
            ScreenAdaptation.min_width = 480f;
            ScreenAdaptation.min_height = 720f;
            ScreenAdaptation.min_main_ad_width = 480f;
            ScreenAdaptation.min_main_ad_height = 800f;
            ScreenAdaptation.maxRatio = ScreenAdaptation.min_width / ScreenAdaptation.min_height;
            ScreenAdaptation.MainAdShowRatio = ScreenAdaptation.min_main_ad_width / ScreenAdaptation.min_main_ad_height;
        }

        needloadWeb_Config = false;
		 LeaderBoardType = "google";
        ServerHost = "http://gameserver.example/";
	  
        ConfigFilePath = "GameConfig/BasketballToss/";
        ImagesFilePath = "GameConfig/BasketballToss/";
        config_json_name = "levels.txt";
        appId = 57;//ad management

        // Runs last, so the base setup sees every value assigned above.
        base.InitAry();
	}
	
	 
	public new void InitGameData()
	{
		

		base.InitGameData();
	}
}
