namespace Welrotec.Core.Display
{
	/// <summary>
	/// A container that moves itself up by half of what the screen cuts off the design.
	/// </summary>
	public class AdapteInterface : DisplayObjectContainer, IAdapte
	{
		public AdapteInterface()
		{
		}

		public void Adapte()
		{
			y = y - ScreenAdaptation.clip_flash_height / 2;
		}

		public void Adaptation()
		{
			Adapte();
		}
	}
}
