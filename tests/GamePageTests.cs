/*
 * Plays the game page with the random state seeded to 3 before each start. Helpers find live
 * balloons by 48-unit grid cell and paint colour patterns so only chosen groups can pop. A pop is
 * a press, a frame, a release and a wait. Pops score 2, 4, 6 and so on, balloon by balloon, which
 * gives the totals checked, such as 20 and 720.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Welrotec.Core.Display;
using Xunit;

/// <summary>
/// The game page as a player starts it (menu, PlayButton). Where a board state is needed, the
/// existing balloons are given colours with gotoAndStop before they are popped by press and release.
/// </summary>
public class GamePageTests
{
	static void Play(int high = 0)
	{
		// Seeding before the start gives the same board on every run. A high score above 0 is
		// saved first so the page can show it.
		TestGame.Start(false, () => { if (high > 0) PlayerPrefs.SetInt("HIGHSCORES_0", high); UnityEngine.Random.InitState(3); });
		TestGame.Tap("PlayButton");
	}

	static List<T> All<T>() where T : DisplayObject
	{
		return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(b => b != null && !b.deleted).ToList();
	}

	static balloon At(int r, int c)
	{
		return All<balloon>().FirstOrDefault(b => Math.Round(b.y / 48) == r && Math.Round(b.x / 48) == c);
	}

	static List<int> NumsIn<T>()
	{
		// Collects the score numbers whose parent holds a T and sorts them, for example the
		// numbers on the pop labels.
		return All<GameScoreScript>().Where(n => n.transform.parent.GetComponent<T>() != null).Select(n => n.number).OrderBy(n => n).ToList();
	}

	static int Num(string name) { return TestGame.Get<GameScoreScript>(name).number; }
	/// <summary>
	/// Alternates colours 2 and 3, so no two neighbours match and nothing painted this way can pop.
	/// </summary>
	static int Checker(int r, int c) { return 2 + (r + c) % 2; }
	static bool Shown(string text) { return TestGame.Texts("Main_link").Contains(text); }

	static void Paint(Func<int, int, int> colour)
	{
		foreach (balloon b in All<balloon>()) b.gotoAndStop(colour(b.myRow, b.myCol));
	}

	// Rows 4 to 11 of each column one line of its own colour: popping all ten frees every fish.
	static int Lines(int r, int c) { return r > 3 ? 1 + c % 2 * 3 : Checker(r, c); }
	/// <summary>
	/// Pops row 11 from column from through 9. In the Lines pattern each of these is a line of 8.
	/// </summary>
	static void PopLines(int from) { for (int c = from; c < 10; c++) Pop(At(11, c)); }

	static void Pop(balloon b, float seconds = 2)
	{
		Assert.True(Host.Press(b.name));
		Engine.Frame();
		Engine.PointerUp();
		Engine.Run(seconds);
	}

	[Fact]
	public void StartingShowsBoardFishLevelScoreAndHighScore()
	{
		Play(44);
		List<balloon> bs = All<balloon>();
		Assert.Equal(120, bs.Count);
		Assert.Equal(12, bs.Select(b => b.y).Distinct().Count());
		Assert.Equal(new[] { 1, 2, 3, 4 }, bs.Select(b => b.myColour).Distinct().OrderBy(c => c));
		Assert.Equal(10, All<prize>().Count);
		Assert.All(All<prize>(), f => Assert.InRange(f.y / 48, 8, 11));
		Assert.True(Shown("Level:") && Shown("Score:") && Shown("Level") && Shown("you highscore 44"));
		Assert.Equal(new[] { 1 }, NumsIn<bubble>());
		Assert.Equal(1, Num("LevelNum"));
		Assert.Equal(0, Num("ScoreNum"));
	}

	[Fact]
	public void PressHighlightsTheGroupAndReleasePopsIt()
	{
		Play();
		var group = new[] { (4, 4), (5, 4), (5, 5), (6, 5) };
		// The four group cells and (4, 6) are colour 1, but (4, 6) touches none of them. Row 0,
		// columns 8 and 9, is a colour 4 pair.
		Paint((r, c) => group.Contains((r, c)) || (r, c) == (4, 6) ? 1 : r == 0 && c > 7 ? 4 : Checker(r, c));
		balloon below = At(7, 4);
		Assert.True(Host.Press(At(5, 4).name));
		// Moving the pointer away before the release pops nothing, so all 120 balloons remain.
		Input.mousePosition = CoordinateSystem.UnityToScreen(At(0, 0).transform.position);
		Engine.PointerUp();
		Engine.Run(0.5f);
		Assert.Equal(120, All<balloon>().Count);
		Assert.Equal(1f, At(5, 5).scale);
		Assert.True(Host.Press(At(5, 4).name));
		Engine.Run(0.1f);
		Assert.All(group, p => Assert.NotEqual(1f, At(p.Item1, p.Item2).scale));
		Assert.Equal(1f, At(4, 6).scale);
		Engine.PointerUp();
		Engine.Run(0.3f);
		Assert.Equal(new[] { 2, 4, 6, 8 }, NumsIn<PopScoreStyle>());
		Assert.Equal(8, All<star>().Count);
		Engine.Run(1);
		Assert.Equal(116, All<balloon>().Count);
		// Column 4 lost rows 4 and 5, so the balloon from row 7 moves up to row 5.
		Assert.Same(below, At(5, 4));
		Assert.Equal(20, Num("ScoreNum"));
		// The colour 4 pair adds 2 + 4, making 26. The lone (0, 0) then plays WrongClip and the
		// count stays at 114.
		Pop(At(0, 9));
		Assert.Equal(26, Num("ScoreNum"));
		TestGame.Printed();
		Pop(At(0, 0));
		Assert.Contains("sound: WrongClip", TestGame.Printed());
		Assert.Equal(114, All<balloon>().Count);
	}

	[Fact]
	public void FreedFishGoHomeAndAllHomeShowsComplete()
	{
		Play();
		Paint(Lines);
		Pop(At(11, 0));
		Assert.Single(All<prize>(), f => Math.Round(f.y) == 584);
		Assert.Null(TestGame.Find("Completed_link"));
		PopLines(1);
		Assert.All(All<prize>(), f => Assert.Equal(584, Math.Round(f.y)));
		Assert.Equal(10, All<prize>().Select(f => f.x).Distinct().Count());
		Assert.NotNull(TestGame.Find("Completed_link"));
	}

	[Fact]
	public void LevelEndsInLevelUpPerfectWinOrGameOver()
	{
		Play();
		Paint(Lines);
		// Each line of 8 scores 2 + 4 + ... + 16 = 72, so ten lines end the level at 720.
		PopLines(0);
		Assert.Equal(720, PlayerPrefs.GetInt("HIGHSCORES_0"));
		TestGame.Tap("OkButton");
		Engine.Run(1);
		Assert.Equal(2, Num("LevelNum"));
		Assert.All(All<balloon>(), b => Assert.InRange(b.myColour, 1, 4));
		Assert.All(All<prize>(), f => Assert.InRange(f.y / 48, 7, 10));
		Paint((r, c) => 1 + c % 2 * 3);
		// Every column is now one colour. As columns close left, (0, 0) is a fresh column of 12
		// each time, worth 2 + ... + 24 = 156, so 1560 for ten.
		for (int i = 0; i < 10; i++) Pop(At(0, 0), i < 9 ? 2 : 1);
		Assert.NotNull(TestGame.Find("SmallTip_link"));
		TestGame.Printed();
		Engine.Run(8);
		Assert.Equal(25, TestGame.Printed().Split("GoldClip").Length - 1);
		// During the 8 s, a bonus between 150 and 275 is added, with 25 GoldClip sounds.
		Assert.InRange(Num("ScoreNum") - 720 - 1560, 150, 275);
		Assert.Equal(3, Num("LevelNum"));
		// A row of 10 in colour 1 scores 2 + ... + 20 = 110. Its pop ends the game and saves the
		// total as the high score.
		int total = Num("ScoreNum") + 110;
		Paint((r, c) => r == 0 ? 1 : Checker(r, c));
		Pop(At(0, 0));
		Assert.NotNull(TestGame.Find("GameOver_link"));
		Assert.Equal(total, PlayerPrefs.GetInt("HIGHSCORES_0"));
		TestGame.Tap("OkButton");
		Engine.Run(3);
		Assert.Equal(120, All<balloon>().Count);
		Assert.Equal(1, Num("LevelNum"));
		Assert.Equal(0, Num("ScoreNum"));
		Paint(Lines);
		PopLines(0);
		TestGame.Tap("MenuButton");
		Assert.NotNull(TestGame.Find("Menu_link"));
	}

	[Fact]
	public void PauseKeepsTheBoardAndSavesTheHighScore()
	{
		Play();
		// With integer division, 1 + r / 11 * 3 gives colour 1 for row 0 and colour 4 for row 11.
		// The first pop scores 20, and the row 11 group then moves up to row 10.
		Paint((r, c) => c < 4 && (r == 0 || r == 11) ? 1 + r / 11 * 3 : Checker(r, c));
		Pop(At(0, 0));
		TestGame.Tap("PausedBtn");
		Assert.Equal(20, PlayerPrefs.GetInt("HIGHSCORES_0"));
		var board = All<balloon>().Select(b => (b.name, b.myColour, b.x, b.y)).ToList();
		// Pops during the pause change nothing on the board.
		Pop(At(10, 0));
		Assert.Equal(board, All<balloon>().Select(b => (b.name, b.myColour, b.x, b.y)));
		TestGame.Tap("OkButton");
		Assert.Null(TestGame.Find("PausedWin_link"));
		Assert.Equal(board, All<balloon>().Select(b => (b.name, b.myColour, b.x, b.y)));
		Pop(At(10, 0));
		Assert.Equal(40, Num("ScoreNum"));
		TestGame.Tap("PausedBtn");
		TestGame.Tap("MenuButton");
		Assert.NotNull(TestGame.Find("Menu_link"));
	}

	[Fact]
	public void NewRecordShowsOnceAndNotInTheFirstGame()
	{
		Play();
		Paint((r, c) => r == 0 && c < 2 ? 1 : r == 0 && c < 4 ? 4 : Checker(r, c));
		// The first game has no high score, so its 6 points show no new record. With a high score
		// of 5 the same pair shows it, and 4 s later the next pair's pop does not.
		Pop(At(0, 0), 0.5f);
		Assert.False(Shown("HighScore,New Record!"));
		Play(5);
		Paint((r, c) => r == 0 && c < 2 ? 1 : r == 0 && c < 4 ? 4 : Checker(r, c));
		Pop(At(0, 0), 0.5f);
		Assert.True(Shown("HighScore,New Record!"));
		Engine.Run(4);
		Pop(At(0, 2), 0.5f);
		Assert.False(Shown("HighScore,New Record!"));
	}

	[Fact]
	public void SoundButtonFlipsSoundAndItsFrame()
	{
		Play();
		Paint((r, c) => r == 0 && c < 2 ? 1 : r == 0 && c < 4 ? 4 : Checker(r, c));
		TestGame.Tap("SoundBtn");
		Assert.False(GameData.getInstance().sound);
		Assert.Equal(2, TestGame.Get<MovieClip>("SoundMc").currentFrame);
		TestGame.Printed();
		Pop(At(0, 0));
		Assert.DoesNotContain("sound:", TestGame.Printed());
		TestGame.Tap("SoundBtn");
		Assert.True(GameData.getInstance().sound);
		Assert.Equal(1, TestGame.Get<MovieClip>("SoundMc").currentFrame);
		Pop(At(0, 2));
		Assert.Contains("sound: BubblesClip", TestGame.Printed());
	}

	[Fact]
	public void GapsCloseUpwardAndEmptyColumnsCloseLeft()
	{
		Play();
		Paint((r, c) => c == 0 || (c == 2 && r > 2 && r < 6) ? 1 : Checker(r, c));
		var old = All<balloon>().ToDictionary(b => b, b => (b.myRow, b.myCol));
		// Popping column 0 (12 balloons) shifts every column one left. Old column 2's group of
		// three then sits at column 1, rows 3 to 5, and popping it leaves 120 - 15 = 105.
		Pop(At(0, 0));
		Pop(At(3, 1));
		Assert.Equal(105, All<balloon>().Count);
		foreach (balloon b in All<balloon>())
		{
			var (r, c) = old[b];
			// Balloons below that group in old column 2 move up three rows. Every balloon's x
			// becomes (c - 1) * 48 + 2.
			int row = c == 2 && r > 5 ? r - 3 : r;
			Assert.Equal((row * 48, (c - 1) * 48 + 2), (Math.Round(b.y), Math.Round(b.x)));
		}
	}
}
