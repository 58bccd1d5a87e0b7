/*
 * Shows a level-up popup naming the level at which the next feature arrives, then hides it after
 * three seconds. Awake registers the panel through IBaseUIShareData.regeditSceneReleaseUI. Each
 * reset picks a level, asks LocalMng for the next entry, formats the message and restarts the hide
 * timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// 升级完成弹出的提示面板
	/// </summary>
	[AddComponentMenu("GUISingletons/UILevelUp")]
	public class UILevelUp: IBaseUI<UILevelUp>
	{
		public UILabel m_txtTips;

		protected override void Awake ()
		{
			base.Awake ();
			IBaseUIShareData.regeditSceneReleaseUI (this);
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
		}

		public override void reset (object arg1, object arg2, object arg3)
		{
			base.reset (arg1, arg2, arg3);

			// Stays 1 when arg1 is null and no role info exists; a non-null arg1 must be a boxed
			// int or the cast throws.
			int nLevel = 1;
			if (null == arg1) {
                if (null != MonoSingleton<LocalMng>.Instance.m_roleInfo)
                {
                    nLevel = MonoSingleton<LocalMng>.Instance.m_roleInfo.level;
                } 
			} else {
                nLevel = (int)arg1;
			}
            
            string[] nextGuild = MonoSingleton<LocalMng>.Instance.getNextGuildInfo(nLevel);
            // With no next entry the panel hides at once and no timer starts.
            if (null == nextGuild)
            {
                this.hide();
                return;
            }

            // A leading "#" is stripped and selects the wording about being guided; otherwise the
            // feature is described as opening.
            if (nextGuild[1].StartsWith("#"))
            {
                m_txtTips.text = string.Format("[f0f040]勇者厉害哦，又升级了！\n继续战斗吧，在[00ff00]{0}[-]级[00ff00]{1}[-]功能将由我指引~[-]", nextGuild[0], nextGuild[1].Substring(1));
            }
            else
            {
                m_txtTips.text = string.Format("[f0f040]勇者厉害哦，又升级了！\n继续战斗吧，在[00ff00]{0}[-]级有[00ff00]{1}[-]功能开放哦![-]", nextGuild[0], nextGuild[1]);
            }

			// Stopping by name first keeps repeated resets from stacking timers, so the three
			// seconds count from the latest reset.
			StopCoroutine ("delayHideTaskTarget");
			StartCoroutine ("delayHideTaskTarget");
		}

		IEnumerator delayHideTaskTarget ()
		{
			yield return new WaitForSeconds (3.0f);
			hide ();
			yield return 0;
		}

		public void onHideScoreCond ()
		{

		}
	}
}
