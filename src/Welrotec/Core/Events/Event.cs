using System.Collections;

namespace Welrotec.Core.Events
{
	/// <summary>
	/// What a listener that takes an event gets: the event's type and the data that the dispatcher passed.
	/// </summary>
	public class Event
	{
		public const string ENTER_FRAME = "enterFrame";

		public string type;
		public object target;
		public object data;

		public Event(string type, object target, object data)
		{
			this.type = type;
			this.target = target;
			this.data = data;
		}
	}

	/// <summary>
	/// Raised by a display object when the engine reports a press on it or the release of that press.
	/// </summary>
	public class MouseEvent
	{
		public const string MOUSE_DOWN = "mouseDown";
		public const string MOUSE_UP = "mouseUp";
	}

	/// <summary>
	/// Passed as the data of a Timer's events. TimePara holds Percent on each tick and the timer's
	/// completePara on completion.
	/// </summary>
	public class TimerEvent
	{
		public const string TIMER = "timer";
		public const string TIMER_COMPLETE = "timerComplete";

		public Hashtable TimePara;

		public TimerEvent(Hashtable TimePara)
		{
			this.TimePara = TimePara;
		}
	}

	/// <summary>
	/// Wraps one value for a dispatch.
	/// </summary>
	public class EventData
	{
		public object data;

		public EventData(object data)
		{
			this.data = data;
		}
	}
}
