/*
 * Shows a target unit's portrait, level, name, HP and rage in a PVP panel, refreshed every frame.
 * Awake creates hidden fire effects under the portrait, the rage bar and each rage pip, and
 * registers the panel through IBaseUIShareData.regeditSceneReleaseUI. reset stores the unit passed
 * as arg1 and fills in the fixed labels. Update then reads the unit's attribute set to drive the
 * HP bar and label, the pips with their effects, and the rage bar. While the unit is in rage, the
 * bar shows one minus the rage buff's progress; otherwise it shows the fractional part of rage.
 */
using UnityEngine;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UIPlayerPVP")]
	public class UIPlayerPVP : IBaseUI<UIPlayerPVP>
	{
		public UISlider m_barHP;

		public UILabel m_labelHP;

		public UISprite m_photo;

		public UILabel m_labelLv;

		public UISlider m_barRage;

		public UILabel m_labelName;

		public UISprite[] m_imgRages;

		protected Transform m_photoEft;

		protected Transform m_barRageEft;

		/// <summary>
		/// One effect per pip image at the same index; Update walks both arrays together.
		/// </summary>
		protected Transform[] m_rageEfts;

		/// <summary>
		/// A null target hides the panel through alpha in Update; the panel is not deactivated.
		/// </summary>
		protected Unit m_targetUnit;

		protected override void Awake()
		{
			base.Awake();
			this.m_photoEft = EffectMng.Instance.genEffect("eft_ui_fire2", Vector3.zero, Quaternion.identity, this.m_photo.cachedTransform, -1f);
			this.m_photoEft.gameObject.SetActive(false);
			this.m_barRageEft = EffectMng.Instance.genEffect("eft_ui_fire4", Vector3.zero, Quaternion.identity, this.m_barRage.cachedTransform, -1f);
			this.m_barRageEft.gameObject.SetActive(false);
			int count = this.m_imgRages.Length;
			this.m_rageEfts = new Transform[count];
			for (int i = 0; i < count; i++)
			{
				this.m_rageEfts[i] = EffectMng.Instance.genEffect("eft_ui_fire3", Vector3.zero, Quaternion.identity, this.m_imgRages[i].cachedTransform, -1f);
				this.m_rageEfts[i].gameObject.SetActive(false);
			}
			IBaseUIShareData.regeditSceneReleaseUI(this);
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			// arg1 must be a Unit or null. With null, the labels keep the previous unit's text and
			// Update hides the panel.
			this.m_targetUnit = (Unit)arg1;
			if (this.m_targetUnit != null)
			{
				this.m_photo.spriteName = this.m_targetUnit.m_guiPhoto;
				this.m_labelLv.text = this.m_targetUnit.FinalAttrSet.level.ToString();
				this.m_labelName.text = this.m_targetUnit.name;
			}
		}

		protected override void Update()
		{
			base.Update();
			if (this.m_targetUnit == null)
			{
				this.m_uiWidget.alpha = 0f;
				return;
			}
			this.m_uiWidget.alpha = 1f;
			int curHP = this.m_targetUnit.FinalAttrSet.curHP;
			int maxHP = this.m_targetUnit.FinalAttrSet.maxHP;
			this.m_barHP.value = Util.progress(curHP, maxHP);
			this.m_labelHP.text = string.Format("{0}/{1}", curHP, maxHP);
			// Rage is counted in thousandths of a pip, and integer division keeps whole pips. For
			// example, curRage 2500 and maxRage 3000 show 3 pips with 2 lit.
			int maxRage = this.m_targetUnit.FinalAttrSet.maxRage / 1000;
			int curRage = this.m_targetUnit.FinalAttrSet.curRage / 1000;
			int i = 0;
			int count = this.m_imgRages.Length;
			while (i < count)
			{
				if (i < maxRage)
				{
					this.m_imgRages[i].gameObject.SetActive(true);
					this.m_rageEfts[i].gameObject.SetActive(i < curRage);
				}
				else
				{
					this.m_imgRages[i].gameObject.SetActive(false);
					this.m_rageEfts[i].gameObject.SetActive(i < curRage);
				}
				i++;
			}
			if (this.m_targetUnit.IsRage)
			{
				this.m_photoEft.gameObject.SetActive(true);
				this.m_barRageEft.gameObject.SetActive(true);
				this.m_barRage.value = 1f - this.m_targetUnit.getBuffProcess(UnitState.Rage);
				// The effect moves along x from 100 at bar value 0 to -100 at bar value 1.
				this.m_barRageEft.localPosition = new Vector3(100f - this.m_barRage.value * 200f, 0f, 0f);
			}
			else
			{
				// Outside rage, the bar shows progress toward the next pip, e.g. curRage 2500
				// gives 500 / 1000 = 0.5.
				this.m_barRage.value = this.m_targetUnit.FinalAttrSet.curRage % 1000 / 1000f;
				this.m_photoEft.gameObject.SetActive(false);
				this.m_barRageEft.gameObject.SetActive(false);
			}
		}
	}
}
