/*
 * Keeps the game's saved settings and progress, and passes platform requests on to a phone
 * interface. InitAry records the screen size and sets the landscape or portrait design
 * coordinates. InitGameData then loads counters, strings and per-level star and score lists from
 * PlayerPrefs and settles which level is unlocked. Scores go from SaveLeveStarAndScore into
 * pipe-joined PlayerPrefs strings, through getHighScore into HIGHSCORE, and then to GameInterface
 * for submission. Most platform methods cast GameInterface to AndroidInterface or IphoneInterface
 * according to GameConfig.Platform, and static GameConfig and LevelConfig fields are shared state
 * read and written throughout.
 */
using System;
using System.Security.Cryptography;

using System.Collections;
using UnityEngine;
using Welrotec;
using Welrotec.Core;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;



using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using LitJson;
using Welrotec.Core.Events;
using Welrotec.Core.Net;

// Visitors ~ to store some generic data for the game
public class GameBaseData
{
	public bool				music = true;
	public bool				sound = true;
	/// <summary>
	/// Cleared by RequestUnityData whenever activate_bool is 0.
	/// </summary>
	public bool 			needUpdateOnline = true;
	// Interfaces for calling specific platform methods
	public PhoneInterface		GameInterface;
	// verify whether is a piracy edition
	public bool 			VerifyGame;
	public bool				Init;
	/// <summary>
	/// Starts true; CheckSignIn sets it false once at least Constant.DayTimes have passed since the
	/// time stored under "LastTimes".
	/// </summary>
	public bool 			LogSign=true;
	public bool 			check_sign = true;
	/// <summary>
	/// Launch counter read from the "logTime" pref and raised by one in each InitGameData;
	/// CheckAndroidPackId treats a value under 2 as verified.
	/// </summary>
	public int				logTime = 0;
	/// <summary>
	/// Read from the "activate" pref; a value of 0 makes RequestUnityData ask the platform for game
	/// data.
	/// </summary>
	public int				activate_bool;
	// adjust if needed to save to server on end of session (after SaveTims number of games play alltogether, regardless of game mode)
	public int				SaveTims = 0;
	// adjust accordingly: Normal = 0 / Timed = 1 / Endless = 2
	public int				levelMode_Index = 0;
	// adjust if doing arcade-style game (Normal = 1 / Timed = 2 / Endless = 3)
	public int				scoreMode_Index = 1;
	// No. of Leader Boards:
	public int 				LeaderNum = 1;
	public int				appId=0;
	// Leader Board type - takes effect only if using MULTI-BOARD system:
	public string			LeaderBoardType = "Fish";
	
	
	/// <summary>
	/// One best score per mode index; getHighScore only raises an entry and casts it to int, so
	/// each index used must already hold an int.
	/// </summary>
	public ArrayList		HIGHSCORE;//normal,timed,endless
	public ArrayList		SubmitHighScore;//normal,timed,endless
	/// <summary>
	/// Set true in SaveLeveStarAndScore when level data improves, and set false for the mode being
	/// sent by SaveDataToServer or SaveScoreModeDataToServer.
	/// </summary>
	public ArrayList		CanSubmitToServer;
	// corresponding to HIGHSCORE (and to mode's enumeration):
	public ArrayList		leaderboardID;
	// ids created on iTunes(iPhone) / Google Plus(Android) - to add highscores to specific Leader Boards:
	public ArrayList		HighscoreType;
	// corresponding to leaderboardID, 1 = HIGHSCORE, 2 = GemStoreValue, own Highscore can be more than 1 depending on game, adjust accordingly:
	public ArrayList		levelStarAry;
	
	/// <summary>
	/// Best score per level at index level minus 1, joined with '|' into the "levelScoreString"
	/// pref.
	/// </summary>
	public ArrayList		levelScoreAry;
	
	
	 
	/// <summary>
	/// Default value only; InitGameData replaces it with the "ServerHost" pref when one is stored.
	/// </summary>
	public string			ServerHost = "http://game-server.example/";
	public string			TxtServiceHost= "http://image-service.example/";
	public string			ImageServiceHost= "http://image-service.example/";
	public string			ConfigFilePath = "GameConfig/BasketballToss/";
	public string			ImagesFilePath = "GameImages/BasketballToss/";
	public string			UmengId = string.Empty;
	public string 			RateAppId = string.Empty;
	public string			packId = string.Empty;
	
