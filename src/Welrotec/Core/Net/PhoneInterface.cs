using System.Runtime.InteropServices;
using UnityEngine;

namespace Welrotec.Core.Net
{
	/// <summary>
	/// The bridge to the phone's own code: each call goes to the platform as a method name with its
	/// arguments.
	/// </summary>
	public abstract class PhoneInterface : MonoBehaviour
	{
		protected abstract void CallPlatform(string method, params object[] args);

		public void SaveLeveStarAndScore(int score, string star, string levelScore) { CallPlatform("SaveLeveStarAndScore", score, star, levelScore); }
		public void RequestGameData() { CallPlatform("RequestGameData"); }
		public void GetNetWorkState() { CallPlatform("GetNetWorkState"); }
		public void SubmitScoreAuto(int index) { CallPlatform("SubmitScoreAuto", index, GameData.getInstance().getHighScore(index), GameData.getInstance().leaderboardID[index]); }
		public void ShowLeaderBoard() { CallPlatform("ShowLeaderBoard"); }
		public void ShowMoreGame() { CallPlatform("ShowMoreGame"); }
		public void HideAd() { CallPlatform("HideAd"); }
		public void ShowAd() { CallPlatform("ShowAd"); }
		public void ShowInterstitial() { CallPlatform("ShowInterstitial"); }
		public void TostMessage(string message) { CallPlatform("TostMessage", message); }
		public void ShowWindows(string title, string content) { CallPlatform("ShowWindows", title, content); }
	}

	/// <summary>
	/// The Android bridge: calls go to the game's activity through AndroidJavaObject. The activity
	/// answers the package check by calling CheckPackageInfo on this object.
	/// </summary>
	public class AndroidInterface : PhoneInterface
	{
		private AndroidJavaObject activity;

		protected override void CallPlatform(string method, params object[] args)
		{
			if (activity == null)
			{
				activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			}
			activity.Call(method, args);
		}

		public void VerifyPackageId() { CallPlatform("VerifyPackageId"); }
		public void OpenStoreApp(string url) { CallPlatform("OpenStoreApp", url); }

		public void CheckPackageInfo(string package)
		{
			GameData.getInstance().CheckPackageInfo(package);
		}
	}

	/// <summary>
	/// The iPhone bridge: calls go to the app's native code, linked into the iPhone build.
	/// </summary>
	public class IphoneInterface : PhoneInterface
	{
		[DllImport("__Internal")]
		private static extern void _CallPlatform(string method, string args);

		protected override void CallPlatform(string method, params object[] args)
		{
			_CallPlatform(method, string.Join("|", args));
		}
	}
}
