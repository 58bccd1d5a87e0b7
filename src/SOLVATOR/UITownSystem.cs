/*
 * Shows a settings and profile screen. It displays the role's name, portrait, level and
 * experience, and mirrors the audio, graphics quality, bloom and shown-player-count options into
 * toggles and a slider. The option callbacks apply each change through Config at once but only set
 * m_hadChanged. hide then writes the config once if any change was made. The screen also sends
 * portrait changes to the server and has logout and return-to-role-select actions. LocalMng role
 * updates refresh the display through reset while the screen is shown.
 */
namespace SOLVATOR
{
    using System;
    using GameNet.Protocol;
    using UnityEngine;

    [AddComponentMenu("GUISingletons/UITownSystem")]
    public class UITownSystem : IBaseUI<UITownSystem>
    {
        public UILabel m_name;
        public UISprite m_photo;
        public UILabel m_lv;
        public UISlider m_expBar;
        public UILabel m_expNum;
        /// <summary>
        /// Expected to hold at least nine sprites; Awake names indices 0 to 8.
        /// </summary>
        public UISprite[] m_photos;
        public UIScrollView m_photoScrollView;
        public UIToggle m_toggleBG;
        public UIToggle m_toggleSE;
        public UIToggle m_toggleQLow;
        public UIToggle m_toggleQMid;
        public UIToggle m_toggleQMax;
        public UISlider m_showRoleCountBar;
        public UILabel m_showRoleCountNum;
        public UIToggle m_toggleImageEffectBloom;
        /// <summary>
        /// Set by any option callback that applied a change; cleared and acted on in hide so the
        /// config is written once per visit, not on every click.
        /// </summary>
        protected bool m_hadChanged;

        protected override void Awake()
        {
            base.Awake();
            // The first three portraits use consecutive numeric sprite names from 0x13a6; the
            // other six start a second run at 0x13c1 (i = 3 gives 0x13c1, i = 8 gives 0x13c6).
            for (int i = 0; i < 9; i++)
            {
                if (i < 3)
                {
                    // The names are numeric strings because onChangePhoto parses the clicked
                    // sprite's name back into a photo id.
                    this.m_photos[i].spriteName = (0x13a6 + i).ToString();
                }
                else
                {
                    this.m_photos[i].spriteName = ((0x13c1 + i) - 3).ToString();
                }
            }
            SOLVATOR.IBaseUIShareData.regeditSceneReleaseUI(this);
            SOLVATOR.MonoSingleton<LocalMng>.Instance.regeditListener(new LocalMng.OnSendLocalMsg(this.onSendLocalMsg));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (SOLVATOR.MonoSingleton<LocalMng>.HasInstance)
            {
                SOLVATOR.MonoSingleton<LocalMng>.Instance.releaseListener(new LocalMng.OnSendLocalMsg(this.onSendLocalMsg));
            }
        }

        /// <summary>
        /// arg3 true scrolls the portrait list back to the top. reset from role updates passes
        /// false so the list stays where it is.
        /// </summary>
        public override void reset(object arg1, object arg2, object arg3)
        {
            base.reset(arg1, arg2, arg3);
            RoleInfo roleInfo = SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo;
            this.m_name.text = roleInfo.formatName;
            this.m_photo.spriteName = roleInfo.photo;
            this.m_lv.text = string.Format("Lv.{0}", roleInfo.level);
            // The experience needed for the role's current level is the bar's denominator and also
            // the right-hand number of the text.
            this.m_expBar.value = Util.progress(roleInfo.exp.Value, SOLVATOR.MonoSingleton<LocalMng>.Instance.getLevelExp(roleInfo.level));
            this.m_expNum.text = string.Format("{0}/{1}", roleInfo.exp, SOLVATOR.MonoSingleton<LocalMng>.Instance.getLevelExp(roleInfo.level));
            // Only the portrait list scrolls back; the role-update path passes false so an open
            // list stays where it is.
            if (Convert.ToBoolean(arg3))
            {
                this.m_photoScrollView.InvalidateBounds();
                this.m_photoScrollView.SetDragAmount(0f, 0f, false);
            }
            this.m_toggleBG.value = SOLVATOR.MonoSingleton<AudioMng>.Instance.EnableBG;
            this.m_toggleSE.value = SOLVATOR.MonoSingleton<AudioMng>.Instance.EnableSE;
            // Quality levels 1 to 3 map to the three toggles; any other level leaves all three
            // off.
            this.m_toggleQLow.value = QualitySettings.GetQualityLevel() == 1;
            this.m_toggleQMid.value = QualitySettings.GetQualityLevel() == 2;
            this.m_toggleQMax.value = QualitySettings.GetQualityLevel() == 3;
            // The slider holds the current count as a fraction of m_townAoiMaxRoleCountMax;
            // onChangeShowRoleCount reverses this.
            this.m_showRoleCountBar.value = Util.progress(SOLVATOR.MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCount, SOLVATOR.MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCountMax);
            this.m_showRoleCountNum.text = string.Format("显示人数: {0}", SOLVATOR.MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCount);
            this.m_toggleImageEffectBloom.value = SOLVATOR.MonoSingleton<SceneCamera>.Instance.ImageEffectBloomEnable;
        }