	public string			flowtujian_icon = string.Empty;
	public string			flowtui_appleId = string.Empty;
	public string			flowAppInfo = string.Empty;
	public string 			config_json_name = string.Empty;
	
	public string			IAd_Unit = string.Empty;
	public string 			IAd_InterId = string.Empty;
	public string 			Phone_Name = string.Empty;
	public string 			UserEmails = string.Empty;
	public string			Phone_UUID = string.Empty;
	public string 			PhoneRatio = string.Empty;
	
	public string 			tujian_icon = string.Empty;
	
	public string 			tujian_appId = string.Empty;
	
	/// <summary>
	/// Built by InitHintAry with Constant.cmaxHint entries, each defaulting to 2.
	/// </summary>
	public ArrayList		HintArr;
	// ScreenMode determines what coordinate system is used in game.
	// Adjust if game layout will be in Landscape(= 0) or Portrait(= 1) (see more in CoordinateSystem.cs)
	public int				ScreenMode = Constant.LANDSCAPE;
	// Game version
	public float			GameVersion = 1.01f;
	// Screen width & height data:
	public int				ScreenWidth;
	/// <summary>
	/// Set from Screen.height in InitAry.
	/// </summary>
	public int				ScreeHeight;
	// check if using ads
	public bool				ShowMainAd;
	public bool				AdaptionMain;
	// Screen placeholder: can define where Screen Center is : (= 0) Left align / (= 1) Center align / (= 2) Right align
	public int				ScreenAlign = 1;
	// check play status
	public int 				NetAvailable;
	/// <summary>
	/// Chance out of 10 that ShowInterstitial shows an ad on iPhone; with 5, Random.Range(0,10)
	/// returns 0 to 9, so values 0 to 4 show it, about half the time.
	/// </summary>
	public int				InterAd_rate=5;
	public int				Rated=0;
	/// <summary>
	/// Both config versions are loaded in InitGameData, with defaults 0 for local and 1 for web.
	/// </summary>
	public int				local_config_version=0;
	public int				web_config_version=1;
	/// <summary>
	/// Loaded from the "earn_gem" pref, but forced to 1 in debug builds.
	/// </summary>
	public int				earn_gem= 0;	//completed task tape
	
	public int				updateVersion=0;
	public bool 			updateData;
	public bool 			needloadWeb_Config;
	
	public int				IAd_Show=1;
	
	
	public int				tuijian_Rate = 0;
	
	public int				InAdShow;
	
	public int				showhelp;
	
	public int 				update_time = 0;
	
	/// <summary>
	/// Loaded from the "updateTimeCha" pref with a default of 1.
	/// </summary>
	public int				update_time_cha = 1;
	
	/// <summary>
	/// Calls GameConfig.init and LevelConfig.init, then records the screen size; a 1280 by 720
	/// screen gives PhoneRatio "1280x720".
	/// </summary>
	public void InitAry()
	{
		GameConfig.init();
		LevelConfig.init();
		ScreenWidth = Screen.width;
		ScreeHeight = Screen.height;
		PhoneRatio=Screen.width+"x"+Screen.height;
		// Setting all the ratios for Flash-to-Unity and Unity-to-Flash calculations:
		
		if(ScreenMode == Constant.LANDSCAPE)
		{
			CoordinateSystem.Unity_Clip_Width = CoordinateSystem.Unity_DesignWidth = 8;
			CoordinateSystem.Unity_Clip_Height = CoordinateSystem.Unity_DesignHeight = 4.80f;
			
			ScreenAdaptation.width = CoordinateSystem.Flash_Clip_width = CoordinateSystem.Flash_DesignWidth = 800;
			
			ScreenAdaptation.height = CoordinateSystem.Flash_Clip_height = CoordinateSystem.Flash_DesignHeight = 480;
		}
		else
		{
			CoordinateSystem.Unity_Clip_Width = CoordinateSystem.Unity_DesignWidth = 4.80f;
			CoordinateSystem.Unity_Clip_Height = CoordinateSystem.Unity_DesignHeight = 8;
			
			ScreenAdaptation.width = CoordinateSystem.Flash_Clip_width = CoordinateSystem.Flash_DesignWidth = 480;
			
			ScreenAdaptation.height = CoordinateSystem.Flash_Clip_height = CoordinateSystem.Flash_DesignHeight = 800;
		}
	}
	
