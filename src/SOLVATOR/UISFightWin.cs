/*
 * Plays the victory screen after a fight. reset stores the reward, hides every piece, fills the
 * star requirement labels from LocalMng, switches the audio and starts runWinAnimation. The
 * coroutine reveals the pieces in a fixed order: the win banner, then up to m_lastWinStarCount
 * stars, then the time, the centred reward slots and a digit-wise count-up of exp and money, then
 * the success flags picked by the digits of the score, and last the OK button. OnClickOK hands the
 * stored reward to LocalMng.
 */
using System.Collections;
using UnityEngine;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UISFightWin")]
	public class UISFightWin : IBaseUI<UISFightWin>
	{
		public UISprite m_imgWin;

		public UISprite[] m_imgStars;

		public Transform m_lightTrans;

		public UILabel m_costTime;

		public UILabel m_exp;

		public UILabel m_money;

		public GameObject m_groupItems;

		public ItemSlot[] m_itemSlots;

		public UILabel m_labelNoItem;

		public GameObject m_groupStar1;

		public UILabel m_star1Need;

		public UISprite m_star1SucFlag;

		public GameObject m_groupStar2;

		public UILabel m_star2Need;

		public UISprite m_star2SucFlag;

		public GameObject m_groupStar3;

		public UILabel m_star3Need;

		public UISprite m_star3SucFlag;

		public UIButton m_btnOK;

		protected MapDoneReward m_mapDoneReward;

		protected override void Awake()
		{
			base.Awake();
			IBaseUIShareData.regeditSceneReleaseUI(this);
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			// arg1 must be a MapDoneReward or null. A null reward is replaced by an empty one so
			// the coroutine can still read its fields.
			m_mapDoneReward = (MapDoneReward)arg1;
			if (m_mapDoneReward == null)
			{
				Debug.LogWarning("map reward is null.");
				m_mapDoneReward = new MapDoneReward();
			}
			// Everything starts hidden because the coroutine is the only thing that turns these
			// pieces back on.
			for (int i = 0; i < m_imgStars.Length; i++)
			{
				m_imgStars[i].gameObject.SetActive(false);
			}
			m_lightTrans.gameObject.SetActive(false);
			m_costTime.gameObject.SetActive(false);
			m_exp.gameObject.SetActive(false);
			m_money.gameObject.SetActive(false);
			m_groupItems.gameObject.SetActive(false);
			m_groupStar1.gameObject.SetActive(false);
			m_groupStar2.gameObject.SetActive(false);
			m_groupStar3.gameObject.SetActive(false);
			m_star1SucFlag.gameObject.SetActive(false);
			m_star2SucFlag.gameObject.SetActive(false);
			m_star3SucFlag.gameObject.SetActive(false);
			m_star1Need.text = MonoSingleton<LocalMng>.Instance.m_lastScore1Desc;
			m_star2Need.text = MonoSingleton<LocalMng>.Instance.m_lastScore2Desc;
			m_star3Need.text = MonoSingleton<LocalMng>.Instance.m_lastScore3Desc;
			m_btnOK.gameObject.SetActive(false);
			MonoSingleton<AudioMng>.Instance.playBG(null);
			MonoSingleton<AudioMng>.Instance.playUISE("win");
			StartCoroutine(runWinAnimation());
		}

		private IEnumerator runWinAnimation()
		{
			float winTime = 0.3f;
			// The resting scale is saved before the banner is blown up to 3x. ScaleTo then shrinks
			// it back to that scale, and the wait of the same length lets the bounce finish before
			// the stars start.
			Vector3 winOriScale = m_imgWin.cachedTransform.localScale;
			m_imgWin.cachedTransform.localScale = new Vector3(3f, 3f, 1f);
			iTween.ScaleTo(m_imgWin.gameObject, iTween.Hash("islocal", true, "scale", winOriScale, "time", winTime, "easetype", iTween.EaseType.easeInBounce));
			yield return new WaitForSeconds(winTime);
			float starTime = 0.3f;
			int starCount = MonoSingleton<LocalMng>.Instance.m_lastWinStarCount;
			int i = 0;
			int len = m_imgStars.Length;
			// Stars shown are the smaller of the sprite count and starCount. For example, a
			// starCount of 2 with 3 sprites shows two stars, and each one plays a sound and waits
			// 0.3 s.
			while (i < len)
			{
				if (i >= starCount)
				{
					break;
				}
				UISprite star = m_imgStars[i];
				star.gameObject.SetActive(true);
				Vector3 starOriScale = star.cachedTransform.localScale;
				star.cachedTransform.localScale = new Vector3(3f, 3f, 1f);
				iTween.ScaleTo(star.gameObject, iTween.Hash("islocal", true, "scale", starOriScale, "time", starTime, "easetype", iTween.EaseType.easeInBounce));
				MonoSingleton<AudioMng>.Instance.playUISE("star_1");
				yield return new WaitForSeconds(starTime);
				i++;
			}
			m_lightTrans.gameObject.SetActive(true);
			m_costTime.gameObject.SetActive(true);
			m_exp.gameObject.SetActive(true);
			m_money.gameObject.SetActive(true);
			m_groupItems.gameObject.SetActive(true);
			m_groupStar1.gameObject.SetActive(true);
			m_groupStar2.gameObject.SetActive(true);
			m_groupStar3.gameObject.SetActive(true);
			// Seconds are shown as mm:ss, so 125 becomes "02:05".
			m_costTime.text = string.Format("{0:00}:{1:00}", MonoSingleton<LocalMng>.Instance.m_lastWinCostTime / 60, MonoSingleton<LocalMng>.Instance.m_lastWinCostTime % 60);
			int itemCount = (m_mapDoneReward.rewardItems != null) ? m_mapDoneReward.rewardItems.Count : 0;
			itemCount = Mathf.Min(m_itemSlots.Length, itemCount);
			int startX = 0;
			// Slots sit 100 apart and are centred on zero. With 3 items, startX is -100, giving
			// slots at -100, 0 and 100. With 4 items, startX is -(200-50) = -150, giving slots at
			// -150, -50, 50 and 150.
			if (itemCount % 2 != 0)
			{
				startX -= itemCount / 2 * 100;
			}
			else
			{
				startX -= itemCount / 2 * 100 - 50;
			}
			for (i = 0; i < m_itemSlots.Length; i++)
			{
				if (i < itemCount)
				{
					m_itemSlots[i].setData(m_mapDoneReward.rewardItems[i]);
					m_itemSlots[i].cacheTrans.localPosition = new Vector3(startX + i * 100, 0f, 0f);
				}
				else
				{
					// Slots beyond the reward count get null data; only the filled slots are
					// moved.
					m_itemSlots[i].setData(null);
				}
			}
			m_labelNoItem.gameObject.SetActive(itemCount == 0);
			float numTime = 0.05f;
			uint remain = 0u;
			uint val = 0u;
			uint scrollExp = 0u;
			uint scrollMoney = 0u;
			// On each tick, the displayed value grows by the place value of the lowest nonzero
			// digit of what remains. For exp 123, remain 123 gives +1 three times, then remain 120
			// gives +10 twice, then remain 100 gives +100 once. That makes six ticks, equal to the
			// digit sum. A finished counter has remain 0, so val stays 0 and it stops growing
			// while the other counter finishes.
			while (true)
			{
				// scrollExp never passes the reward, so this unsigned subtraction cannot wrap.
				remain = m_mapDoneReward.exp - scrollExp;
				val = 0u;
				while (remain > 0)
				{
					val = ((val == 0) ? 1u : (val * 10));
					if (remain % 10 != 0)
					{
						break;
					}
					remain /= 10u;
				}
				scrollExp += val;
				remain = m_mapDoneReward.money - scrollMoney;
				val = 0u;
				while (remain > 0)
				{
					val = ((val == 0) ? 1u : (val * 10));
					if (remain % 10 != 0)
					{
						break;
					}
					remain /= 10u;
				}
				scrollMoney += val;
				m_exp.text = scrollExp.ToString();
				m_money.text = scrollMoney.ToString();
				if (scrollExp == m_mapDoneReward.exp && scrollMoney == m_mapDoneReward.money)
				{
					break;
				}
				MonoSingleton<AudioMng>.Instance.playUISE("coin");
				yield return new WaitForSeconds(numTime);
			}
			// Flag 1 always appears. Flags 2 and 3 are also scaled back to flag 1's resting scale.
			Vector3 sucFlagOriScale = m_star1SucFlag.cachedTransform.localScale;
			m_star1SucFlag.cachedTransform.localScale = new Vector3(3f, 3f, 1f);
			m_star1SucFlag.gameObject.SetActive(true);
			iTween.ScaleTo(m_star1SucFlag.gameObject, iTween.Hash("islocal", true, "scale", sucFlagOriScale, "time", starTime, "easetype", iTween.EaseType.easeInBounce));
			yield return new WaitForSeconds(starTime);
			// The tens digit of the score decides flag 2 and the units digit decides flag 3. For
			// example, a score of 110 shows flag 2 but not flag 3.
			if (MonoSingleton<LocalMng>.Instance.m_lastSFightScore % 100 / 10 > 0)
			{
				m_star2SucFlag.gameObject.SetActive(true);
				m_star2SucFlag.cachedTransform.localScale = new Vector3(3f, 3f, 1f);
				iTween.ScaleTo(m_star2SucFlag.gameObject, iTween.Hash("islocal", true, "scale", sucFlagOriScale, "time", starTime, "easetype", iTween.EaseType.easeInBounce));
				yield return new WaitForSeconds(starTime);
			}
			if (MonoSingleton<LocalMng>.Instance.m_lastSFightScore % 10 > 0)
			{
				m_star3SucFlag.gameObject.SetActive(true);
				m_star3SucFlag.cachedTransform.localScale = new Vector3(3f, 3f, 1f);
				iTween.ScaleTo(m_star3SucFlag.gameObject, iTween.Hash("islocal", true, "scale", sucFlagOriScale, "time", starTime, "easetype", iTween.EaseType.easeInBounce));
				yield return new WaitForSeconds(starTime);
			}
			m_btnOK.gameObject.SetActive(true);
			yield return 0;
		}

		public void OnClickOK()
		{
			MonoSingleton<LocalMng>.Instance.processMapDoneReward(m_mapDoneReward);
		}
	}
}
