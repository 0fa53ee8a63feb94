/*
 * Drives the menu, help and high-score pages by TestGame taps and checks which page is shown, its
 * texts, the sound switch, platform calls printed to the console and the rate and recommendation
 * popups. Each test restarts through Start, which seeds UnityEngine.Random and writes prefs before
 * the game reads them, so the seed picks which popup comes first. Taps and Shows run Engine
 * frames, since pages and popups appear only after a frame, and Printed is emptied before any
 * action whose output is checked.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Welrotec.Core.Display;
using Xunit;

public class PagesTests
{
	// InitGameData draws once, then each page shown draws once: seed 1 gives rate, then recommendation;
	// seed 0 gives the recommendation first.
	private static GameStage Start(int seed, params string[] prefs)
	{
		// keepPrefs is false, so every call begins on an empty prefs file; seed and prefs are set
		// in the callback so they are in place before Host.StartGame reads them.
		return TestGame.Start(false, () =>
		{
			UnityEngine.Random.InitState(seed);
			// prefs holds key, value pairs, so its length must be even: { "HIGHSCORES_0", "1234" }
			// sets one key.
			for (int i = 0; i < prefs.Length; i += 2)
			{
				PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
			}
		});
	}

	/// <summary>
	/// Key, value pairs giving a recommendation rate of 1 and a non-empty app id and icon, the
	/// settings PromptsShowOnlyWhenTheSettingsCallForThem shows a recommendation needs.
	/// </summary>
	private static readonly string[] Recommend = { "tuijian_Rate", "1", "tujian_appId", "com.other.game", "tujian_icon", "icon.png" };

	private static void Shown(string page)
	{
		// The named page must exist and each of the other three pages must be gone, so a switch
		// that leaves the old page up fails.
		Assert.NotNull(TestGame.Find(page));
		foreach (string other in new[] { "Menu_link", "Help_link", "High_link", "Main_link" })
		{
			Assert.True(other == page || TestGame.Find(other) == null, other + " is still shown");
		}
	}

	[Fact]
	public void MenuOpensTheGameHelpAndHighScorePages()
	{
		Start(0);
		TestGame.Tap("PlayButton");
		Shown("Main_link");

		Start(0);
		TestGame.Tap("HelpButton");
		Shown("Help_link");
		Assert.Equal(new[] { "Back Menu", "More Game",
			"1.Tap on the groups of two or more Bubbles of the same color to destroy Bubble.",
			"2.There is no time limit.Release all the fishs to level up.",
			"3.Cush you friends or the world to beat you score in leaderboard." }, TestGame.Texts("Help_link"));

		// The high score stored in prefs before start is what HighNum must show.
		Start(0, "HIGHSCORES_0", "1234");
		TestGame.Tap("HighButton");
		Shown("High_link");
		Assert.Equal(new[] { "Back Menu", "More Game", "Play Game" }, TestGame.Texts("High_link"));
		Assert.Equal(1234, TestGame.Get<GameScoreScript>("HighNum").number);
	}

	[Fact]
	public void BackMenuReturnsAndPlayGameStartsAGame()
	{
		Start(0);
		TestGame.Tap("HelpButton");
		TestGame.Tap("BackButtom");
		Shown("Menu_link");
		TestGame.Tap("HighButton");
		TestGame.Tap("BackButtom");
		Shown("Menu_link");
		TestGame.Tap("HighButton");
		TestGame.Tap("PlayButton");
		Shown("Main_link");
		// balloon100 shows that a game board was built, not just the page.
		Assert.NotNull(TestGame.Find("balloon100"));
	}

	[Fact]
	public void SoundButtonFlipsSoundMarkAndMute()
	{
		GameStage stage = Start(0);
		// null runs on the menu itself; each later round opens a page while the last round left
		// sound off, so SoundX is shown there and the first SoundBtn tap turns sound back on.
		foreach (string open in new[] { null, "HelpButton", "HighButton" })
		{
			if (open != null)
			{
				TestGame.Tap(open);
				Assert.NotNull(TestGame.Find("SoundX"));
				TestGame.Tap("SoundBtn");
			}
			Assert.True(GameData.getInstance().sound);
			Assert.Null(TestGame.Find("SoundX"));
			TestGame.Tap("SoundBtn");
			Assert.False(GameData.getInstance().sound);
			Assert.NotNull(TestGame.Find("SoundX"));
			Assert.True(stage.Sound.audio.mute);
			// Empties the console so the check sees only the RankBtn tap, which plays no clip
			// while sound is off.
			TestGame.Printed();
			TestGame.Tap("RankBtn");
			Assert.DoesNotContain("sound:", TestGame.Printed());
			if (open != null)
			{
				TestGame.Tap("BackButtom");
			}
			else
			{
				// On the menu only, sound is turned on to hear the clip, then off again so the
				// next round starts with sound off.
				TestGame.Tap("SoundBtn");
				Assert.False(stage.Sound.audio.mute);
				TestGame.Tap("RankBtn");
				Assert.Contains("sound: ButtonClip", TestGame.Printed());
				TestGame.Tap("SoundBtn");
			}
		}
	}

	[Fact]
	public void RankMoreAndFeedbackReachThePlatformAndTheRatePopup()
	{
		// Rated 1 keeps seed 1's rate popup from showing at start, so no popup covers the buttons.
		Start(1, "Rated", "1");
		foreach (string open in new[] { null, "HelpButton", "HighButton" })
		{
			if (open != null)
			{
				TestGame.Tap(open);
			}
			Assert.Null(TestGame.Find("Popup_link"));
			TestGame.Printed();
			TestGame.Tap("RankBtn");
			TestGame.Tap("MoreButton");
			// Replace drops carriage returns so the expected newlines match on any platform.
			Assert.Contains("android: ShowLeaderBoard()\nsound: ButtonClip\nandroid: ShowMoreGame()", TestGame.Printed().Replace("\r", ""));
			// FeedBackBtn brings up a popup even with Rated at 1; BottomButton dismisses it before
			// the next page is opened.
			TestGame.Tap("FeedBackBtn");
			Assert.NotNull(TestGame.Find("CloseButton"));
			TestGame.Tap("BottomButton");
			if (open != null)
			{
				TestGame.Tap("BackButtom");
			}
		}
	}

	[Fact]
	public void EachPageShowsAPromptAndTheFloatingAd()
	{
		Start(1, Recommend);
		Assert.NotNull(TestGame.Find("CloseButton"));
		FlowAds ad = TestGame.Get<FlowAds>("FlowAdsObject");
		Assert.Equal(60f, ad.x, 3);
		Assert.Equal(50f, ad.y, 3);
		// The rate popup from seed 1 is closed, and the next page shown brings the recommendation
		// popup instead.
		TestGame.Tap("BottomButton");
		TestGame.Tap("HelpButton");
		Assert.NotNull(TestGame.Find("wintop_link"));
		Assert.NotNull(TestGame.Find("winImageload_link"));
		Assert.Null(TestGame.Find("CloseButton"));
	}

	private static bool Shows(Action show)
	{
		// The frame lets the popup appear; closing it keeps each later call starting without one.
		show();
		Engine.Frame();
		bool shown = TestGame.Find("Popup_link") != null;
		if (shown)
		{
			TestGame.Tap("BottomButton");
			Assert.Null(TestGame.Find("Popup_link"));
		}
		return shown;
	}

	[Fact]
	public void PromptsShowOnlyWhenTheSettingsCallForThem()
	{
		GameStage stage = Start(0);
		GameData data = GameData.getInstance();
		Assert.Null(TestGame.Find("Popup_link"));
		// Rated 0 shows the rate popup, Rated 1 stops it, and true shows it anyway.
		Assert.True(Shows(() => stage.ShowPopUpRate(false)));
		data.Rated = 1;
		Assert.False(Shows(() => stage.ShowPopUpRate(false)));
		Assert.True(Shows(() => stage.ShowPopUpRate(true)));

		data.tujian_appId = "com.other.game";
		data.tujian_icon = "icon.png";
		// With a rate of 0 the recommendation shows only when forced; an empty icon, an app id
		// equal to packId or an empty app id stops it even when forced.
		Assert.False(Shows(() => stage.showTuijianApp(false)));
		Assert.True(Shows(() => stage.showTuijianApp(true)));
		data.tuijian_Rate = 1;
		Assert.True(Shows(() => stage.showTuijianApp(false)));
		data.tujian_icon = string.Empty;
		Assert.False(Shows(() => stage.showTuijianApp(true)));
		data.tujian_icon = "icon.png";
		data.tujian_appId = data.packId;
		Assert.False(Shows(() => stage.showTuijianApp(true)));
		data.tujian_appId = string.Empty;
		Assert.False(Shows(() => stage.showTuijianApp(true)));
	}

	[Fact]
	public void PopupButtonsCloseItAndActOnTheChoice()
	{
		GameStage stage = Start(0, Recommend);
		// Nothing answers at the start's image host: the download fails and the piece stays blank.
		System.Threading.Thread.Sleep(300);
		Engine.Frame();
		Assert.Null(TestGame.Get<winImageload>("winImageload_link").renderer.material.mainTexture);
		TestGame.Tap("CenterButton");
		Assert.Contains("android: OpenStoreApp(market://details?id=com.other.game)", TestGame.Printed());
		Assert.Null(TestGame.Find("Popup_link"));
		// CloseButton goes first: CenterButton sets Rated to 1, after which the unforced rate
		// popup would no longer show.
		foreach (string button in new[] { "CloseButton", "CenterButton" })
		{
			stage.ShowPopUpRate(false);
			Engine.Frame();
			TestGame.Printed();
			TestGame.Tap(button);
			Assert.Null(TestGame.Find("Popup_link"));
			bool rate = button == "CenterButton";
			Assert.Equal(rate ? 1 : 0, GameData.getInstance().Rated);
			Assert.Equal(rate, TestGame.Printed().Contains("android: OpenStoreApp(market://details?id=com.ZenveRel.BubbleBuster)"));
		}

		// A local listener on a free port serves the icon, so the request path and the loaded
		// texture can both be checked.
		string host = "http://127.0.0.1:" + DownloadTests.FreePort() + "/";
		using HttpListener server = new HttpListener();
		server.Prefixes.Add(host);
		server.Start();
		Task<HttpListenerContext> request = server.GetContextAsync();
		GameData.getInstance().ImageServiceHost = host;
		stage.showTuijianApp(false);
		HttpListenerContext context = DownloadTests.Answer(request, "PNG icon");
		Assert.Equal("/GameConfig/BasketballToss/icon.png", context.Request.Url.AbsolutePath);
		Renderer picture = TestGame.Get<winImageload>("winImageload_link").renderer;
		Stopwatch clock = Stopwatch.StartNew();
		// Runs frames until the texture arrives, giving up after ten seconds so a lost response
		// fails the assertion instead of hanging.
		while (picture.material.mainTexture == null && clock.Elapsed.TotalSeconds < 10)
		{
			Engine.Frame();
		}
		Assert.Equal(Encoding.UTF8.GetBytes("PNG icon"), picture.material.mainTexture.bytes);
		// keepPrefs rereads the prefs file, so Rated 1 saved by CenterButton survives the restart
		// and seed 1's rate popup stays hidden.
		TestGame.Start(true, () => UnityEngine.Random.InitState(1));
		Assert.Equal(1, GameData.getInstance().Rated);
		Assert.Null(TestGame.Find("CloseButton"));
	}
}