	/// <summary>
	/// Reads each saved value with a default. The level lists are parsed before the unlock check
	/// because parsing can change LevelConfig.unlock_level, and CheckAndroidPackId comes after
	/// logTime is raised because it reads logTime.
	/// </summary>
	public void InitGameData()
	{
		local_config_version=publicMethods.ReadIntPrefs("local_config_version",0);
		web_config_version=publicMethods.ReadIntPrefs("web_config_version",1);
		activate_bool=publicMethods.ReadIntPrefs("activate",0);
		
		// Random.Range(0,10) returns 0 to 9, so SIGNINGEMNUM becomes 2 or 3, each about half the
		// time.
		if(UnityEngine.Random.Range(0,10)<5){GameConfig.SIGNINGEMNUM=2;}else{GameConfig.SIGNINGEMNUM=3;}
		
		earn_gem=publicMethods.ReadIntPrefs("earn_gem",0);
		if(GameData.IsDebug)
		{
			earn_gem=1;
		}
		InterAd_rate=publicMethods.ReadIntPrefs("InterAd_rate",5);
		showhelp = publicMethods.ReadIntPrefs("showhelp",0);
		logTime=publicMethods.ReadIntPrefs("logTime",0);
				
		// The raised count is written back at once, so the first launch stores 1.
		logTime++;
		PlayerPrefs.SetInt("logTime",logTime);
		GameConfig.GEMNUM = publicMethods.ReadIntPrefs("GemNum",0);
		if(GameData.IsDebug)
		{
			GameConfig.GEMNUM=10;
		}
		// These two are read from prefs only while still empty, so values assigned before this
		// call are kept.
		if(Phone_Name == string.Empty)	Phone_Name=publicMethods.ReadStringPrefs("PhoneName",string.Empty);
		if(UserEmails == string.Empty)UserEmails=publicMethods.ReadStringPrefs("UserEmails",string.Empty);
		
		updateVersion=publicMethods.ReadIntPrefs("updateVersion",0);
		
		update_time_cha=publicMethods.ReadIntPrefs("updateTimeCha",1);
		Rated=publicMethods.ReadIntPrefs("Rated",0);
		
		InAdShow=publicMethods.ReadIntPrefs("InAdShow",0);
		
		IAd_Show=publicMethods.ReadIntPrefs("IAdShow",1);
		IAd_Unit=publicMethods.ReadStringPrefs("IAdUnit",string.Empty);
		
		RateAppId=publicMethods.ReadStringPrefs("RateAppId",string.Empty);
		
		tujian_icon = publicMethods.ReadStringPrefs("tujian_icon",string.Empty);
		
		tujian_appId = publicMethods.ReadStringPrefs("tujian_appId",string.Empty);
		
		flowtujian_icon = publicMethods.ReadStringPrefs("flowtujian_icon",string.Empty);
		
		flowtui_appleId = publicMethods.ReadStringPrefs("flowtui_appleId",string.Empty);
		
		flowAppInfo=publicMethods.ReadStringPrefs("flowAppInfo",string.Empty);
		
		tuijian_Rate=publicMethods.ReadIntPrefs("tuijian_Rate",0);
		
		// ServerHost falls back to its literal default, while TxtServiceHost falls back to
		// whatever the field already holds.
		ServerHost=publicMethods.ReadStringPrefs("ServerHost","http://game-server.example/");
		TxtServiceHost=publicMethods.ReadStringPrefs("TxtServiceHost",TxtServiceHost);
		
		InitHintAry(publicMethods.ReadStringPrefs("HintString",string.Empty));
		
		// Both calls can raise LevelConfig.unlock_level; the check below treats -1 as no stored
		// progress.
		InitLevelAry(publicMethods.ReadStringPrefs("levelStarString",string.Empty),"star");
		InitLevelAry(publicMethods.ReadStringPrefs("levelScoreString",string.Empty),"score");
		// With no progress, play starts at level 1 with no previous level; otherwise it resumes at
		// the highest unlocked level.
		if(LevelConfig.unlock_level == -1)
		{
			LevelConfig.unlock_level = 1;
			LevelConfig.current_level = 1;
			LevelConfig.before_level = -1;
		}
		else
		{
			LevelConfig.current_level = LevelConfig.unlock_level;
		}
			
		CheckAndroidPackId();
		
		if(check_sign)
		{
			CheckSignIn();
		}
	}
	
