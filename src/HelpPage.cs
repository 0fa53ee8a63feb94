/*
 * Help screen. OnInit attaches the sound, feedback and rank buttons, the three help text holders
 * and the back and more buttons. It then builds one ImageText label inside each text holder, all
 * with the same style settings. OnShow does its work only on the first call. It sets the page
 * name, shows either a rating prompt or a recommended-game prompt, registers the mouse-up handlers
 * and shows the floating ad. Every handler plays the button sound first, then toggles sound, opens
 * the leaderboard, opens more games or returns to the menu. Dispose removes listeners, runs the
 * base cleanup and destroys the GameObject. OnDestroy calls Dispose only while deleted is still
 * false.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
/*********这个类用来帮助场景－里面有介绍－－这个就用来显示＊＊＊＊＊＊＊＊*****/

public class HelpPage : PageInterface {

    public TweenButton RankBtn;
    public TweenButton FeedBackBtn;
    public TweenButton SoundBtn;
    public GameObject SoundX;


	public SimpleButton BackButtom;
	public DisplayObjectContainer BackTxt;
	public SimpleButton MoreButton;
	public DisplayObjectContainer MoreTxt;

	public DisplayObjectContainer HelpTxt1;
	public DisplayObjectContainer HelpTxt2;
	public DisplayObjectContainer HelpTxt3;

	public void OnInit(int PAGE_INDEX)
	{
		base.OnInit (PAGE_INDEX);
        // The cross mark is visible while sound is off, so it starts out matching the saved sound
        // flag.
        SoundX.SetActive(!GameData.getInstance().sound);

        addChild(SoundBtn);
        addChild(FeedBackBtn);
        addChild(RankBtn);

        addChildAdapte(HelpTxt1);
        addChildAdapte(HelpTxt2);
        addChildAdapte(HelpTxt3);

        addChildAdapte(BackButtom);
        addChildAdapte(MoreButton);

		//Back
		ImageText BackFont = stage.GetInstantiateObject("Font") as ImageText;
		BackTxt.addChild (BackFont, true);
		System.Collections.Hashtable BackTxtPara = new System.Collections.Hashtable ();
		// Each label gets its own Hashtable of named settings, which is read by ImageText.Init.
		BackTxtPara.Add ("offY", -14.0f); 
		BackTxtPara.Add ("fontWidth", 16.0f); 
		BackTxtPara.Add ("sortLayer", "GroundLayer");
		BackTxtPara.Add ("sortId", 3);
		BackTxtPara.Add ("align", ImageText.alignCenter);
		BackFont.Init ("font1","Back Menu", BackTxtPara);

		//More
		ImageText MoreFont = stage.GetInstantiateObject("Font") as ImageText;
		MoreTxt.addChild (MoreFont, true);
		System.Collections.Hashtable MoreTxtPara = new System.Collections.Hashtable ();
		MoreTxtPara.Add ("offY", -14.0f); 
		MoreTxtPara.Add ("fontWidth", 16.0f); 
		MoreTxtPara.Add ("sortLayer", "GroundLayer");
		MoreTxtPara.Add ("sortId", 3);
		MoreTxtPara.Add ("align", ImageText.alignCenter);
		MoreFont.Init ("font1","More Game", MoreTxtPara);


		ImageText HelpFont1 = stage.GetInstantiateObject("Font") as ImageText;
		HelpTxt1.addChild (HelpFont1, true);
		System.Collections.Hashtable HelpTxtPara1 = new System.Collections.Hashtable ();
		// The help lines also set rowWidth and rowHeight, which the short button labels leave out.
		HelpTxtPara1.Add ("offY", -14.0f); 
		HelpTxtPara1.Add ("rowWidth", 400.0f); 
		HelpTxtPara1.Add ("fontWidth", 16.0f); 
		HelpTxtPara1.Add ("rowHeight", 28.0f);
		HelpTxtPara1.Add ("sortLayer", "GroundLayer");
		HelpTxtPara1.Add ("sortId", 3);
		HelpTxtPara1.Add ("align", ImageText.alignCenter);
		HelpFont1.Init ("font1","1.Tap on the groups of two or more Bubbles of the same color to destroy Bubble.", HelpTxtPara1);

		ImageText HelpFont2 = stage.GetInstantiateObject("Font") as ImageText;
		HelpTxt2.addChild (HelpFont2, true);
		System.Collections.Hashtable HelpTxtPara2 = new System.Collections.Hashtable ();
		HelpTxtPara2.Add ("offY", -14.0f); 
		HelpTxtPara2.Add ("rowWidth", 400.0f); 
		HelpTxtPara2.Add ("fontWidth", 16.0f); 
		HelpTxtPara2.Add ("rowHeight", 28.0f);
		HelpTxtPara2.Add ("sortLayer", "GroundLayer");
		HelpTxtPara2.Add ("sortId", 3);
		HelpTxtPara2.Add ("align", ImageText.alignCenter);
		HelpFont2.Init ("font1","2.There is no time limit.Release all the fishs to level up.", HelpTxtPara2);

		ImageText HelpFont3 = stage.GetInstantiateObject("Font") as ImageText;
		HelpTxt3.addChild (HelpFont3, true);
		System.Collections.Hashtable HelpTxtPara3 = new System.Collections.Hashtable ();
		HelpTxtPara3.Add ("offY", -14.0f); 
		HelpTxtPara3.Add ("rowWidth", 400.0f); 
		HelpTxtPara3.Add ("fontWidth", 16.0f); 
		HelpTxtPara3.Add ("rowHeight", 28.0f);
		HelpTxtPara3.Add ("sortLayer", "GroundLayer");
		HelpTxtPara3.Add ("sortId", 3);
		HelpTxtPara3.Add ("align", ImageText.alignCenter);
		HelpFont3.Init ("font1","3.Cush you friends or the world to beat you score in leaderboard.", HelpTxtPara3);


	}

