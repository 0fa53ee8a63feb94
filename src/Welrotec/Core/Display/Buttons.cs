namespace Welrotec.Core.Display
{
	/// <summary>
	/// A button: like any display object it raises MouseEvent.MOUSE_UP when released, unless
	/// mouseEnabled is off.
	/// </summary>
	public class SimpleButton : DisplayObjectContainer
	{
		public SimpleButton()
		{
		}
	}

	/// <summary>
	/// The buttons at the top of the pages; they behave as a SimpleButton.
	/// </summary>
	public class TweenButton : SimpleButton
	{
		public TweenButton()
		{
		}
	}
}
