using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// Floating tips over every screen: each tip is a label that stays for TipTime seconds.
	/// </summary>
	public class UIFloatMng : IBaseUI<UIFloatMng>
	{
		public const float TipTime = 2f;

		public void genTopTip(string text, int fontSize = 24)
		{
			if (!isShow())
			{
				show(null, null, null);
			}
			UILabel tip = new GameObject("TopTip").AddComponent<UILabel>();
			tip.transform.parent = transform;
			tip.text = text;
			tip.fontSize = fontSize;
			Destroy(tip.gameObject, TipTime);
		}
	}
}
