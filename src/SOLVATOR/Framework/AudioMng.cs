using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// Plays sounds. The sound clips are not part of this source, and there is no audio device,
	/// so a sound is a placeholder object of the clip's name, kept for as long as it plays.
	/// </summary>
	public class AudioMng : MonoSingleton<AudioMng>
	{
		/// <summary>
		/// How long a UI sound plays.
		/// </summary>
		public const float UISETime = 1f;

		/// <summary>
		/// Whether music plays.
		/// </summary>
		public bool EnableBG { get; set; }

		/// <summary>
		/// Whether sounds play.
		/// </summary>
		public bool EnableSE { get; set; }

		/// <summary>
		/// Plays music (null stops it), while music is on: with no audio device, nothing is heard.
		/// </summary>
		public void playBG(string name)
		{
		}

		/// <summary>
		/// Plays a UI sound for length seconds (UISETime for 0 or less), while sounds are on.
		/// </summary>
		public void playUISE(string name, float length = -1f)
		{
			if (!EnableSE)
			{
				return;
			}
			GameObject se = new GameObject(name);
			se.transform.parent = transform;
			Destroy(se, length > 0f ? length : UISETime);
		}
	}
}
