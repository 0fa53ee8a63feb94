using Welrotec.Core.Display;
using Welrotec.Core.Events;

/// <summary>
/// A window over the game that shows the level and two buttons. Each button sends the page's close
/// handler with its word: OkButton the window's own word, MenuButton "menu".
/// </summary>
public class LevelWindow : DisplayObjectContainer
{
	public GameScoreScript LevelNum;
	public SimpleButton OkButton;
	public SimpleButton MenuButton;

	private readonly string closeHandler;
	private readonly string okWord;

	public LevelWindow(string closeHandler, string okWord)
	{
		this.closeHandler = closeHandler;
		this.okWord = okWord;
	}

	public void init(int level)
	{
		SetFlashPostion(CoordinateSystem.Flash_DesignWidth / 2, CoordinateSystem.Flash_DesignHeight / 2);
		LevelNum.init();
		LevelNum.setNumber(level);
		OkButton.addEventListener(MouseEvent.MOUSE_UP, OkHandle);
		MenuButton.addEventListener(MouseEvent.MOUSE_UP, MenuHandle);
	}

	private void OkHandle()
	{
		SendMessageUpwards(closeHandler, okWord);
	}

	private void MenuHandle()
	{
		SendMessageUpwards(closeHandler, "menu");
	}
}

/// <summary>The pause window: OkButton resumes the game.</summary>
public class PausedWin : LevelWindow
{
	public PausedWin() : base("ClosePausedWinhandle", "resume")
	{
	}
}

/// <summary>The level-complete window: OkButton goes on to the next level.</summary>
public class LevelUp : LevelWindow
{
	public LevelUp() : base("CloseLevelUphandle", "next")
	{
	}
}

/// <summary>The game-over window: OkButton starts again from level 1.</summary>
public class GameOver : LevelWindow
{
	public GameOver() : base("CloseGameOverhandle", "again")
	{
	}
}
