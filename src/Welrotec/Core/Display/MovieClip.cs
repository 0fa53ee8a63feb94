using System.Collections;
using Welrotec.Core.Events;
using Event = Welrotec.Core.Events.Event;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// A display object whose art is one of the frames firstFrame to lastFrame. It stands on one frame,
	/// or plays through them one engine frame each (para "frameStep": frames to wait between steps),
	/// once or looping.
	/// </summary>
	public class MovieClip : DisplayObjectContainer
	{
		public int firstFrame = 1;
		public int lastFrame = 1;
		public int currentFrame = 1;
		private bool loop;
		private int frameStep = 1;
		private int waited;

		public MovieClip()
		{
		}

		public void init(int firstFrame, int lastFrame)
		{
			init(firstFrame, lastFrame, false, false, null);
		}

		public void init(int firstFrame, int lastFrame, bool play, bool loop, Hashtable para)
		{
			this.firstFrame = firstFrame;
			this.lastFrame = lastFrame;
			this.loop = loop;
			if (para != null && para.ContainsKey("frameStep"))
			{
				frameStep = (int)para["frameStep"];
			}
			currentFrame = firstFrame;
			if (play)
			{
				addEventListener(Event.ENTER_FRAME, nextFrame);
			}
		}

		/// <summary>Shows the frame and stops there.</summary>
		public void gotoAndStop(int frame)
		{
			removeEventListener(Event.ENTER_FRAME, nextFrame);
			currentFrame = frame;
		}

		private void nextFrame()
		{
			if (++waited < frameStep)
			{
				return;
			}
			waited = 0;
			if (currentFrame < lastFrame)
			{
				currentFrame++;
			}
			else if (loop)
			{
				currentFrame = firstFrame;
			}
			else
			{
				removeEventListener(Event.ENTER_FRAME, nextFrame);
			}
		}
	}
}
