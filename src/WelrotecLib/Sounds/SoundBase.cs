using System.Collections.Generic;
using UnityEngine;

namespace WelrotecLib.Sounds
{
	/// <summary>
	/// Keeps when each sound id last played. A timed request for an id (wait seconds) may play only
	/// once that much time has passed since the id last played.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class SoundBase : MonoBehaviour
	{
		public bool deleted;
		private Dictionary<int, float> lastPlayed = new Dictionary<int, float>();

		public void PlaySound(int SoundId, float v = 1, float wait = 0, float delay = 0)
		{
			lastPlayed[SoundId] = Time.time + delay;
		}

		public bool CheckSoundById(int SoundId, float v, float wait, float delay)
		{
			float last;
			return !lastPlayed.TryGetValue(SoundId, out last) || Time.time + delay - last >= wait;
		}

		/// <summary>Forgets the id, so its next request plays at once.</summary>
		public void StopSound(int SoundId)
		{
			lastPlayed.Remove(SoundId);
		}

		public void Dispose()
		{
			deleted = true;
			lastPlayed.Clear();
		}
	}
}
