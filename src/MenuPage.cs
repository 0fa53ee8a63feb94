/*
 * Main menu page. OnInit places the top-row sound, feedback and rank buttons, the icon and the
 * four menu buttons, and gives four of them bitmap-font labels. OnShow, on its first call only,
 * wires mouse-up handlers, shows a popup and starts floating ads. Each handler plays the button
 * click, then toggles the sound flag in GameData, opens the leaderboard or more games, or sends
 * the stage to the game, help or high-score page. Dispose clears listeners and destroys the
 * GameObject, and OnDestroy runs it when the page is removed without it.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
using WelrotecLib.Sounds;
using System;
using LitJson;

public class MenuPage : PageInterface
{

	//sound
	public TweenButton RankBtn;
	public TweenButton FeedBackBtn;
	public TweenButton SoundBtn;
	public GameObject SoundX;

	//center
	public SimpleButton PlayButton;
	public DisplayObjectContainer PlayTxt;
	public SimpleButton MoreButton;
	public DisplayObjectContainer MoreTxt;
	//right
	public SimpleButton HelpButton;
	public DisplayObjectContainer HelpTxt;
	public SimpleButton HighButton;
	public DisplayObjectContainer HighTxt;


	public DisplayObject Icon;

	public void OnInit (int PAGE_INDEX)
	{
		base.OnInit (PAGE_INDEX);

		// The cross overlay is visible exactly when GameData.sound is false, so the page opens
		// showing the current mute state.
		SoundX.SetActive (!GameData.getInstance ().sound);
		if (GameData.IsDebug)
			GameData.getInstance ().InAdShow = 1;



		//sound and rank
		addChild (SoundBtn, false);
		addChild (FeedBackBtn, false);
		addChild (RankBtn, false);
		addChild (Icon, false);
		// Icon.y is lowered by half of clip_flash_height; for example, a clip height of 100 turns
		// a y of 300 into 250.
		Icon.y = Icon.y - ScreenAdaptation.clip_flash_height / 2;

		// The four menu buttons go through addChildAdapte, while the top-row controls above use
		// plain addChild.
		addChildAdapte (PlayButton, false);
		addChildAdapte (HelpButton, false);
		addChildAdapte (HighButton, false);
		addChildAdapte (MoreButton, false);

		Hashtable Para;
		ImageText txt;
		// Each label is a fresh ImageText from the stage's "Font" object. It is parented to its
		// container before Init, and all four labels use the same offset, width, sort layer and
		// centre alignment.
		txt = stage.GetInstantiateObject ("Font") as ImageText;
		PlayTxt.addChild (txt, true);
			
		Para = new Hashtable ();
		Para.Add ("offY", -18.0f);
		Para.Add ("fontWidth", 16.0f);
		Para.Add ("sortLayer", "GroundLayer");
		Para.Add ("sortId", 3);
		Para.Add ("align", ImageText.alignCenter);
		txt.Init ("font1", "Play Game", Para);

			
			
		txt = stage.GetInstantiateObject ("Font") as ImageText;
		MoreTxt.addChild (txt, true);
			
		Para = new Hashtable ();
		Para.Add ("offY", -18.0f);
		Para.Add ("fontWidth", 16.0f);
		Para.Add ("sortLayer", "GroundLayer");
		Para.Add ("sortId", 3);
		Para.Add ("align", ImageText.alignCenter);
		txt.Init ("font1", "More Game", Para);
			
		txt = stage.GetInstantiateObject ("Font") as ImageText;
		HelpTxt.addChild (txt, true);
			
		Para = new Hashtable ();
		Para.Add ("offY", -18.0f);
		Para.Add ("fontWidth", 16.0f);
		Para.Add ("sortLayer", "GroundLayer");
		Para.Add ("sortId", 3);
		Para.Add ("align", ImageText.alignCenter);
		txt.Init ("font1", "Help", Para);
			
			
		txt = stage.GetInstantiateObject ("Font") as ImageText;
		HighTxt.addChild (txt, true);
			
		Para = new Hashtable ();
		Para.Add ("offY", -18.0f);
		Para.Add ("fontWidth", 16.0f);
		Para.Add ("sortLayer", "GroundLayer");
		Para.Add ("sortId", 3);
		Para.Add ("align", ImageText.alignCenter);
		txt.Init ("font1", "HighScore", Para);

	}

	public void OnShow (Hashtable Para)
	{
		// The init guard makes every step below run only on the first OnShow, so listeners are not
		// added twice and the popup appears once per page instance.
		if (!init) {
			PageName = "MenuPage";
			init = true;
			
			base.OnShow (Para);
	

			FeedBackBtn.addEventListener (MouseEvent.MOUSE_UP, FeedBackHandle);
			SoundBtn.addEventListener (MouseEvent.MOUSE_UP, SoundBtnHandle);
			RankBtn.addEventListener (MouseEvent.MOUSE_UP, RankHandle);
			PlayButton.addEventListener (MouseEvent.MOUSE_UP, PlayHandle);
			MoreButton.addEventListener (MouseEvent.MOUSE_UP, MoreHandle);
			HelpButton.addEventListener (MouseEvent.MOUSE_UP, HelpHandle);
			HighButton.addEventListener (MouseEvent.MOUSE_UP, HighHandle);

			// The integer Range(0, 10) yields 0 to 9, so values 0 to 3 (4 in 10) show the rate
			// popup and 4 to 9 show the recommended-app popup.
			int rateOrFree = UnityEngine.Random.Range (0, 10);
			if (rateOrFree < 4)
				root.ShowPopUpRate (false);
			else
				root.showTuijianApp (false);
			stage.FlowAdsObject.ShowFlowAds (60f, 50f);

		}
		
	} 
	//sound and rank

	public void SoundBtnHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip);
			
		// The flag is flipped first, so both the cross and SoundSelectHandle see the new setting.
		GameData.getInstance ().sound = !GameData.getInstance ().sound;
		SoundX.SetActive (!GameData.getInstance ().sound);

		SoundSelectHandle ();
			


	}

	public void RankHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip);

		GameData.getInstance ().ShowLeaderBoard ();
	}

	//center
	public void MoreHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip);

		GameData.getInstance ().ShowMoreGame ();
	}


	public void PlayHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip);

		// Play, Help and HighScore only change the page index on the stage; they do not tear this
		// page down themselves.
		stage.GoToPage (GameConfig.MAIN_INDEX);
			
	}

	//right
	public void HelpHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip);

		stage.GoToPage (GameConfig.HELP_INDEX);
			
	}

	public void HighHandle ()
	{
		Sound.PlaySound (GameConfig.ButtonClip);

		stage.GoToPage (GameConfig.HIGH_INDEX);
			
	}

	public void Dispose ()
	{
		
		// Listeners are cleared before the base teardown, and the GameObject is destroyed last.
		clearEvents ();
			
			
		base.Dispose ();
		GameObject.Destroy (this.gameObject);

	}

	void OnDestroy ()
	{
		// Teardown also runs when Unity destroys the object directly, but only while deleted is
		// not set.
		if (!deleted)
		
			Dispose ();
      
	}

}
