using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The game's first object: its Awake creates the managers on it, so they live as long as
	/// the game.
	/// </summary>
	public class Main : MonoSingleton<Main>
	{
		protected override void Awake()
		{
			base.Awake();
			gameObject.AddComponent<EffectMng>();
		}

		public void quit()
		{
			Application.Quit();
		}
	}
}
