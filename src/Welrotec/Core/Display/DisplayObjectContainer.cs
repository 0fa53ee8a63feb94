using UnityEngine;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// A display object that holds others. A child added with resetPosition true is placed at the
	/// container's origin, as a new piece; otherwise it keeps the place it has in its parent.
	/// </summary>
	public class DisplayObjectContainer : DisplayObject
	{
		public bool mouseChildren = true;

		public DisplayObjectContainer()
		{
		}

		public void addChild(DisplayObject child)
		{
			addChild(child, false);
		}

		public void addChild(DisplayObject child, bool resetPosition)
		{
			child.transform.SetParent(transform, false);
			if (resetPosition)
			{
				child.transform.localPosition = Vector3.zero;
			}
		}

		/// <summary>Leaves the display list and removes the object with all its children.</summary>
		public void Dispose()
		{
			base.Dispose();
			Destroy(gameObject);
		}
	}
}
