using System.Collections;
using System.Reflection;
using UnityEngine;
using Welrotec.Core.Fonts;
using Welrotec.Core.Net;
using Welrotec.Core.Window;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// The top of the display list. It sets the game up, shows one page at a time and makes new
	/// objects and prefab instances for the pages.
	/// </summary>
	public class Stage : DisplayObjectContainer
	{
		public static Stage instance;

		public MenuPage Menu_link;
		public MainPage Main_link;
		public HighPage High_link;
		public HelpPage Help_link;
		public UpdateView Update_link;
		public ImageText Font_link;
		public Tip Tip_link;
		public SoundManage Sound;
		public FlowAds FlowAdsObject;

		private PageInterface currentPage;
		private UpdateView updateView;

		public Stage()
		{
		}

		/// <summary>
		/// Sets up the game data once, the platform interface and the sound, then shows the menu, after
		/// the level config download when GameData asks for one.
		/// </summary>
		public void Init()
		{
			instance = this;
			GameData data = GameData.getInstance();
			if (!data.Init)
			{
				data.InitAry();
				if (GameConfig.Platform == Constant.ANDROID)
				{
					data.GameInterface = gameObject.AddComponent<AndroidInterface>();
				}
				else if (GameConfig.Platform == Constant.IPHONE)
				{
					data.GameInterface = gameObject.AddComponent<IphoneInterface>();
				}
				data.InitGameData();
				data.Init = true;
			}
			Sound.audio.mute = !data.sound;
			if (data.needloadWeb_Config)
			{
				updateView = Instantiate(Update_link);
				addChild(updateView, true);
				updateView.init();
			}
			else
			{
				GoToPage(GameConfig.MENU_INDEX);
			}
		}

		/// <summary>UpdateView reports 1 when the config came, 0 when it did not; the menu follows either way.</summary>
		public void loadConfigCompleted(int result)
		{
			GameData.getInstance().updateData = result == 1;
			updateView.Dispose();
			updateView = null;
			GoToPage(GameConfig.MENU_INDEX);
		}

		public void GoToPage(int PAGE_INDEX)
		{
			ShowPage(PAGE_INDEX, null);
		}

		public void BackToPage(int PAGE_INDEX)
		{
			Hashtable para = new Hashtable();
			para.Add("back", true);
			ShowPage(PAGE_INDEX, para);
		}

		/// <summary>Builds the page, calls its own OnInit and OnShow by name, then disposes the old page.</summary>
		private void ShowPage(int PAGE_INDEX, Hashtable para)
		{
			PageInterface link = null;
			if (PAGE_INDEX == GameConfig.MENU_INDEX) link = Menu_link;
			else if (PAGE_INDEX == GameConfig.MAIN_INDEX) link = Main_link;
			else if (PAGE_INDEX == GameConfig.HIGH_INDEX) link = High_link;
			else if (PAGE_INDEX == GameConfig.HELP_INDEX) link = Help_link;
			if (link == null)
			{
				return;
			}
			PageInterface oldPage = currentPage;
			currentPage = Instantiate(link);
			addChild(currentPage, true);
			currentPage.SendMessage("OnInit", PAGE_INDEX);
			currentPage.SendMessage("OnShow", para);
			if (oldPage != null)
			{
				oldPage.SendMessage("Dispose");
			}
		}

		public GameObject GetObject()
		{
			return new GameObject("Object");
		}

		/// <summary>A new instance of the prefab that the stage holds as name + "_link".</summary>
		public DisplayObject GetInstantiateObject(string name)
		{
			FieldInfo field = GetType().GetField(name + "_link");
			return Instantiate((DisplayObject)field.GetValue(this));
		}

		public static void Trace(string message)
		{
			Debug.Log(message);
		}
	}
}
