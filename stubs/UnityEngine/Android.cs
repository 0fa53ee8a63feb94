// Stand-in for the Android device: not a device. Each call that the game makes on the Java side is
// printed as "android: Method(args)", and nothing comes back.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className)
		{
		}

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(fieldName);
		}
	}
}