	public void OnShow(System.Collections.Hashtable Para)
	{
        // The init flag stops a second OnShow from adding the same listeners again or showing
        // another prompt.
        if (init == false)
        {
            PageName = "HelpPage";
            init = true;
            base.OnShow(Para);



            // Random.Range with int arguments excludes the upper bound, so rdn is 0 to 9. Values 0
            // to 3 ask for a rating (4 in 10); values 4 to 9 offer the recommended game (6 in 10).
            // Either prompt can still show nothing: the rating prompt is skipped once Rated is
            // nonzero, and a popup that is already open blocks a new one.
            int rdn = UnityEngine.Random.Range(0, 10);

            if (rdn < 4)
            {
                root.ShowPopUpRate(false);
            }
            else
            {
                root.showTuijianApp(false);
            }


          

            FeedBackBtn.addEventListener(MouseEvent.MOUSE_UP, FeedBackHandle);//FeedBackHandle
            SoundBtn.addEventListener(MouseEvent.MOUSE_UP, SoundBtnHandle);
            RankBtn.addEventListener(MouseEvent.MOUSE_UP, RankHandle);

            BackButtom.addEventListener(MouseEvent.MOUSE_UP, BackHandle);


            MoreButton.addEventListener (MouseEvent.MOUSE_UP, MoreHandle);

            stage.FlowAdsObject.ShowFlowAds(60, 50);


        }
	}

    public void SoundBtnHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1, 0, 0);
        // Flips the shared sound flag and updates the cross mark to match. SoundSelectHandle runs
        // only after the flag has changed.
        GameData.getInstance().sound = !GameData.getInstance().sound;
        SoundX.SetActive(!GameData.getInstance().sound);
        SoundSelectHandle();
    }

    public void RankHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1, 0, 0);

        GameData.getInstance().ShowLeaderBoard();
    }
	public void MoreHandle(){
		Sound.PlaySound (GameConfig.ButtonClip, 1f, 0f, 0);

		GameData.getInstance ().ShowMoreGame ();
	}
	public void BackHandle()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1f, 0f, 0);
		// Returns to the menu page through BackToPage.
		stage.BackToPage (GameConfig.MENU_INDEX);
	}
		

	public void Dispose()
	{
		// Listeners are removed before the base cleanup and before the GameObject is destroyed.
		clearEvents ();
		base.Dispose ();
		Destroy (this.gameObject);
	}


	void OnDestroy()
	{
		// Runs Dispose only while deleted is false, so destroying the object by other means still
		// clears the listeners.
		if (deleted == false)
		{
			Dispose ();
		}
	}
}
