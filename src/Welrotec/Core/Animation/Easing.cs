using UnityEngine;

namespace Welrotec.Core.Animation
{
	/// <summary>
	/// The easing curves behind Sprite.EaseType: each maps progress from 0 to 1 onto start to end.
	/// The back curves overshoot by the usual 1.70158.
	/// </summary>
	public static class Easing
	{
		private const float back = 1.70158f;

		public static float linear(float start, float end, float value)
		{
			return start + (end - start) * value;
		}

		public static float easeOutBack(float start, float end, float value)
		{
			value = value - 1;
			return start + (end - start) * (value * value * ((back + 1) * value + back) + 1);
		}

		public static float easeInBack(float start, float end, float value)
		{
			return start + (end - start) * value * value * ((back + 1) * value - back);
		}
	}
}
