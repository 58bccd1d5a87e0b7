using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// Plays effects. The effect art is not part of this source, so an effect is a placeholder
	/// object of the effect's name, standing where the effect would play for as long as it would.
	/// </summary>
	public class EffectMng : MonoSingleton<EffectMng>
	{
		/// <summary>
		/// How long a one-shot UI effect with no life time of its own stays.
		/// </summary>
		public const float UIEffectTime = 1f;

		/// <summary>
		/// A life time of zero or less keeps the effect until its parent goes.
		/// </summary>
		public Transform genEffect(string name, Vector3 localPos, Quaternion localRot, Transform parent, float lifeTime)
		{
			Transform eft = new GameObject(name).transform;
			eft.parent = parent;
			eft.localPosition = localPos;
			eft.localRotation = localRot;
			if (lifeTime > 0f)
			{
				Destroy(eft.gameObject, lifeTime);
			}
			return eft;
		}

		/// <summary>
		/// A one-shot effect on the UI; a scale above zero replaces the effect's own.
		/// </summary>
		public Transform playUIEffect(string name, Vector3 localPos, Transform parent = null, float lifeTime = -1f, float scale = -1f)
		{
			Transform eft = genEffect(name, localPos, Quaternion.identity, parent, lifeTime > 0f ? lifeTime : UIEffectTime);
			if (scale > 0f)
			{
				eft.localScale = Vector3.one * scale;
			}
			return eft;
		}
	}
}
