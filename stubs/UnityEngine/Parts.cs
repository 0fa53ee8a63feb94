// Stand-in for the Unity engine: not the engine, only the part of it that the game's scripts call.
// There is no renderer and no audio device: a renderer only keeps its settings and its material's
// texture, and a sound played is printed as a line.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		private Material ownMaterial;

		/// <summary>This renderer's own material, made on first use; a clone makes its own.</summary>
		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material()); }
		}
	}

	public class Material : Object
	{
		public Texture2D mainTexture;
	}

	/// <summary>A picture: it holds the image file's bytes as they came, not decoded.</summary>
	public class Texture2D : Object
	{
		public readonly byte[] bytes;

		public Texture2D(byte[] bytes)
		{
			this.bytes = bytes;
		}
	}

	public class BoxCollider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (!mute)
			{
				Console.WriteLine("sound: " + (clip == null ? "none" : clip.name));
			}
		}
	}
}