	/// <summary>
	/// Requests game data from the platform only when activate_bool is 0, and clears
	/// needUpdateOnline in that case. The network-state query runs on every call whenever an
	/// Android or iPhone interface is set.
	/// </summary>
	public void RequestUnityData()
	{
		if(activate_bool == 0)
		{
			if(GameConfig.Platform == Constant.ANDROID && GameInterface!=null)
			{
				(GameInterface as AndroidInterface).RequestGameData();
			}
			else if(GameConfig.Platform == Constant.IPHONE && GameInterface!=null)
			{
				(GameInterface as IphoneInterface).RequestGameData();
			}
			needUpdateOnline = false;
		}
		
		if(GameConfig.Platform == Constant.ANDROID && GameInterface!=null)
			{
				(GameInterface as AndroidInterface).GetNetWorkState();
			}
			else if(GameConfig.Platform == Constant.IPHONE && GameInterface!=null)
			{
				(GameInterface as IphoneInterface).GetNetWorkState();
			}
	}
	
	/// <summary>
	/// GEMCHANGE acts as a latch: once it is true, passing false does not clear it, and only the
	/// two server-save methods reset it. The gem count is stored under "GemNum" on every call.
	/// </summary>
	public void SaveGemNum(bool change)
	{
		if(!GameConfig.GEMCHANGE)
		{
			GameConfig.GEMCHANGE = change;
		}
		PlayerPrefs.SetInt("GemNum", GameConfig.GEMNUM);
	}
	
	/// <summary>
	/// Compares publicMethods.GetTimes with the stored "LastTimes". When the gap reaches
	/// Constant.DayTimes, it stores the new time and clears LogSign. On a first run LastTimes is 0,
	/// so any current time of at least DayTimes triggers it.
	/// </summary>
	public void CheckSignIn()
	{
		int SaveLastTimes  = publicMethods.ReadIntPrefs("LastTimes",0);
		int NowTimes = publicMethods.GetTimes();
		if(NowTimes - SaveLastTimes>=Constant.DayTimes)
		{
			PlayerPrefs.SetInt("LastTimes",NowTimes);
			LogSign=false;
		}
	}
	
	/// <summary>
	/// Platforms other than Android are marked verified straight away. On Android, a stored
	/// "VerifyGame" of 1 verifies; otherwise the interface is asked to check the package id, and
	/// launches with logTime under 2 still count as verified. Debug builds are verified on every
	/// platform.
	/// </summary>
	public void CheckAndroidPackId()
	{
		if(GameConfig.Platform == Constant.ANDROID)
		{
			int copy  = publicMethods.ReadIntPrefs("VerifyGame",0);
			if(copy==1)
			{
				VerifyGame=true;
			}
			else
			{
				if(GameInterface!=null)
				{
					(GameInterface as AndroidInterface).VerifyPackageId();
				}
				if(logTime<2)
				{
					VerifyGame = true;
				}
			}
			if(GameData.IsDebug)
			{
				VerifyGame = true;
			}
		}
		else{VerifyGame=true;}
	}
	
	public bool enableLeaderBoard()
	{
		return LeaderNum>0;
	}
	
	//======================SCORE=======================
	public void SaveScoreModeDataToServer()
	{
		CanSubmitToServer[scoreMode_Index] = false;
		GameConfig.GEMCHANGE = false;
		GameInterface.SaveLeveStarAndScore(getHighScore(scoreMode_Index),"1","1");
	}
	
	/// <summary>
	/// lev is 1-based, so level 1 reads index 0.
	/// </summary>
	public int getScoreOflevel(int lev)
	{
		return (int)levelScoreAry[lev-1];
	}
	
