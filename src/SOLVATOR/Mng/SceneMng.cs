using System.Collections;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// Changes scenes: closes what belongs to the scene being left, loads the engine scene of the
	/// SceneInfoTab row, then runs the row's entry script, which shows the scene's main screen.
	/// </summary>
	public class SceneMng : MonoSingleton<SceneMng>
	{
		public const int LoginSceneID = 1;

		public const int TownSceneID = 2;

		public const int SocialSoloSceneID = 3;

		public const int StoryMapSceneID = 1001;

		/// <summary>
		/// The scene entered last; 0 before the first.
		/// </summary>
		public int m_curSceneID;

		/// <summary>
		/// How long the screen takes to fade to black before a load, and back after it.
		/// </summary>
		public const float FadeTime = 0.3f;

		/// <summary>
		/// Loads the scene after delay seconds, behind a fade to black unless fade is false; it is
		/// entered on a later frame. A load asked for later replaces one still waiting.
		/// </summary>
		public void loadSceneAsync(int sceneID, float delay = 0f, bool fade = true)
		{
			StopAllCoroutines();
			StartCoroutine(loadScene(sceneID, delay, fade));
		}

		private IEnumerator loadScene(int sceneID, float delay, bool fade)
		{
			yield return delay > 0f ? new WaitForSeconds(delay) : null;
			if (fade)
			{
				IBaseUI<UIBlackFade>.simpleShow(null, null, FadeTime);
				yield return new WaitForSeconds(FadeTime);
			}
			SceneInfoTab info = MonoSingleton<ResTableMng>.Instance.getInfo<SceneInfoTab>(sceneID);
			UIMsgbox.hideForLoading();
			IBaseUIShareData.releaseSceneUI();
			Application.LoadLevel(info.name);
			yield return null;
			m_curSceneID = sceneID;
			MonoSingleton<CSLightMng>.Instance.enterScene(info.entryScript);
		}

		/// <summary>
		/// Leaves the game server and goes back to the login scene with no player data.
		/// </summary>
		public void returnLoginScene()
		{
			MonoSingleton<NetMng>.Instance.m_mainTcpSession.Disconnect();
			MonoSingleton<LocalMng>.Instance.Clear();
			loadSceneAsync(LoginSceneID);
		}
	}
}
