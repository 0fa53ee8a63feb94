using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;

/// <summary>
/// One entry of the list a Popup is built from: the piece's type (0 title, 1 title with message and
/// close button, 2 centre button, 3 bottom button, 4 image), the frame of its title art, and the
/// name its button reports.
/// </summary>
public class poppara
{
	public int type;
	public int title_id;
	public string ButtonName;

	public poppara(int type, int title_id, string ButtonName)
	{
		this.type = type;
		this.title_id = title_id;
		this.ButtonName = ButtonName;
	}
}

/// <summary>
/// A piece of a Popup, 220 pixels wide and as high as its art. Its Title shows the frame title_id;
/// any button in it reports ButtonName to the Popup.
/// </summary>
public class PopupPiece : DisplayObjectContainer
{
	[HideInInspector]
	public Popup Popup_Root;
	public MovieClip Title;
	public string ButtonName;

	public PopupPiece(float pieceHeight)
	{
		SetSourceWidth(220);
		SetSourceHeight(pieceHeight);
	}

	public void init(Hashtable hash)
	{
		if (hash.ContainsKey("title_id"))
		{
			Title.gotoAndStop((int)hash["title_id"]);
		}
		ButtonName = hash["ButtonName"] as string;
		foreach (Transform child in transform)
		{
			SimpleButton button = child.GetComponent<SimpleButton>();
			if (button != null)
			{
				button.addEventListener(MouseEvent.MOUSE_UP, ButtonHandle);
			}
		}
	}

	private void ButtonHandle()
	{
		Popup_Root.DoButtonHandle(ButtonName);
	}
}

public class wintop : PopupPiece
{
	public wintop() : base(40)
	{
	}
}

public class wintopMess : PopupPiece
{
	public SimpleButton CloseButton;

	public wintopMess() : base(110)
	{
	}
}

public class wincenterbutton : PopupPiece
{
	public SimpleButton CenterButton;

	public wincenterbutton() : base(50)
	{
	}
}

public class winButtomButton : PopupPiece
{
	public SimpleButton BottomButton;

	public winButtomButton() : base(50)
	{
	}
}

/// <summary>
/// The picture of the recommended game: loads the icon that GameData.tujian_icon names from the
/// image host and shows it on its renderer. A failed download leaves it blank.
/// </summary>
public class winImageload : PopupPiece
{
	private WWW iconLoad;

	public winImageload() : base(120)
	{
	}

	public void init(Hashtable hash)
	{
		GameData data = GameData.getInstance();
		iconLoad = new WWW(data.ImageServiceHost + data.ImagesFilePath + data.tujian_icon);
		StartCoroutine("LoadIcon");
		base.init(hash);
	}

	private IEnumerator LoadIcon()
	{
		while (!iconLoad.isDone)
		{
			yield return null;
		}
		if (iconLoad.error == null)
		{
			renderer.material.mainTexture = iconLoad.texture;
		}
	}
}
