using System.Collections;
using LitJson;
using UnityEngine;
using Welrotec.Core.Display;

namespace Welrotec.Core.Utils
{
	/// <summary>
	/// Reads a file over HTTP in the background. On success it sends EVENT_HTTP_LOCDCOMPLTE with the
	/// content (a JsonData for json, the text for txt); on failure EVENT_HTTP_ERROR.
	/// </summary>
	public class UHttp : DisplayObject
	{
		public const int txt = 0;
		public const int json = 1;
		public const string EVENT_HTTP_LOCDCOMPLTE = "http_loadcompleted";
		public const string EVENT_HTTP_ERROR = "http_error";

		private WWW request;
		private int type;
		private string file;
		private bool saveLocal;

		public UHttp()
		{
		}

		/// <summary>
		/// Reads host + file. With readLocal a copy saved before is used instead of the network; with
		/// saveLocal a download is saved for that.
		/// </summary>
		public void Read(string file, int type, bool saveLocal, bool readLocal, string host)
		{
			this.file = file;
			this.type = type;
			this.saveLocal = saveLocal;
			if (readLocal && PlayerPrefs.HasKey("http_" + file))
			{
				Completed(PlayerPrefs.GetString("http_" + file));
				return;
			}
			request = new WWW(host + file);
			StartCoroutine("Wait");
		}

		private IEnumerator Wait()
		{
			while (!request.isDone)
			{
				yield return null;
			}
			if (request.error != null)
			{
				dispatchEvent(EVENT_HTTP_ERROR, request.error);
			}
			else
			{
				if (saveLocal)
				{
					PlayerPrefs.SetString("http_" + file, request.text);
				}
				Completed(request.text);
			}
		}

		private void Completed(string text)
		{
			object content = text;
			if (type == json)
			{
				try
				{
					content = JsonMapper.ToObject(text);
				}
				catch (JsonException e)
				{
					dispatchEvent(EVENT_HTTP_ERROR, e.Message);
					return;
				}
			}
			dispatchEvent(EVENT_HTTP_LOCDCOMPLTE, content);
		}

		public void Dispose()
		{
			StopCoroutine("Wait");
			base.Dispose();
			Destroy(gameObject);
		}
	}
}
