/*
 * Tween contract: pick an easing function, then apply it between start and end.
 */
namespace Welrotec.Core.Display
{
	public interface IEaseTween
	{
			void GetEasingFunction ();
			float ApplyEasing(float start,float end,float value);
	}
}
