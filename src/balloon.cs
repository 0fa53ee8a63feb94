using System;
using Welrotec.Core.Display;
using Welrotec.Core.Events;

/// <summary>
/// One cell of the board: a balloon whose frame is its colour. A press on it goes to the page's
/// PressHandle; the release to ReleaseHandle when the pointer is still on it, else to
/// ReleaseoutHandle.
/// </summary>
public class balloon : MovieClip
{
	[UnityEngine.HideInInspector]
	public int myRow;
	[UnityEngine.HideInInspector]
	public int myCol;
	[UnityEngine.HideInInspector]
	public int myColour;
	[UnityEngine.HideInInspector]
	public bool haveChecked;
	[UnityEngine.HideInInspector]
	public bool tagMe;
	private int animFrame;

	public balloon()
	{
	}

	public void init()
	{
		// Frames 1 to 5 are the five colours.
		init(1, 5);
		addEventListener(MouseEvent.MOUSE_DOWN, pressHandle);
		addEventListener(MouseEvent.MOUSE_UP, releaseHandle);
	}

	public void gotoAndStop(int colour)
	{
		myColour = colour;
		base.gotoAndStop(colour);
	}

	private void pressHandle()
	{
		SendMessageUpwards("PressHandle", this);
	}

	private void releaseHandle()
	{
		// The balloon's x and y are its centre.
		if (Math.Abs(mouseX) < 23 && Math.Abs(mouseY) < 23)
		{
			SendMessageUpwards("ReleaseHandle");
		}
		else
		{
			SendMessageUpwards("ReleaseoutHandle", this);
		}
	}

	/// <summary>The highlight: the balloon swells and shrinks while its group can be popped.</summary>
	public void runAnim()
	{
		animFrame = 0;
		addEventListener(Event.ENTER_FRAME, animHandle);
	}

	public void stopAnim()
	{
		removeEventListener(Event.ENTER_FRAME, animHandle);
		scale = 1;
	}

	private void animHandle()
	{
		animFrame++;
		scale = 1 + 0.08f * (float)Math.Sin(animFrame * 0.4f);
	}

	public void Dispose()
	{
		clearEvents();
		base.Dispose();
	}
}
