using System.Collections;
using Welrotec.Core.Window;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// Base of the pages that the stage shows. The stage calls OnInit, then OnShow; each page declares
	/// its own and calls these first.
	/// </summary>
	public class PageInterface : DisplayObjectContainer
	{
		public bool init;
		public string PageName = string.Empty;
		public int framerate;
		public int PAGE_INDEX;
		public Hashtable ShowPara;

		public PageInterface()
		{
		}

		public SoundManage Sound
		{
			get { return stage.Sound; }
		}

		public void OnInit(int PAGE_INDEX)
		{
			this.PAGE_INDEX = PAGE_INDEX;
		}

		public void OnShow(Hashtable Para)
		{
			ShowPara = Para;
		}

		/// <summary>Mutes or unmutes the sound as GameData.sound says.</summary>
		public void SoundSelectHandle()
		{
			Sound.audio.mute = !GameData.getInstance().sound;
		}

		/// <summary>Feedback: asks the player for a rating, whatever the settings say.</summary>
		public void FeedBackHandle()
		{
			Sound.PlaySound(GameConfig.ButtonClip);
			root.ShowPopUpRate(true);
		}

		/// <summary>Adds the child and moves it up by half of what the screen cuts off the design.</summary>
		public void addChildAdapte(DisplayObject child, bool resetPosition = false)
		{
			addChild(child, resetPosition);
			child.y = child.y - ScreenAdaptation.clip_flash_height / 2;
		}

		/// <summary>Shows a Tip with the text in the middle of the page.</summary>
		public void ShowTip(string fontName, string text, Hashtable para)
		{
			Tip tip = stage.GetInstantiateObject("Tip") as Tip;
			addChild(tip, true);
			tip.SetFlashPostion(CoordinateSystem.Flash_DesignWidth / 2, CoordinateSystem.Flash_DesignHeight / 2);
			tip.Init(fontName, text, para);
		}
	}
}
