using System.Collections;
using UnityEngine;
using Welrotec.Core.Display;

namespace Welrotec.Core.Fonts
{
	/// <summary>
	/// A line of text drawn from a font's letter images. Para keys: offY (the text's y), fontWidth (a
	/// letter's width), rowWidth (wraps onto rows that wide), rowHeight, scale, sortLayer and sortId
	/// (the renderer's sorting), align (alignCenter puts the text's middle at x 0, else it starts there).
	/// </summary>
	public class ImageText : DisplayObjectContainer
	{
		public const string alignCenter = "center";

		public string fontName = string.Empty;
		public string text = string.Empty;
		public int rows;
		private float fontWidth = 16;

		public ImageText()
		{
		}

		public void Init(string fontName, string text, Hashtable para)
		{
			this.fontName = fontName;
			this.text = text;
			para = para ?? new Hashtable();
			fontWidth = para.ContainsKey("fontWidth") ? (float)para["fontWidth"] : fontWidth;
			float rowWidth = para.ContainsKey("rowWidth") ? (float)para["rowWidth"] : float.MaxValue;
			float rowHeight = para.ContainsKey("rowHeight") ? (float)para["rowHeight"] : fontWidth;
			if (para.ContainsKey("scale"))
			{
				scale = (float)para["scale"];
			}
			if (renderer != null && para.ContainsKey("sortLayer"))
			{
				renderer.sortingLayerName = (string)para["sortLayer"];
				renderer.sortingOrder = (int)para["sortId"];
			}
			float lineWidth = text.Length * fontWidth;
			rows = (int)Mathf.Max(1, Mathf.Ceil(lineWidth / rowWidth));
			SetSourceWidth(Mathf.Min(lineWidth, rowWidth));
			SetSourceHeight(rows * rowHeight);
			y = para.ContainsKey("offY") ? (float)para["offY"] : 0;
			x = (string)para["align"] == alignCenter ? 0 : width / 2;
		}

		/// <summary>The width of the text as shown.</summary>
		public float FontWidth
		{
			get { return width; }
		}
	}
}
