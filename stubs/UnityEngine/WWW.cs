// Stand-in for the Unity engine: not the engine, only the part of it that the game's scripts call.
// A download is handed on to .NET's HttpClient.
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task<byte[]> request;

		public WWW(string url)
		{
			request = client.GetByteArrayAsync(url);
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		/// <summary>Empty until done, and when the download failed.</summary>
		public byte[] bytes
		{
			get { return request.IsCompletedSuccessfully ? request.Result : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		/// <summary>A texture that holds the downloaded bytes.</summary>
		public Texture2D texture
		{
			get { return new Texture2D(bytes); }
		}

		/// <summary>Null unless the download failed.</summary>
		public string error
		{
			get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; }
		}
	}
}
