using Welrotec.Core.Display;

namespace Welrotec.Core.Particle
{
	/// <summary>
	/// A firework effect prefab that a page can hold.
	/// </summary>
	public class FireCracker : DisplayObjectContainer
	{
		public FireCracker()
		{
		}
	}
}
