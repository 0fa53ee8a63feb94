/*
 * Checks GameData's saved state across starts. Tests put values in PlayerPrefs before a start,
 * then check what the start reads back and the lines printed for each call to the android side. A
 * later TestGame.Start(true) runs over the same saved values, so logTime goes from 1 to 2 and
 * level stars carry over.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Net;
using Xunit;

/// <summary>
/// The saved state in GameData: what a start reads back, the high score, level progress, and the
/// calls that go to the platform.
/// </summary>
public class DataTests
{
	private static GameData Data
	{
		get { return GameData.getInstance(); }
	}

	/// <summary>The name of a balloon with a neighbour of its colour: a group that pops.</summary>
	private static string Poppable()
	{
		// Keys each active balloon by row * 100 + col, so row 3, col 7 is 307. Adding 1 gives its
		// right neighbour, 407 the one below.
		Dictionary<int, balloon> cells = new Dictionary<int, balloon>();
		foreach (GameObject go in Engine.Objects)
		{
			balloon b = go.GetComponent<balloon>();
			if (b != null && go.activeInHierarchy)
			{
				cells[b.myRow * 100 + b.myCol] = b;
			}
		}
		foreach (balloon b in cells.Values)
		{
			foreach (int next in new[] { 1, 100 })
			{
				balloon n;
				if (cells.TryGetValue(b.myRow * 100 + b.myCol + next, out n) && n.myColour == b.myColour)
				{
					return b.name;
				}
			}
		}
		return null;
	}

	private static int Count(string text, string part)
	{
		// The part is escaped, so the brackets and commas of a printed call match as plain text.
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	[Fact]
	public void EachStartReadsTheSavedDataOnce()
	{
		TestGame.Start(false, () =>
		{
			// With LastTimes set 24 below GetTimes, the start counts logTime as 1 and LogSign is
			// false.
			PlayerPrefs.SetInt("LastTimes", publicMethods.GetTimes() - 24);
			PlayerPrefs.SetString("HintString", "0|1|2|3|4");
			PlayerPrefs.SetString("levelStarString", "3|2|1|0|0|0|0|0|0|0");
			PlayerPrefs.SetString("levelScoreString", "90|80|70|0|0|0|0|0|0|0");
		});

		Assert.Equal(1, Data.logTime);
		Assert.False(Data.LogSign);
		Assert.Equal(new object[] { 0, 1, 2, 3, 4 }, Data.HintArr.ToArray());
		// Levels are 1-based: level 2 reads the second bar-separated value, which is 2 stars and
		// 80 points.
		Assert.Equal(2, Data.getStarOfLevel(2));
		Assert.Equal(80, Data.getScoreOflevel(2));
		// Levels 1 to 3 have results, so level 4 is both unlocked and current.
		Assert.Equal(4, LevelConfig.unlock_level);
		Assert.Equal(4, LevelConfig.current_level);

		TestGame.Tap("HelpButton");
		TestGame.Tap("BackButtom");
		// Going to help and back does not save logTime again.
		Assert.Equal(1, PlayerPrefs.GetInt("logTime"));

		TestGame.Start(true);
		Assert.Equal(2, Data.logTime);
		Assert.True(Data.LogSign);
		Assert.Equal(3, Data.getStarOfLevel(1));
	}

	[Fact]
	public void AHighScoreMadeInOneStartShowsOnTheHighPageOfTheNext()
	{
		TestGame.Start();
		TestGame.Tap("PlayButton");
		Assert.True(Host.Press(Poppable()));
		Engine.Frame();
		Engine.PointerUp();
		Engine.Run(2);
		int score = TestGame.Get<GameScoreScript>("ScoreNum").number;
		Assert.True(score > 0);
		// Clears the printed lines, so only the pause's submit is looked for.
		TestGame.Printed();
		TestGame.Tap("PausedBtn");
		Assert.Contains("android: SubmitScoreAuto(0, " + score + ", ", TestGame.Printed());
		TestGame.Tap("MenuButton");
		// PlayerPrefs keeps every value as a string, so the high score appears quoted in the JSON
		// file.
		Assert.Contains("\"HIGHSCORES_0\":\"" + score + "\"", File.ReadAllText(PlayerPrefs.FilePath));

		TestGame.Start(true);
		TestGame.Tap("HighButton");
		Assert.Equal(score, TestGame.Get<GameScoreScript>("HighNum").number);
	}

	[Fact]
	public void LevelProgressAndGameDataGoThroughThePlatform()
	{
		TestGame.Start();
		TestGame.Printed();

		Data.RequestUnityData();
		// Stars 1, 2 and 3 are loaded for levels 1 to 3. Saving 1 star for levels 1 to 5 keeps the
		// better existing values and fills levels 4 and 5, giving 1|2|3|1|1.
		Data.LoadGameData(0, "star", "1|2|3|0|0|0|0|0|0|0");
		for (int level = 1; level <= 5; level++)
		{
			Data.SaveLeveStarAndScore(level, 1, 10);
		}
		Data.SaveDataToServer();

		string printed = TestGame.Printed();
		Assert.Equal(1, Count(printed, "android: RequestGameData()"));
		Assert.Equal(1, Count(printed, "android: GetNetWorkState()"));
		Assert.Equal(5, Count(printed, "android: SubmitScoreAuto(0, 0, "));
		Assert.Equal(2, Count(printed, "android: SaveLeveStarAndScore(0, 1, 1)"));
		Assert.Equal("1|2|3|1|1|0|0|0|0|0", PlayerPrefs.GetString("levelStarString"));
		Assert.Equal(6, LevelConfig.current_level);
	}

	[Fact]
	public void OnlyTheGamesOwnPackageIdPassesTheCheckForGood()
	{
		TestGame.Start();
		Assert.True(Data.VerifyGame);
		Assert.Contains("android: VerifyPackageId()", TestGame.Printed());

		// A start with saved data checks again: VerifyGame stays false until CheckPackageInfo gets
		// the game's own id, and any other id leaves it false.
		TestGame.Start(true);
		Assert.False(Data.VerifyGame);
		((AndroidInterface)Data.GameInterface).CheckPackageInfo("com.other.game");
		Assert.False(Data.VerifyGame);

		TestGame.Start(true);
		Assert.False(Data.VerifyGame);
		((AndroidInterface)Data.GameInterface).CheckPackageInfo("com.ZenveRel.BubbleBuster");
		Assert.True(Data.VerifyGame);

		// Once the check has passed, a later start keeps VerifyGame true and does not ask the
		// platform again.
		TestGame.Start(true);
		Assert.True(Data.VerifyGame);
		Assert.DoesNotContain("VerifyPackageId", TestGame.Printed());
	}

	[Fact]
	public void LevelResultsAreKeptWhenBetterAndSavedAsBarJoinedStrings()
	{
		TestGame.Start();

		Data.SaveLeveStarAndScore(3, 2, 150);
		Data.SaveLeveStarAndScore(3, 1, 100);

		// The lower second result for level 3 changes neither string; level 3 is the third of the
		// ten values.
		Assert.Equal("0|0|150|0|0|0|0|0|0|0", PlayerPrefs.GetString("levelScoreString"));
		Assert.Equal("0|0|2|0|0|0|0|0|0|0", PlayerPrefs.GetString("levelStarString"));
	}

	[Fact]
	public void TheLevelAfterTheLastWithAResultIsUnlocked()
	{
		TestGame.Start();
		Assert.Equal(1, LevelConfig.unlock_level);

		LevelConfig.init();
		Data.InitLevelAry("0|0|0|0|7", "star");
		// The star string alone leaves unlock_level at -1. The score string's last result is at
		// level 4, so it unlocks level 5.
		Assert.Equal(-1, LevelConfig.unlock_level);
		Data.InitLevelAry("0|0|0|9|0|0", "score");
		Assert.Equal(5, LevelConfig.unlock_level);

		// A result for an earlier level leaves unlock_level alone; a result for level 5 moves it
		// to 6 and before_level to 5.
		Data.SaveLeveStarAndScore(2, 3, 10);
		Assert.Equal(5, LevelConfig.unlock_level);
		Data.SaveLeveStarAndScore(5, 1, 10);
		Assert.Equal(6, LevelConfig.unlock_level);
		Assert.Equal(5, LevelConfig.before_level);
	}

	[Fact]
	public void OnlyAHigherScoreReplacesTheHighScoreButEachIsSubmitted()
	{
		TestGame.Start();
		TestGame.Printed();

		Data.saveHighSore(0, 300, true);
		Data.saveHighSore(0, 200, true);

		Assert.Equal(300, Data.getHighScore(0));
		Assert.Equal(300, PlayerPrefs.GetInt("HIGHSCORES_0"));
		// Both submissions carry 300, the kept best, not the 200 just made.
		Assert.Equal(2, Count(TestGame.Printed(), "android: SubmitScoreAuto(0, 300, "));
	}

	[Fact]
	public void TheSignInWaitsForAFullDay()
	{
		int stored = 0;
		TestGame.Start(false, () =>
		{
			stored = publicMethods.GetTimes() - 23;
			PlayerPrefs.SetInt("LastTimes", stored);
		});

		// A gap of 23 keeps LogSign true and leaves the stored LastTimes as it was.
		Assert.True(Data.LogSign);
		Assert.Equal(stored, PlayerPrefs.GetInt("LastTimes"));
	}
}
