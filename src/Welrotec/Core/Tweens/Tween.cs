using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;

namespace Welrotec.Core.Tweens
{
	/// <summary>
	/// What uTween.MoveTo runs: moves a display object in a straight line to x, y over time seconds,
	/// then sends oncomplete to oncompletetarget and removes itself.
	/// </summary>
	public class Tween : MonoBehaviour
	{
		private DisplayObject target;
		private float fromX, fromY, toX, toY, time, elapsed;
		private string oncomplete;
		private GameObject oncompletetarget;

		public void Init(DisplayObject target, Hashtable args)
		{
			this.target = target;
			fromX = target.x;
			fromY = target.y;
			toX = args.ContainsKey("x") ? System.Convert.ToSingle(args["x"]) : fromX;
			toY = args.ContainsKey("y") ? System.Convert.ToSingle(args["y"]) : fromY;
			time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
			oncomplete = args["oncomplete"] as string;
			oncompletetarget = args["oncompletetarget"] as GameObject;
		}

		private void Update()
		{
			elapsed += Time.deltaTime;
			float t = time <= 0 ? 1 : Mathf.Min(1, elapsed / time);
			target.SetFlashPostion(fromX + (toX - fromX) * t, fromY + (toY - fromY) * t);
			if (t >= 1)
			{
				Destroy(this);
				if (oncomplete != null && oncompletetarget != null)
				{
					oncompletetarget.SendMessage(oncomplete);
				}
			}
		}
	}
}