        /// <summary>
        /// Writes the config only if something changed while the screen was open.
        /// </summary>
        public override void hide()
        {
            base.hide();
            if (this.m_hadChanged)
            {
                this.m_hadChanged = false;
                SOLVATOR.MonoSingleton<Config>.Instance.writeConfig();
            }
        }

        private void onSendLocalMsg(CMessage msg)
        {
            if (this.isShow())
            {
                switch (msg.m_protoBody.cmd)
                {
                    case CmdEnum.lRoleInfoUpdate:
                        this.reset(0, 0, false);
                        break;
                }
            }
        }

        public void onReturnLogin()
        {
            // Logging out is handed entirely to PlatformMng.
            SOLVATOR.MonoSingleton<PlatformMng>.Instance.LoginOut();
        }

        public void onReturnSelectRole()
        {
            // The steps run in this order: drop the chat connection and chat data, clear local
            // state except login, flag the return to role select, then load the login scene.
            SOLVATOR.MonoSingleton<NetMng>.Instance.m_chatTcpSession.Disconnect();
            SOLVATOR.MonoSingleton<ChatMng>.Instance.Clear();
            SOLVATOR.MonoSingleton<LocalMng>.Instance.clearWithoutLogin();
            SOLVATOR.MonoSingleton<LocalMng>.Instance.m_isReturnSelectRole = true;
            SOLVATOR.MonoSingleton<SceneMng>.Instance.loadSceneAsync(SceneMng.LoginSceneID, 0f, false);
        }

        public void onCheckBG()
        {
            SOLVATOR.MonoSingleton<Config>.Instance.applyBG(this.m_toggleBG.value, false);
            this.m_hadChanged = true;
        }

        public void onCheckSE()
        {
            SOLVATOR.MonoSingleton<Config>.Instance.applySE(this.m_toggleSE.value, false);
            this.m_hadChanged = true;
        }

        public void onCheckQLow()
        {
            if (this.m_toggleQLow.value)
            {
                // Quality toggles act only when switched on, as the paired off-event of the old
                // toggle would otherwise apply a second level.
                SOLVATOR.MonoSingleton<Config>.Instance.applyGraphicQuality(1, false);
                this.m_hadChanged = true;
            }
        }

        public void onCheckQMid()
        {
            if (this.m_toggleQMid.value)
            {
                SOLVATOR.MonoSingleton<Config>.Instance.applyGraphicQuality(2, false);
                this.m_hadChanged = true;
            }
        }

        public void onCheckQMax()
        {
            if (this.m_toggleQMax.value)
            {
                SOLVATOR.MonoSingleton<Config>.Instance.applyGraphicQuality(3, false);
                this.m_hadChanged = true;
            }
        }

        public void onCheckImageEffectBloom()
        {
            SOLVATOR.MonoSingleton<Config>.Instance.applyImageEffectBloom(this.m_toggleImageEffectBloom.value, false);
            this.m_hadChanged = true;
        }

        public void onChangePhoto(UISprite photo)
        {
            // The clicked sprite's numeric name is the photo id; the change is sent to the server,
            // and this screen refreshes when a role info update arrives.
            RoleInfo msg = new RoleInfo {
                photoID = int.Parse(photo.spriteName)
            };
            SOLVATOR.MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.ChangePhoto, msg);
        }

        public void onChangeShowRoleCount()
        {
            int oldCount = SOLVATOR.MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCount;
            // Maps the slider back to a count; with a max of 30, a value of 0.5 gives
            // RoundToInt(15) = 15.
            int newCount = Mathf.RoundToInt(this.m_showRoleCountBar.value * SOLVATOR.MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCountMax);
            SOLVATOR.MonoSingleton<Config>.Instance.applyShowRoleCount(newCount, false);
            // Config may keep the previous count, so the slider and label are only snapped and
            // marked changed when LocalMng's value actually moved.
            if (SOLVATOR.MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCount != oldCount)
            {
                // Re-setting the slider from the stored count snaps it to the exact step for that
                // whole number.
                this.m_showRoleCountBar.value = Util.progress(SOLVATOR.MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCount, SOLVATOR.MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCountMax);
                this.m_showRoleCountNum.text = string.Format("显示人数: {0}", SOLVATOR.MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCount);
                this.m_hadChanged = true;
            }
        }

        public void onClickAbout()
        {
            SOLVATOR.IBaseUI<UITownAbout>.simpleShow(null, null, null);
        }
    }
}