	public int getStarOfLevel(int lev)
	{
		return (int)levelStarAry[lev-1];
	}
	
	/// <summary>
	/// getHighScore recomputes the best score and may raise HIGHSCORE; that value is then stored.
	/// Submission happens only when submit is true and an interface is set.
	/// </summary>
	public void saveHighSore (int index, bool submit = true) 
	{
		PlayerPrefs.SetInt ("HIGHSCORES_"+index, getHighScore(index));
		if(submit && GameInterface!=null)
		{
			if(GameConfig.Platform == Constant.ANDROID)
			{
				(GameInterface as AndroidInterface).SubmitScoreAuto(index);
			}
			else if(GameConfig.Platform == Constant.IPHONE)
			{
				(GameInterface as IphoneInterface).SubmitScoreAuto(index);
			}
		}
	}
	
	/// <summary>
	/// Stores tempHigh only when it beats the current best; a best of 120 with a tempHigh of 100
	/// keeps 120. Any platform other than iPhone submits through the Android cast.
	/// </summary>
	public void saveHighSore (int index, int tempHigh,bool submit = true) 
	{
		if(tempHigh>getHighScore(index))
		{
			HIGHSCORE[index] = tempHigh;	
			PlayerPrefs.SetInt ("HIGHSCORES_"+index, tempHigh);
		}
		if(submit && GameInterface!=null)
		{
			if(GameConfig.Platform == Constant.IPHONE)
			{
				(GameInterface as IphoneInterface).SubmitScoreAuto(index);
			}
			else
			{
				(GameInterface as AndroidInterface).SubmitScoreAuto(index);
			}
		}
	}
	
	/// <summary>
	/// The candidate score depends on the board setup. A single board in SAVE_HIGHMODE reads
	/// "HIGHSCORES_index". A single board in other modes, or a multi-board entry whose
	/// HighscoreType equals levelMode_Index, sums the per-level scores. Every other case reads the
	/// pref. HIGHSCORE[index] and the pref are raised when the candidate is higher, and the stored
	/// best is returned.
	/// </summary>
	public int getHighScore(int index) 
	{
		//上传到平台的score
		int tempHighScore = 0;

		if(LeaderNum>0) //多排行榜
		{
			if(LeaderNum==1) //条件1
			{
				if(GameConfig.SaveServiceType==Constant.SAVE_HIGHMODE)
				{
					tempHighScore = PlayerPrefs.GetInt ("HIGHSCORES_"+index);
				}
				else
				{
					// Sums the first total_level entries, so level scores of 100, 0 and 250 give
					// 350; levelScoreAry must hold at least total_level entries, which
					// ReInitLevelScoreAry can pad.
					for(int i=0;i<LevelConfig.total_level;i++)
					{
						tempHighScore+=(int)levelScoreAry[i];
					}
					if(GameData.IsDebug)
					{
						Stage.Trace(LevelConfig.total_level+"========"+tempHighScore);
					}
				}
			}
			else if((int)HighscoreType[index] == levelMode_Index) //条件2
			{
				for(int i=0;i<LevelConfig.total_level;i++)
				{
					tempHighScore+=(int)levelScoreAry[i];
				}
				if(GameData.IsDebug)
				{
					Stage.Trace(LevelConfig.total_level+"========"+tempHighScore);
				}
			}
			else //条件3
			{
				tempHighScore = PlayerPrefs.GetInt ("HIGHSCORES_"+index);
			}
		}
		else//其它
		{
			tempHighScore = PlayerPrefs.GetInt ("HIGHSCORES_"+index);
		}
	
		if(tempHighScore>(int)HIGHSCORE[index])
		{
			HIGHSCORE[index] = tempHighScore;	
			PlayerPrefs.SetInt ("HIGHSCORES_"+index, tempHighScore);
		}
		
		return (int)HIGHSCORE[index];
	}
	
	/// <summary>
	/// Appends one zero per recursive call until Count reaches LevelConfig.total_level; it does
	/// nothing when the list is null or already long enough.
	/// </summary>
	public void ReInitLevelStarAry()
	{
		if(levelStarAry!=null && levelStarAry.Count<LevelConfig.total_level)
		{
			levelStarAry.Add(0);
			ReInitLevelStarAry();
		}
	}
	
