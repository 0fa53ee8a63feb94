using System.Collections;
using UnityEngine;
using Welrotec.Core.Tweens;

namespace Welrotec.Core.Display
{
	/// <summary>
	/// Starts tweens on display objects. Keys: x, y (the end place in pixels), time (seconds),
	/// oncomplete (a method name) and oncompletetarget (the GameObject that gets it).
	/// </summary>
	public class uTween
	{
		public static void MoveTo(DisplayObject target, Hashtable args)
		{
			target.gameObject.AddComponent<Tween>().Init(target, args);
		}

		/// <summary>A Hashtable from name, value pairs.</summary>
		public static Hashtable Hash(params object[] args)
		{
			Hashtable hash = new Hashtable();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				hash.Add(args[i], args[i + 1]);
			}
			return hash;
		}
	}

	/// <summary>
	/// Calls a method by name on a target, when the target has it.
	/// </summary>
	public class ReflectionHolder
	{
		public static object doReflection(System.Type type, object target, System.Type[] types, string methodName, object[] args)
		{
			System.Reflection.MethodInfo method = (type ?? target.GetType()).GetMethod(methodName, types ?? System.Type.EmptyTypes);
			return method == null ? null : method.Invoke(target, args);
		}
	}

	/// <summary>
	/// The floating ad: shown at the place ShowFlowAds gives, in pixels.
	/// </summary>
	public class FlowAds : DisplayObject
	{
		public void ShowFlowAds(float x, float y)
		{
			SetFlashPostion(x, y);
			visible = true;
		}
	}
}
