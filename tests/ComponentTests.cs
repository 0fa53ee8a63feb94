/*
 * Exercises the game's display components one at a time. Each test starts a game and puts a
 * component on the stage. It then advances frames or seconds of game time and checks what the
 * scene holds by object name, along with the scales, texts and printed lines. The times in the
 * asserts are windows, so changing a component's tween length or delay moves them.
 */
using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Window;
using Xunit;

public class ComponentTests
{
	/// <summary>The component on a new scene object, its scene fields filled, on the stage.</summary>
	private static T Make<T>(GameStage stage) where T : DisplayObject
	{
		GameObject go = new GameObject(typeof(T).Name);
		T c = go.AddComponent<T>();
		Engine.Load(go);
		stage.addChild(c, true);
		return c;
	}

	/// <summary>
	/// Gives the Flash-space x of the named object's world position. The values checked run across
	/// the 480-wide screen, and the tip test puts the centre at 240.
	/// </summary>
	private static float X(string name)
	{
		return CoordinateSystem.UnityToFlash(TestGame.Find(name).transform.position.x);
	}

	[Fact]
	public void SwipePagesSlidesOnePageAtATime()
	{
		SwipePages pages = Make<SwipePages>(TestGame.Start());
		// Keeps only the first three pages, so the last page, where flipNext is hidden, is reached
		// in two flips.
		pages.pagesLink = new[] { pages.pagesLink[0], pages.pagesLink[1], pages.pagesLink[2] };
		pages.Init();
		Engine.Frame();
		Assert.Equal(0, X("pagesLink0"));
		Assert.Null(TestGame.Find("flipPrev"));

		TestGame.Tap("flipNext");
		Assert.Contains("sound: ButtonClip", TestGame.Printed());
		// At 0.2 s page 1 is still sliding in, strictly between the screen edges, and page 0 is
		// still on the stage.
		Engine.Run(0.2f);
		Assert.InRange(X("pagesLink1"), 1, 479);
		Assert.NotNull(TestGame.Find("pagesLink0"));
		// A second tap during the slide does not move on to page 2. After 0.3 s more, page 1 sits
		// at 0 and both its neighbours are gone.
		TestGame.Tap("flipNext");
		Engine.Run(0.3f);
		Assert.Null(TestGame.Find("pagesLink0"));
		Assert.Null(TestGame.Find("pagesLink2"));
		Assert.Equal(0, X("pagesLink1"));
		Assert.NotNull(TestGame.Find("flipPrev"));

		TestGame.Tap("flipNext");
		Engine.Run(0.5f);
		Assert.Equal(0, X("pagesLink2"));
		Assert.Null(TestGame.Find("pagesLink1"));
		Assert.Null(TestGame.Find("flipNext"));

		TestGame.Tap("flipPrev");
		Engine.Run(0.5f);
		Assert.Equal(0, X("pagesLink1"));
		Assert.Null(TestGame.Find("pagesLink2"));
	}

	[Fact]
	public void MultipleViewShowsOnlyTheChosenObject()
	{
		MultipleView view = Make<MultipleView>(TestGame.Start());
		view.init(2);
		Engine.Frame();
		for (int i = 0; i < view.Objects.Length; i++)
		{
			Assert.Equal(i == 2, TestGame.Find("Objects" + i) != null);
		}
	}

	[Fact]
	public void MultMsgTipGrowsInOneMessageAndShrinksAway()
	{
		MultMsgTip tip = Make<MultMsgTip>(TestGame.Start());
		tip.LevelObject.addChild(tip.LevelTxt);
		tip.LevelObject.addChild(tip.LevelNum);
		tip.init();
		Engine.Frame();
		Assert.Null(TestGame.Find("MultMsgTip"));

		string[] messages = { "NoMoreHumberTxt", "LevelObject", "FirstInfoTxt", "BounsHummerTxt", "UseHummberTxt" };
		// Frame n shows messages[n - 1]. Frame 2, the level message, is left to setLevelInfo at
		// the end.
		foreach (int frame in new[] { 1, 3, 4, 5 })
		{
			tip.gotoAndStop(frame, false);
			Engine.Frame();
			// One frame after a show, the tip is part way through growing; 0.4 s later it is at
			// full scale.
			Assert.InRange(tip.scale, 0.01f, 0.99f);
			Engine.Run(0.4f);
			Assert.Equal(1, tip.scale);
			for (int i = 0; i < messages.Length; i++)
			{
				Assert.Equal(i + 1 == frame, TestGame.Find(messages[i]) != null);
			}
		}
		Assert.Equal(new[] { "User hummer smash single block!!" }, TestGame.Texts("MultMsgTip"));

		int hidden = 0;
		tip.addEventListener(MultMsgTip.HIDE_TIPCOMPLETED_EVENT, () => hidden++);
		// Shown with a hide pending, the tip stays at scale 1 through 2.3 s, is shrinking by 2.7 s
		// and is gone by 2.9 s. The hide event is raised once.
		tip.gotoAndStop(3, true, true);
		Engine.Run(2.3f);
		Assert.Equal(1, tip.scale);
		Engine.Run(0.4f);
		Assert.InRange(tip.scale, 0.01f, 0.99f);
		Engine.Run(0.2f);
		Assert.Null(TestGame.Find("MultMsgTip"));
		Assert.Equal(1, hidden);
		// Once hidden the same message shows again; a hide at once mid-show pauses its timer too.
		tip.gotoAndStop(3);
		Engine.Frame();
		Assert.InRange(tip.scale, 0.01f, 0.99f);
		tip.Hide(0);
		Engine.Run(2.5f);
		Assert.Null(TestGame.Find("MultMsgTip"));

		tip.setLevelInfo(7, false);
		Engine.Run(0.5f);
		Assert.Equal(new[] { "LEVEL:" }, TestGame.Texts("MultMsgTip"));
		Assert.Equal(7, TestGame.Get<GameScoreScript>("LevelNum").number);
		Assert.Equal(1, tip.scale);
	}

