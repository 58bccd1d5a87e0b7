using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The camera that films the scene, with its bloom image effect.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class SceneCamera : MonoSingleton<SceneCamera>
	{
		/// <summary>
		/// Whether the bloom effect is on. There is no renderer here, so it only records the choice.
		/// </summary>
		public bool ImageEffectBloomEnable { get; set; }
	}
}
