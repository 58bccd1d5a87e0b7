using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A unit's model shown in the UI. The model art is not part of this source, so the model is a
	/// placeholder object of the model's name.
	/// </summary>
	public class UnitView : MonoBehaviour
	{
		/// <summary>
		/// How long the hit flash lasts.
		/// </summary>
		public const float AttackedFlashTime = 0.2f;

		/// <summary>
		/// Flashes the model as if hit: a placeholder effect on it for AttackedFlashTime.
		/// </summary>
		public void playAttackedMaterialAni()
		{
			MonoSingleton<EffectMng>.Instance.genEffect("attacked_flash", Vector3.zero, Quaternion.identity, transform, AttackedFlashTime);
		}
	}

	public class PanelModelView : MonoBehaviour
	{
		public UnitView m_unitView { get; private set; }

		public Transform m_cacheTrans
		{
			get { return transform; }
		}

		/// <summary>
		/// Shows the model; the animation to play (none for an empty name) has no art here.
		/// </summary>
		public void setNormalData(string modelID, string animation)
		{
			if (m_unitView != null && m_unitView.name == modelID)
			{
				return;
			}
			clear();
			m_unitView = new GameObject(modelID).AddComponent<UnitView>();
			m_unitView.transform.parent = m_cacheTrans;
		}

		public void clear()
		{
			if (m_unitView != null)
			{
				Destroy(m_unitView.gameObject);
			}
			m_unitView = null;
		}
	}
}