	public void ReInitLevelScoreAry()
	{
		if(levelScoreAry!=null && levelScoreAry.Count<LevelConfig.total_level)
		{
			levelScoreAry.Add(0);
			ReInitLevelScoreAry();
		}
	}
	
	/// <summary>
	/// Starts from LevelConfig.min_level zeros and parses the pipe-joined string only when it has
	/// more than 5 fields. Each non-zero entry at index i sets unlock_level to i+2, so the last
	/// non-zero entry decides. "3|2|0|0|0|0" has 6 fields, and index 1 is the last non-zero one,
	/// giving unlock_level 3. An empty string splits into a single field and leaves all zeros.
	/// </summary>
	public void InitLevelAry(string str,string type)
	{
		if(type.Equals("star"))
		{
			levelStarAry = new ArrayList();
			for(int i=0;i<LevelConfig.min_level;i++)
			{
				levelStarAry.Add(0);                                                                                                 
			}
			if(str!=null)
			{
				string[] HaveStarTemp=str.Split('|');
				if(HaveStarTemp.Length>5)
				{
					for(int i=0;i<HaveStarTemp.Length;i++)
					{
						// Entries past min_level are appended one at a time so the assignment
						// below stays in range.
						if(i>=LevelConfig.min_level)
						{
							levelStarAry.Add(0);
						}
						levelStarAry[i]=int.Parse(HaveStarTemp[i]);
						if(int.Parse(HaveStarTemp[i])>0)
						{
							LevelConfig.unlock_level=i+2;
						}
					}
				}
			}
		}
		else if(type.Equals("score"))
		{
			levelScoreAry = new ArrayList();
			for(int i=0;i<LevelConfig.min_level;i++)
			{
				levelScoreAry.Add(0);
			}
			if(str!=null)
			{
				string[] HaveScoreTemp=str.Split('|');
				if(HaveScoreTemp.Length>5)
				{   
					for(int i=0;i<HaveScoreTemp.Length;i++)
					{
						if(i>=LevelConfig.min_level)
						{ 
							levelScoreAry.Add(0);
						}
						levelScoreAry[i]=int.Parse(HaveScoreTemp[i]);
						if(int.Parse(HaveScoreTemp[i])>0)
						{
							LevelConfig.unlock_level=i+2;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Parses the same way as InitLevelAry, but also writes the accepted string back to its pref
	/// and then resolves unlock_level and current_level as InitGameData does.
	/// </summary>
	public void LoadGameData(int index,string Type,string Data)
	{
		if(Type.Equals("star"))
		{
			levelStarAry = new ArrayList();
			for(int i=0;i<LevelConfig.min_level;i++)
			{
				levelStarAry.Add(0);                                                                                                 
			}
			if(Data!=null)
			{
				string[] HaveStarTemp=Data.Split('|');
				
				if(HaveStarTemp.Length>5)
				{
					for(int i=0;i<HaveStarTemp.Length;i++)
					{
						if(i>=LevelConfig.min_level)
						{
							levelStarAry.Add(0);
						}
						levelStarAry[i]=int.Parse(HaveStarTemp[i]);
						if(int.Parse(HaveStarTemp[i])>0)
						{
							LevelConfig.unlock_level=i+2;
						}
					}
					
					PlayerPrefs.SetString("levelStarString",Data);
				}
			}
		}
		else if(Type.Equals("score"))
		{
			levelScoreAry = new ArrayList();
			for(int i=0;i<LevelConfig.min_level;i++)
			{
				levelScoreAry.Add(0);
			}
			if(Data!=null)
			{
				string[] HaveScoreTemp=Data.Split('|');
				if(HaveScoreTemp.Length>5)
				{   
					for(int i=0;i<HaveScoreTemp.Length;i++)
					{
						if(i>=LevelConfig.min_level)
						{ 
							levelScoreAry.Add(0);
						}
						levelScoreAry[i]=int.Parse(HaveScoreTemp[i]);
						if(int.Parse(HaveScoreTemp[i])>0)
						{
							LevelConfig.unlock_level=i+2;
						}
					}
					
					PlayerPrefs.SetString("levelScoreString",Data);
				}
			}
		}
		
		if(LevelConfig.unlock_level == -1)
		{
			LevelConfig.unlock_level = 1;
			LevelConfig.current_level = 1;
			LevelConfig.before_level = -1;
		}
		else
		{
			LevelConfig.current_level = LevelConfig.unlock_level;
		}
	}
	
	/// <summary>
	/// A level's score is replaced when beaten or when the stored value is 0; the score string is
	/// then rebuilt, the high score saved, and SaveTims counted, with a count of 5 or more
	/// triggering SaveDataToServer. Stars follow the same better-or-zero rule and can unlock the
	/// next level.
	/// </summary>
	public void SaveLeveStarAndScore(int lev,int strNum,int sco)
	{
		string star = string.Empty;
		string score = string.Empty;
		if((int)levelScoreAry[lev-1]<sco || (int)levelScoreAry[lev-1]==0)
		{
			levelScoreAry[lev-1]=sco;
			
			// With total_level 3 and scores 100, 0 and 50, the string becomes "100|0|50", with no
			// trailing pipe.
			for(int i=0;i<LevelConfig.total_level;i++)
			{
				if(i==LevelConfig.total_level-1)
				{
					score+=levelScoreAry[i];
				}
				else
				{
					score+=levelScoreAry[i]+"|";
				}
			}
			PlayerPrefs.SetString("levelScoreString",score);
			
			//更新高分
			saveHighSore(levelMode_Index);
			
			CanSubmitToServer[levelMode_Index] = true;
			SaveTims++;
			
			if(SaveTims >= 5)
			{
				SaveDataToServer();
			}
		}
				
		if((int)levelStarAry[lev-1]<strNum || (int)levelStarAry[lev-1]==0)
		{
			CanSubmitToServer[levelMode_Index] = true;
			// Unlocks only when this level is at or past the current unlock point; clearing level
			// 4 with unlock_level 4 gives unlock_level 5, current_level 5 and before_level 4.
			if(lev>=LevelConfig.unlock_level)
			{
				LevelConfig.unlock_level=lev+1;
				LevelConfig.current_level=LevelConfig.unlock_level;
				LevelConfig.before_level=lev;
			}
			levelStarAry[lev-1]=strNum;
			
			for(int i=0;i<LevelConfig.total_level;i++)
			{
				if(i==LevelConfig.total_level-1)
				{
					star+=levelStarAry[i];
				}
				else
				{
					star+=levelStarAry[i]+"|";
				}
			}
			PlayerPrefs.SetString("levelStarString",star);
		}
			
	}		
	
	/// <summary>
	/// SAVE_HIGHMODE sends only the high score, with the literal strings "1" for stars and score.
	/// The level branch sends nothing unless total_level is non-zero and equal to min_level;
	/// otherwise it resets SaveTims and sends both pipe-joined lists with the level-mode high
	/// score.
	/// </summary>
	public void SaveDataToServer()
	{  
		if(GameConfig.SaveServiceType==Constant.SAVE_HIGHMODE)
		{
			CanSubmitToServer[scoreMode_Index] = false;
			GameConfig.GEMCHANGE = false;
			GameInterface.SaveLeveStarAndScore(getHighScore(scoreMode_Index),"1","1");
		}
		else
		{
			if(LevelConfig.total_level==0 || LevelConfig.total_level!=LevelConfig.min_level)return;
			CanSubmitToServer[levelMode_Index] = false;
			SaveTims=0;
			
			string star = string.Empty;
			string score = string.Empty;
			if(star.Equals(string.Empty))
			{
				for(int i=0;i<LevelConfig.total_level;i++)
					{
						if(i==LevelConfig.total_level-1)
						{
							star+=levelStarAry[i];
						}
						else
						{
							star+=levelStarAry[i]+"|";
						}
					}
			}
			if(score.Equals(string.Empty))
			{
				for(int i=0;i<LevelConfig.total_level;i++)
					{
						if(i==LevelConfig.total_level-1)
						{
							score+=levelScoreAry[i];
						}
						else
						{
							score+=levelScoreAry[i]+"|";
						}
					}
			}
			GameInterface.SaveLeveStarAndScore(getHighScore(levelMode_Index),star,score);
		}
	}
	
	/// <summary>
	/// Stored hints replace the defaults only when the string has more fields than
	/// Constant.cmaxLevel; an empty or shorter string keeps all entries at 2.
	/// </summary>
	public void InitHintAry(string HintTmp)
	{
		HintArr = new ArrayList();
		for(int i=0;i<Constant.cmaxHint;i++)
		{
			HintArr.Add(2);
		}
		
		if(HintTmp!=null)
		{
			string[] HintMap=HintTmp.Split('|');
			if(HintMap.Length>Constant.cmaxLevel)
			{
				for(int i=0;i<HintMap.Length;i++)
				{
					HintArr[i]=int.Parse(HintMap[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Stores "VerifyGame" as 1, so later CheckAndroidPackId calls skip the package check.
	/// </summary>
	public void CheckPackageInfo(string package)
	{
		if(package.Equals(packId))
		{
			VerifyGame=true;
			PlayerPrefs.SetInt("VerifyGame",1);
		}
	}
	
	/// <summary>
	/// This method and the platform forwarders below do nothing on platforms other than Android and
	/// iPhone, and on those two they need GameInterface to be set.
	/// </summary>
	public void ShowLeaderBoard()
	{
		if(GameConfig.Platform == Constant.ANDROID)
		{
			(GameInterface as AndroidInterface).ShowLeaderBoard();
		}
		else if(GameConfig.Platform == Constant.IPHONE)
		{
			(GameInterface as IphoneInterface).ShowLeaderBoard();
		}
	}
	
	public void ShowMoreGame()
	{
		if(GameConfig.Platform == Constant.ANDROID)
		{
			(GameInterface as AndroidInterface).ShowMoreGame();
		}
		else if(GameConfig.Platform == Constant.IPHONE)
		{
			(GameInterface as IphoneInterface).ShowMoreGame();
		}
	}
	
	public void HideAd()
	{
		if(GameConfig.Platform == Constant.ANDROID)
		{
			(GameInterface as AndroidInterface).HideAd();
		}
		else if(GameConfig.Platform == Constant.IPHONE)
		{
			(GameInterface as IphoneInterface).HideAd();
		}
	}
	
	public void ShowAd()
	{
		if(GameConfig.Platform == Constant.ANDROID)
		{
			(GameInterface as AndroidInterface).ShowAd();
		}
		else if(GameConfig.Platform == Constant.IPHONE)
		{
			(GameInterface as IphoneInterface).ShowAd();
		}
	}
	
	/// <summary>
	/// Android shows the ad on every call, while iPhone shows it only when the random roll falls
	/// below InterAd_rate.
	/// </summary>
	public void ShowInterstitial()
	{
		if(GameConfig.Platform == Constant.ANDROID)
		{
			(GameInterface as AndroidInterface).ShowInterstitial();
		}
		else if(GameConfig.Platform == Constant.IPHONE)
		{
			if(UnityEngine.Random.Range(0,10)<InterAd_rate)
			(GameInterface as IphoneInterface).ShowInterstitial();
		}
	}
	
	public void TostMessage(string Msg)
	{
		if(GameConfig.Platform == Constant.ANDROID)
		{
			(GameInterface as AndroidInterface).TostMessage(Msg);
		}
		else if(GameConfig.Platform == Constant.IPHONE)
		{
			(GameInterface as IphoneInterface).TostMessage(Msg);
		}
	}
	
	public void ShowWindows(string title,string content)
	{
		if(GameConfig.Platform == Constant.ANDROID)
		{
			(GameInterface as AndroidInterface).ShowWindows(title,content);
		}
		else if(GameConfig.Platform == Constant.IPHONE)
		{
			(GameInterface as IphoneInterface).ShowWindows(title,content);
		}
	}
	
	/// <summary>
	/// Only Android acts, by opening the URL through OpenStoreApp; other platforms ignore the call.
	/// </summary>
	public void OpenWebUrl(string Url)
	{
		if(GameConfig.Platform == Constant.ANDROID)
		{
			(GameInterface as AndroidInterface).OpenStoreApp(Url);
		}
	}
}
