using UnityEngine;
using Welrotec.Core.Events;
/************
 * 这个类很简单，不用修改太多
 * ***********/

public class GameStage : Welrotec.Core.Display.Stage
{
	public Popup Popup_link;
	private Popup popup;

	public GameStage()
	{ }
	
	 /// <summary>
	 /// Unity calls Start once before the first frame; the stage sets itself up from here.
	 /// </summary>
	 void Start () 
	{
		Init();
	}

	/// <summary>
	/// Asks the player to rate the game, unless it was rated already; always when asked for.
	/// </summary>
	public void ShowPopUpRate(bool always)
	{
		if (always || GameData.getInstance().Rated == 0)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(new poppara(1, 1, "close"));
			list.Add(new poppara(2, 2, "rate"));
			list.Add(new poppara(3, 3, "later"));
			ShowPopUp(list);
		}
	}

	/// <summary>
	/// Shows the recommended game when the settings name one (not this game) with its icon, and
	/// recommendations are on (tuijian_Rate above 0) or asked for.
	/// </summary>
	public void showTuijianApp(bool always)
	{
		GameData data = GameData.getInstance();
		if ((always || data.tuijian_Rate > 0) && data.tujian_appId != string.Empty && data.tujian_appId != data.packId && data.tujian_icon != string.Empty)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(new poppara(0, 4, null));
			list.Add(new poppara(4, 0, null));
			list.Add(new poppara(2, 5, "download"));
			list.Add(new poppara(3, 6, "close"));
			ShowPopUp(list);
		}
	}

	private void ShowPopUp(System.Collections.ArrayList list)
	{
		if (popup != null)
		{
			return;
		}
		popup = Instantiate(Popup_link);
		addChild(popup, true);
		popup.SetFlashPostion(Welrotec.Core.Display.CoordinateSystem.Flash_DesignWidth / 2, Welrotec.Core.Display.CoordinateSystem.Flash_DesignHeight / 2);
		popup.Init(list);
	}

	/// <summary>
	/// The popup closed with this button: rating saves Rated and opens this game's store page;
	/// download opens the recommended game's.
	/// </summary>
	public void PopUpCloseHandle(string Type)
	{
		GameData data = GameData.getInstance();
		popup.Dispose();
		popup = null;
		if (Type == "rate")
		{
			data.Rated = 1;
			PlayerPrefs.SetInt("Rated", 1);
			data.OpenWebUrl("market://details?id=" + data.packId);
		}
		else if (Type == "download")
		{
			data.OpenWebUrl("market://details?id=" + data.tujian_appId);
		}
	}
}
