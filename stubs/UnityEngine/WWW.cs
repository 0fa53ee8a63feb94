// Stand-in for the Unity engine: not the engine, only the part of it that the game's scripts call.
// A download is handed on to .NET's HttpClient.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task<string> request;

		public WWW(string url)
		{
			request = client.GetStringAsync(url);
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		/// <summary>Empty until done, and when the download failed.</summary>
		public string text
		{
			get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; }
		}

		/// <summary>Null unless the download failed.</summary>
		public string error
		{
			get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; }
		}
	}
}