	[Fact]
	public void ShowTipFramesTheCaptionAndClosesItself()
	{
		TestGame.Start();
		Hashtable para = new Hashtable();
		para.Add("fontWidth", 16f);
		para.Add("align", ImageText.alignCenter);
		TestGame.Get<MenuPage>("Menu_link").ShowTip("font1", "Hello", para);
		Engine.Run(1f);
		Assert.Equal(new[] { "Hello" }, TestGame.Texts("Tip_link"));
		Assert.Equal(1, TestGame.Get<Tip>("Tip_link").scale);
		// The text is 5 x 16 wide, centred at 240; a cap is 25 wide.
		Assert.Equal(240 - 40 - 12.5f, X("leftObj"), 3);
		Assert.Equal(240 + 40 + 12.5f, X("rightObj"), 3);
		Assert.Equal(8, TestGame.Get<DisplayObject>("centerObj").scaleX, 3);
		Engine.Run(1f);
		Assert.NotNull(TestGame.Find("Tip_link"));
		Engine.Run(1f);
		Assert.Null(TestGame.Find("Tip_link"));
	}

	[Fact]
	public void SmallTipShrinksWaitsGrowsAndCloses()
	{
		GameStage stage = TestGame.Start();
		SmallTip sent = Make<SmallTip>(stage);
		SmallTip quiet = Make<SmallTip>(stage);
		sent.init(0);
		Hashtable para = new Hashtable();
		// The second tip is told not to send its close event; only the first tip's listener is
		// checked.
		para.Add("sendEvent", false);
		quiet.init(1, para);
		object closed = null;
		sent.addEventListener(SmallTip.CLOSE_SMALLTIP, e => closed = e.data);
		sent.ShowSmallTip();
		quiet.ShowSmallTip();
		// The tip starts at scale 3 and is down to 1 by 0.5 s. It holds until 1.5 s, is growing
		// again by 1.9 s, and sends its close event at 2 s with itself as the event data's data.
		Assert.Equal(3, sent.scale);
		Engine.Run(0.5f);
		Assert.Equal(1, sent.scale);
		Engine.Run(1f);
		Assert.Equal(1, sent.scale);
		Engine.Run(0.4f);
		Assert.InRange(sent.scale, 1.01f, 3);
		Assert.Null(closed);
		Engine.Run(0.1f);
		Assert.Same(sent, ((Welrotec.Core.Events.EventData)closed).data);
		Assert.NotNull(TestGame.Find("tips_link0"));
		Assert.Null(TestGame.Find("tips_link1"));
	}

	[Fact]
	public void ANewShowOrAManualHideCancelsThePendingHide()
	{
		GameStage stage = TestGame.Start();
		MultMsgTip tip = Make<MultMsgTip>(stage);
		tip.init();
		tip.gotoAndStop(3, true);
		Engine.Run(1f);
		// The second show comes 1 s into the first show's pending hide and replaces it. After 3 s
		// more, the frame 4 text is still shown at full scale.
		tip.gotoAndStop(4, false);
		Engine.Run(3f);
		Assert.Contains("Bouns one hummer!!", TestGame.Texts("MultMsgTip"));
		Assert.Equal(1, tip.scale);

		SmallTip small = Make<SmallTip>(stage);
		small.init(0);
		int closed = 0;
		small.addEventListener(SmallTip.CLOSE_SMALLTIP, () => closed++);
		small.ShowSmallTip();
		Engine.Run(0.7f);
		// Hidden by hand at 0.7 s, the tip closes once. By 2.7 s its own scheduled hide has not
		// sent a second close.
		small.HideSmallTip();
		Engine.Run(0.5f);
		Assert.Equal(1, closed);
		Engine.Run(1.5f);
		Assert.Equal(1, closed);
	}

	/// <summary>
	/// A page whose Init only counts its calls, so the test can see which page instance gets
	/// inited.
	/// </summary>
	public class CountedPage : SwipeOne
	{
		public int inits;

		public void Init()
		{
			inits++;
		}
	}

	[Fact]
	public void SwipePagesInitsEachNewPage()
	{
		SwipePages pages = Make<SwipePages>(TestGame.Start());
		for (int i = 0; i < pages.pagesLink.Length; i++)
		{
			pages.pagesLink[i] = pages.pagesLink[i].gameObject.AddComponent<CountedPage>();
		}
		pages.Init();
		pages.NextPage();
		Engine.Frame();
		// The pages found by name each got one Init, but the linked pagesLink[1] got none. So the
		// page shown after NextPage is a different instance from the one in the array.
		Assert.Equal(1, TestGame.Get<CountedPage>("pagesLink0").inits);
		Assert.Equal(1, TestGame.Get<CountedPage>("pagesLink1").inits);
		Assert.Equal(0, ((CountedPage)pages.pagesLink[1]).inits);
	}
}
