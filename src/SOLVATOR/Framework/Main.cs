using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The game's first object: its Awake creates the managers on it, so they live as long as
	/// the game, then loads the login scene (with nothing on screen yet to fade).
	/// </summary>
	public class Main : MonoSingleton<Main>
	{
		protected override void Awake()
		{
			base.Awake();
			gameObject.AddComponent<ResTableMng>();
			gameObject.AddComponent<NetMng>();
			gameObject.AddComponent<LocalMng>();
			gameObject.AddComponent<SceneMng>();
			gameObject.AddComponent<CSLightMng>();
			gameObject.AddComponent<EffectMng>();
			gameObject.AddComponent<AudioMng>();
			// The settings apply to the managers above.
			gameObject.AddComponent<Config>();
			gameObject.AddComponent<PlatformMng>();
			MonoSingleton<SceneMng>.Instance.loadSceneAsync(SceneMng.LoginSceneID, 0f, false);
		}

		public void quit()
		{
			Application.Quit();
		}
	}
}
