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

		public void playUISE(string name)
		{
			GameObject se = new GameObject(name);
			se.transform.parent = transform;
			Destroy(se, UISETime);
		}
	}
}
