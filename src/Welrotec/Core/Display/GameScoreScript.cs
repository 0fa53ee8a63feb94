using System.Collections;
using Welrotec.Core.Events;
using Event = Welrotec.Core.Events.Event;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// Shows a whole number. TweenToNumber counts the shown number up to the target, addNum a frame.
	/// </summary>
	public class GameScoreScript : DisplayObjectContainer
	{
		public int number;
		private int targetNumber;
		private int addNum = 1;

		public GameScoreScript()
		{
		}

		public void init()
		{
			setNumber(0);
		}

		public void setNumber(int n)
		{
			removeEventListener(Event.ENTER_FRAME, countUp);
			number = targetNumber = n;
		}

		/// <summary>Counts up to n (para "addNum": the step a frame, 1 without); a lower n shows at once.</summary>
		public void TweenToNumber(int n, Hashtable para)
		{
			if (n <= number)
			{
				setNumber(n);
				return;
			}
			targetNumber = n;
			addNum = para != null && para.ContainsKey("addNum") ? (int)para["addNum"] : 1;
			addEventListener(Event.ENTER_FRAME, countUp);
		}

		private void countUp()
		{
			number = number + addNum;
			if (number >= targetNumber)
			{
				setNumber(targetNumber);
			}
		}
	}
}
