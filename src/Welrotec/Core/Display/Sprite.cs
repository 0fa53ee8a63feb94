/*
 * Picks one of the Easing curves from easetype and applies it; ApplyEasing looks easetype up again
 * on every call, so changing it takes effect at once. For example, linear from 0 to 100 at 0.25
 * gives 25.
 */
using Welrotec.Core.Animation;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// A container that animates with an easing curve chosen by easetype.
	/// </summary>
	public class Sprite : DisplayObjectContainer, IEaseTween
	{
		public enum EaseType
		{
			linear,
			easeOutBack,
			easeInBack
		}

		public EaseType easetype = EaseType.linear;
		private EasingFunction easingFunction;

		public Sprite()
		{
		}

		public void GetEasingFunction()
		{
			switch (easetype)
			{
				case EaseType.easeOutBack: easingFunction = Easing.easeOutBack; break;
				case EaseType.easeInBack: easingFunction = Easing.easeInBack; break;
				// The linear case, and any value outside the enum, lands here.
				default: easingFunction = Easing.linear; break;
			}
		}

		public float ApplyEasing(float start, float end, float value)
		{
			GetEasingFunction();
			return easingFunction(start, end, value);
		}
	}
}
