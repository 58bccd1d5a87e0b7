using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The camera that films the scene, following the unit the player controls, with its bloom
	/// image effect.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class SceneCamera : MonoSingleton<SceneCamera>
	{
		/// <summary>
		/// Whether the bloom effect is on. There is no renderer here, so it only records the choice.
		/// </summary>
		public bool ImageEffectBloomEnable { get; set; }

		private Unit m_ctrlUnit;

		/// <summary>
		/// The unit the player controls, which the camera follows; a change is told as lCtrlUnit.
		/// </summary>
		public Unit CtrlUnit
		{
			get { return m_ctrlUnit; }
			set
			{
				m_ctrlUnit = value;
				MonoSingleton<LocalMng>.Instance.sendLocalMsg(CmdEnum.lCtrlUnit);
			}
		}
	}
}
