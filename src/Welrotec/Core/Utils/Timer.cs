using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Events;
using Event = Welrotec.Core.Events.Event;

namespace Welrotec.Core.Utils
{
	/// <summary>
	/// Counts game time. Type 2 ticks TIMER every frame for seconds, with the eased Percent in
	/// TimePara, then sends TIMER_COMPLETE. Type 1 waits seconds and sends TIMER, repeat times, then
	/// TIMER_COMPLETE with para["completePara"] as TimePara.
	/// </summary>
	public class Timer : Sprite
	{
		public const int TYPE_REPEAT = 1;
		public const int TYPE_TWEEN = 2;

		private int type;
		private float seconds;
		private int repeat;
		private Hashtable para;
		private float elapsed;
		private float delay;
		private int fired;

		public Timer()
		{
		}

		public void init(int type, float seconds, int repeat, Hashtable para)
		{
			this.type = type;
			this.seconds = seconds;
			this.repeat = repeat;
			this.para = para;
			reset();
		}

		public void start()
		{
			start(0);
		}

		/// <summary>Starts counting after delay seconds.</summary>
		public void start(float delay)
		{
			this.delay = delay;
			addEventListener(Event.ENTER_FRAME, tick);
		}

		/// <summary>Stops and goes back to the beginning.</summary>
		public void reset()
		{
			removeEventListener(Event.ENTER_FRAME, tick);
			elapsed = 0;
			fired = 0;
		}

		private void tick()
		{
			if (delay > 0.0001f)
			{
				delay -= Time.deltaTime;
				return;
			}
			elapsed += Time.deltaTime;
			if (type == TYPE_TWEEN)
			{
				float percent = Mathf.Min(1, elapsed / seconds);
				Hashtable timePara = new Hashtable();
				timePara.Add("Percent", ApplyEasing(0, 1, percent));
				dispatchEvent(TimerEvent.TIMER, new TimerEvent(timePara));
				if (percent >= 1)
				{
					complete();
				}
			}
			else if (elapsed + 0.0001f >= seconds)
			{
				elapsed = 0;
				fired++;
				dispatchEvent(TimerEvent.TIMER, new TimerEvent(para));
				if (fired >= repeat)
				{
					complete();
				}
			}
		}

		private void complete()
		{
			reset();
			Hashtable completePara = para == null ? null : para["completePara"] as Hashtable;
			dispatchEvent(TimerEvent.TIMER_COMPLETE, new TimerEvent(completePara));
		}
	}
}
