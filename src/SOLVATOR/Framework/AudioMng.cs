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

		private bool m_enableBG;

		/// <summary>
		/// Whether music plays; turning it off stops what plays.
		/// </summary>
		public bool EnableBG
		{
			get { return m_enableBG; }
			set
			{
				m_enableBG = value;
				if (!value)
				{
					CurBG = null;
				}
			}
		}

		/// <summary>
		/// Whether sounds play.
		/// </summary>
		public bool EnableSE { get; set; }

		/// <summary>
		/// The music playing; null for none.
		/// </summary>
		public string CurBG { get; private set; }

		/// <summary>
		/// Plays music (null stops it), while music is on.
		/// </summary>
		public void playBG(string name)
		{
			CurBG = EnableBG ? name : null;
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
