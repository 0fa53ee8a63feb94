/*
 * Second menu screen. It shows the stored high score and offers back, more games, play, sound,
 * feedback and leaderboard buttons. OnInit attaches the buttons and initialises the HighNum score
 * display. It builds the three ImageText labels and then writes the high score for scoreMode_Index
 * into HighNum. OnShow, on its first call only, registers the handlers, shows a rating or
 * recommended-game prompt and shows the floating ad. Each handler plays the button sound before
 * acting. PlayHandle moves forward with GoToPage, while BackHandle returns to the menu with
 * BackToPage. Cleanup in Dispose and OnDestroy works the same way as on the help page.
 */
using UnityEngine;
using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Welrotec.Core.Fonts;
/********这个类来显示第二个菜单界面，你可以看到好的成绩，还可以更多的游戏********/

public class HighPage : PageInterface {

    public TweenButton RankBtn;
    public TweenButton FeedBackBtn;
    public TweenButton SoundBtn;
    public GameObject SoundX;


	public SimpleButton BackButtom;
	public DisplayObjectContainer BackTxt;
	public SimpleButton MoreButton;
	public DisplayObjectContainer MoreTxt;
	public SimpleButton PlayButton;
	public DisplayObjectContainer PlayTxt;
	public GameScoreScript HighNum;
	public void OnInit(int PAGE_INDEX)
	{
		base.OnInit (PAGE_INDEX);
        // The cross mark shows only while sound is off.
        SoundX.SetActive(!GameData.getInstance().sound);



        addChild(SoundBtn);
        addChild(FeedBackBtn);
        addChild(RankBtn);

        addChildAdapte(BackButtom);
        addChildAdapte(MoreButton);
        addChildAdapte(PlayButton);
		// HighNum is initialised here, before setNumber is called at the end of OnInit.
		HighNum.init ();

		//Back
		ImageText BackFont = stage.GetInstantiateObject("Font") as ImageText;
		BackTxt.addChild (BackFont, true);
		System.Collections.Hashtable BackTxtPara = new System.Collections.Hashtable ();
		// Every label uses the same offset, width, sort layer and centred alignment, passed as
		// named entries to ImageText.Init.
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

		//Play
		ImageText PlayFont = stage.GetInstantiateObject("Font") as ImageText;
		PlayTxt.addChild (PlayFont, true);
		System.Collections.Hashtable PlayTxtPara = new System.Collections.Hashtable ();
		PlayTxtPara.Add ("offY", -14.0f); 
		PlayTxtPara.Add ("fontWidth", 16.0f); 
		PlayTxtPara.Add ("sortLayer", "GroundLayer");
		PlayTxtPara.Add ("sortId", 3);
		PlayTxtPara.Add ("align", ImageText.alignCenter);
		PlayFont.Init ("font1","Play Game", PlayTxtPara);

		// With one leaderboard, scoreMode_Index is 0, so this shows the first high-score slot.
		HighNum.setNumber (GameData.getInstance().getHighScore(GameData.getInstance().scoreMode_Index));
	}

	public void OnShow(System.Collections.Hashtable Para)
	{
        // Guarded by init, so the listeners are added only once.
        if (init == false)
        {
            PageName = "HighPage";
            init = true;
            base.OnShow(Para);


            BackButtom.addEventListener(MouseEvent.MOUSE_UP, BackHandle);
            MoreButton.addEventListener(MouseEvent.MOUSE_UP, MoreHandle);
            PlayButton.addEventListener(MouseEvent.MOUSE_UP, PlayHandle);

            FeedBackBtn.addEventListener(MouseEvent.MOUSE_UP, FeedBackHandle);//FeedBackHandle
            SoundBtn.addEventListener(MouseEvent.MOUSE_UP, SoundBtnHandle);
            RankBtn.addEventListener(MouseEvent.MOUSE_UP, RankHandle);



            // Draws 0 to 9. Values below 4 give the rating prompt (4 in 10); the rest give the
            // recommendation prompt (6 in 10).
            int rdn = UnityEngine.Random.Range(0, 10);

            if (rdn < 4)
            {
                root.ShowPopUpRate(false);
            }
            else
            {
                root.showTuijianApp(false);
            }

            stage.FlowAdsObject.ShowFlowAds(60, 50);

        }
		
	}
    public void SoundBtnHandle()
    {
        Sound.PlaySound(GameConfig.ButtonClip, 1, 0, 0);
        // Flips the shared sound flag, updates the cross mark, and only then calls
        // SoundSelectHandle.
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
		stage.BackToPage (GameConfig.MENU_INDEX);
	}
	public void PlayHandle()
	{
		Sound.PlaySound (GameConfig.ButtonClip, 1f, 0f, 0);
		// Opens the game page with GoToPage, unlike BackHandle, which uses BackToPage.
		stage.GoToPage (GameConfig.MAIN_INDEX);
	}

	public void Dispose()
	{
		// Listeners are cleared before the base cleanup and before the GameObject is destroyed.
		clearEvents ();
		base.Dispose ();
		Destroy (this.gameObject);
	}


	void OnDestroy()
	{
		// Calls Dispose only while deleted is false.
		if (deleted == false)
		{
			Dispose ();
		}
	}
}
