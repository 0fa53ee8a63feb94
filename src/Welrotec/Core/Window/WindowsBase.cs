using System.Collections;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Event = Welrotec.Core.Events.Event;

namespace Welrotec.Core.Window
{
	/// <summary>
	/// A window that grows in with its easetype over the given frames, then calls its own WindowsIn;
	/// HideWindow shrinks it away the same way, then calls its own WindowsOut with the type.
	/// </summary>
	public class WindowsBase : Sprite
	{
		private int frames;
		private int frame;
		private bool hiding;
		private string hideType;

		public WindowsBase()
		{
		}

		/// <summary>Shows the window over the given frames (0: at once). No window passes a para.</summary>
		public void Init(int frames, Hashtable para)
		{
			this.frames = frames;
			hiding = false;
			Animate();
		}

		public void HideWindow(string type)
		{
			hideType = type;
			hiding = true;
			Animate();
		}

		private void Animate()
		{
			frame = 0;
			removeEventListener(Event.ENTER_FRAME, Step);
			if (frames <= 0)
			{
				Done();
				return;
			}
			scale = hiding ? 1 : 0;
			addEventListener(Event.ENTER_FRAME, Step);
		}

		private void Step()
		{
			frame++;
			float percent = (float)frame / frames;
			scale = hiding ? ApplyEasing(1, 0, percent) : ApplyEasing(0, 1, percent);
			if (frame >= frames)
			{
				removeEventListener(Event.ENTER_FRAME, Step);
				Done();
			}
		}

		private void Done()
		{
			scale = hiding ? 0 : 1;
			if (hiding)
			{
				SendMessage("WindowsOut", hideType);
			}
			else
			{
				SendMessage("WindowsIn");
			}
		}
	}
}
