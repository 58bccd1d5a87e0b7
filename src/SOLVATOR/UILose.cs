/*
 * Drives a lose screen: reset takes an amount from arg1 and shows it with a minus sign, or hides
 * the label when it isn't positive, then calls playBG with null and plays the "lose" sound.
 * OnClickOK loads the town scene asynchronously. Each guide handler clears CSLightMng's queued
 * script, adds one script string that opens a town panel when UITownMain.isSimpleShow() is true,
 * then leaves through OnClickOK.
 */
using UnityEngine;

namespace SOLVATOR
{
    [AddComponentMenu("GUISingletons/UILose")]
    public class UILose : IBaseUI<UILose>
    {
        public UILabel m_loseVipMoney;

        protected override void Awake()
        {
            base.Awake();
            IBaseUIShareData.regeditSceneReleaseUI(this);
        }

        public override void reset(object arg1, object arg2, object arg3)
        {
            // The base reset runs before the label and audio are touched.
            base.reset(arg1, arg2, arg3);
            // arg1 must be a boxed int, or the cast throws; zero or negative hides the label instead
            // of showing "-0".
            int castVipMoney = (int)arg1;
            if (castVipMoney > 0)
            {
                m_loseVipMoney.gameObject.SetActive(true);
                // For example, arg1 boxed as 150 sets the label to "-150".
                m_loseVipMoney.text = string.Format("-{0}", castVipMoney);
            }
            else
            {
                m_loseVipMoney.gameObject.SetActive(false);
            }
            // The background call comes before the lose sound is started.
            MonoSingleton<AudioMng>.Instance.playBG(null);
            MonoSingleton<AudioMng>.Instance.playUISE("lose");
        }

        public void OnClickOK()
        {
            // All six guide handlers below end by calling this method, so loading the town scene
            // is the one shared exit.
            MonoSingleton<SceneMng>.Instance.loadSceneAsync(SceneMng.TownSceneID);
        }

        #region 指引代码
        public void onGuideStrEquip()
        {
            // The order is clear, add, then load; the other handlers repeat it and differ only in
            // the panel method named in the script.
            MonoSingleton<CSLightMng>.Instance.clearPrevScript();
            MonoSingleton<CSLightMng>.Instance.addNextEntryPrevScript("if (UITownMain.isSimpleShow())UITownMain.Instance.onOpenEquipStrPanel();");
            OnClickOK();
        }
        public void onGuideStrGem()
        {
            MonoSingleton<CSLightMng>.Instance.clearPrevScript();
            MonoSingleton<CSLightMng>.Instance.addNextEntryPrevScript("if (UITownMain.isSimpleShow())UITownMain.Instance.onOpenPlayerGemPanel();");
            OnClickOK();
        }
        public void onGuideStrSkill()
        {
            MonoSingleton<CSLightMng>.Instance.clearPrevScript();
            MonoSingleton<CSLightMng>.Instance.addNextEntryPrevScript("if (UITownMain.isSimpleShow())UITownMain.Instance.onOpenSkillPanel();");
            OnClickOK();
        }
        public void onGuideDevil()
        {
            MonoSingleton<CSLightMng>.Instance.clearPrevScript();
            MonoSingleton<CSLightMng>.Instance.addNextEntryPrevScript("if (UITownMain.isSimpleShow())UITownMain.Instance.onOpenDevilPanel();");
            OnClickOK();
        }
        public void onGuideSprite()
        {
            MonoSingleton<CSLightMng>.Instance.clearPrevScript();
            MonoSingleton<CSLightMng>.Instance.addNextEntryPrevScript("if (UITownMain.isSimpleShow())UITownMain.Instance.onOpenSpritePanel();");
            OnClickOK();
        }
        public void onGuideEgg()
        {
            MonoSingleton<CSLightMng>.Instance.clearPrevScript();
            MonoSingleton<CSLightMng>.Instance.addNextEntryPrevScript("if (UITownMain.isSimpleShow())UITownMain.Instance.onOpenEggPanel();");
            OnClickOK();
        }
        #endregion
    }
}
