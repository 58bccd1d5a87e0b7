using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// An opponent offered in the arena: name, level, rank and power, and the challenge button;
	/// no opponent hides it.
	/// </summary>
	public class ItemPVP : MonoBehaviour
	{
		public UILabel m_labelName;

		public UILabel m_labelLevel;

		public UILabel m_labelRank;

		public UILabel m_labelPower;

		public TopInfo pvpTopInfo;

		public void setData(TopInfo info)
		{
			pvpTopInfo = info;
			gameObject.SetActive(info != null);
			if (info == null)
			{
				return;
			}
			m_labelName.text = info.name;
			m_labelLevel.text = string.Format("Lv.{0}", info.level);
			m_labelRank.text = string.Format("排名: {0}", info.rank);
			m_labelPower.text = string.Format("战斗力: {0}", info.power);
		}

		public void onClickChallenge()
		{
			IBaseUI<UITownPVP>.Instance.onChallenge(this);
		}
	}
}
