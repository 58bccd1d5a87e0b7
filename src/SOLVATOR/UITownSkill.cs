/*
 * Shows the skills of one vocation, a stage picker for the viewed skill, and upgrade buttons.
 * Three fields hold the view: vocation index, skill index and stage. reset clamps all three in
 * that order and redraws everything, and every toggle, skill click, stage click and role info
 * update goes through it. Skill IDs come from the vocation's skillIDs list from index 1 on; a
 * skill's next level is the row at ID + 1, and its stage rows sit at ID plus 100000 times the
 * stage number. Upgrades are sent as lists of base skill IDs.
 */
namespace SOLVATOR
{
    using System.Collections.Generic;
    using GameNet.Protocol;

    [UnityEngine.AddComponentMenu("GUISingletons/UITownSkill")]
    public class UITownSkill: IBaseUI<UITownSkill>
    {
        public UILabel m_title;
        public UIToggle[] m_togJobs;
        public UISprite[] m_togJobBgs;
        public UISprite[] m_togJobFronts;
        public UISprite[] m_togJobFlags;
        public UIButton[] m_btnSkills;
        public UISprite[] m_upSkills;
        public UILabel[] m_labelSkills;
        public UIButton[] m_btnSkillStages;
        public UILabel[] m_labelSkillStages;
        public UILabel m_labelViewSkillName;
        public UILabel m_labelViewSkillDesc;
        public UILabel m_labelViewSkillNeed;
        public UIButton m_btnUpgrade;
        public UIButton m_btnUpgradeAll;
        public UISprite m_imgSelected;
        public UISprite m_imgSelected2;

        /// <summary>
        /// Index into the role's vocations; set only by reset, after clamping.
        /// </summary>
        protected int m_curVocDataIndex;
        /// <summary>
        /// Viewed skill, counted from SkillIndex.SP1.
        /// </summary>
        protected SkillIndex m_curViewSkillIndex = SkillIndex.SP1;
        /// <summary>
        /// Viewed stage, from 0 to CurViewSkillMaxStage - 1.
        /// </summary>
        protected int m_curViewSkillStage;
        /// <summary>
        /// Button effect created once by reset and afterwards only shown or hidden.
        /// </summary>
        protected UnityEngine.Transform m_eftBtnOK;
        protected VocationData CurVocData
        {
            // Indexes the list without a bound check; reset clamps m_curVocDataIndex before any
            // use.
            get{return MonoSingleton<LocalMng>.Instance.m_roleInfo.vocations[m_curVocDataIndex];}
        }
        protected int VocDataCount
        {
            // Zero when the role has no vocations list.
            get{return MonoSingleton<LocalMng>.Instance.m_roleInfo.vocations == null ? 0 : MonoSingleton<LocalMng>.Instance.m_roleInfo.vocations.Count;}
        }

        public int CurViewSkillID
        {
            get
            {
                // skillIDs[0] is not a button skill: SP1 maps to index 1, so SP1 + 2 reads
                // skillIDs[3].
                return this.CurVocData.skillIDs[(int)m_curViewSkillIndex - (int)SkillIndex.SP1 + 1];
            }
        }

        protected int CurViewSkillMaxStage
        {
            get
            {
                // The highest stage is found by probing the row at ID + 300000, then ID + 200000;
                // if neither is present the result is 1. Stage 1 at ID + 100000 is then expected
                // to exist, because resetSkillStageInfo reads it with getInfo.
                if(MonoSingleton<ResTableMng>.Instance.hasKey<SkillInfoTab>(this.CurViewSkillID + 300000))
                {
                    return 3;
                }
                if(MonoSingleton<ResTableMng>.Instance.hasKey<SkillInfoTab>(this.CurViewSkillID + 200000))
                {
                    return 2;
                }
                return 1;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            for(int i = 0, imax = m_btnSkills.Length; i < imax; ++i)
            {
                // Each skill button's first click delegate gets SkillIndex.SP1 + i as its argument
                // and each stage button gets its own index, so the bound method learns which
                // button was pressed.
                m_btnSkills[i].onClick[0].parameters[0] = new EventDelegate.Parameter(SkillIndex.SP1+i);
            }
            for(int i = 0, imax = m_btnSkillStages.Length; i < imax; ++i)
            {
                m_btnSkillStages[i].onClick[0].parameters[0] = new EventDelegate.Parameter(i);
            }

            IBaseUIShareData.regeditSceneReleaseUI(this);
            MonoSingleton<LocalMng>.Instance.regeditListener(this.onSendLocalMsg);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if(MonoSingleton<LocalMng>.HasInstance)
            {
                MonoSingleton<LocalMng>.Instance.releaseListener(this.onSendLocalMsg);
            }
        }

        public override void reset(object arg1, object arg2, object arg3)
        {
            base.reset(arg1, arg2, arg3);

            // Arguments are unboxed with (int), so callers pass ints or SkillIndex values. The
            // vocation is clamped first because the skill and stage limits depend on it, and the
            // stage is clamped last because CurViewSkillMaxStage depends on the clamped skill.
            m_curVocDataIndex = UnityEngine.Mathf.Clamp((int)arg1, 0, this.VocDataCount - 1);

            // Number of button skills, leaving out skillIDs[0]. The skill index is clamped into
            // the range SP1 to SP1 + skillCount - 1.
            int skillCount = this.CurVocData.skillIDs.Count - 1;
            m_curViewSkillIndex = (SkillIndex)UnityEngine.Mathf.Clamp((int)arg2, (int)SkillIndex.SP1, (int)SkillIndex.SP1 + skillCount - 1);
            m_curViewSkillStage = UnityEngine.Mathf.Clamp((int)arg3, 0, this.CurViewSkillMaxStage - 1);

            m_title.text = string.Format("{0}技能", this.CurVocData.name);

            // Stays true only if no shown skill has a next-level row whose learnLevel the vocation
            // has reached. Cost is not part of this test, so Upgrade All is enabled even when
            // nothing is affordable.
            bool bSkillMax = true;
            for(int i = 0, imax = m_btnSkills.Length; i < imax; ++i)
            {
                if(i < skillCount)
                {
                    int skillID = this.CurVocData.skillIDs[i + 1];
                    SkillInfoTab skillInfo = MonoSingleton<ResTableMng>.Instance.getInfo<SkillInfoTab>(skillID);
                    m_btnSkills[i].normalSprite = skillInfo.icon;
                    m_btnSkills[i].hoverSprite = skillInfo.icon;
                    m_btnSkills[i].pressedSprite = skillInfo.icon;

                    if(skillID == this.CurViewSkillID)
                    {
                        // The selection marker is moved under the viewed skill's button, and its
                        // local transform is reset so it sits on that button.
                        m_imgSelected.cachedTransform.parent = m_btnSkills[i].transform;
                        m_imgSelected.cachedTransform.localPosition = UnityEngine.Vector3.zero;
                        m_imgSelected.cachedTransform.localRotation = UnityEngine.Quaternion.identity;
                        m_imgSelected.cachedTransform.localScale = UnityEngine.Vector3.one;
                    }
                    
                    m_labelSkills[i].text = skillInfo.name;

                    SkillInfoTab nextSkillInfo;
                    // The up arrow needs both a reachable next level and an affordable learnCost;
                    // continue skips the hide that follows.
                    if(MonoSingleton<ResTableMng>.Instance.tryGetInfo<SkillInfoTab>(skillID + 1, out nextSkillInfo)
                        && nextSkillInfo.learnLevel <= this.CurVocData.level)
                    {
                        bSkillMax = false;

                        if(MonoSingleton<LocalMng>.Instance.checkCommonFlagDataCount(nextSkillInfo.learnCost))
                        {
                            m_upSkills[i].gameObject.SetActive(true);
                            continue;
                        }
                    }
                    m_upSkills[i].gameObject.SetActive(false);
                }
                else
                {
                    // Buttons past the vocation's skills show their disabled sprite with an empty
                    // label.
                    m_btnSkills[i].normalSprite = m_btnSkills[i].disabledSprite;
                    m_btnSkills[i].hoverSprite = m_btnSkills[i].disabledSprite;
                    m_btnSkills[i].pressedSprite = m_btnSkills[i].disabledSprite;
                    m_labelSkills[i].text = string.Empty;
                    m_upSkills[i].gameObject.SetActive(false);
                }
            }

            m_btnUpgradeAll.isEnabled = !bSkillMax;

            SkillInfoTab viewSkillInfo = MonoSingleton<ResTableMng>.Instance.getInfo<SkillInfoTab>(this.CurViewSkillID);
            // A level of 0 or less shows only the name; the second format ignores argument 0.
            if(viewSkillInfo.level > 0)
            {
                m_labelViewSkillName.text = string.Format("Lv.{0} {1}", viewSkillInfo.level, viewSkillInfo.name);
            }
            else
            {
                m_labelViewSkillName.text = string.Format("{1}", viewSkillInfo.level, viewSkillInfo.name);
            }
            
            // A row at ID + 1 means the viewed skill can still level up.
            if(MonoSingleton<ResTableMng>.Instance.hasKey<SkillInfoTab>(this.CurViewSkillID + 1))
            {
                SkillInfoTab nextViewSkillInfo = MonoSingleton<ResTableMng>.Instance.getInfo<SkillInfoTab>(this.CurViewSkillID + 1);

                // When the level is reached, Upgrade is enabled even if unaffordable, and the cost
                // text shows learnCost.Count in green or red by affordability. Below the level,
                // Upgrade is disabled and the required level is shown in red.
                if(this.CurVocData.level >= nextViewSkillInfo.learnLevel)
                {
                    m_btnUpgrade.isEnabled = true;	
                    m_labelViewSkillNeed.text = string.Format("{1}消耗金币: {0}", nextViewSkillInfo.learnCost.Count, MonoSingleton<LocalMng>.Instance.checkCommonFlagDataCount(nextViewSkillInfo.learnCost) ? "[00ff00]" : "[ff0000]");	
                }
                else
                {
                    m_btnUpgrade.isEnabled = false;
                    m_labelViewSkillNeed.text = string.Format("[ff0000]学习等级: {0}", nextViewSkillInfo.learnLevel);
                }

                // The effect is shown only when the upgrade is both learnable and affordable. The
                // effect is checked for null again after creation before it is used.
                if(this.CurVocData.level >= nextViewSkillInfo.learnLevel && MonoSingleton<LocalMng>.Instance.checkCommonFlagDataCount(nextViewSkillInfo.learnCost))
                {
                    if(m_eftBtnOK == null)
                    {
                        m_eftBtnOK = MonoSingleton<EffectMng>.Instance.genEffect("eft_ui_button_2", UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, m_btnUpgrade.transform, -1f);
                    }
                    if(m_eftBtnOK!=null)m_eftBtnOK.gameObject.SetActive(true);
                }
                else if(m_eftBtnOK!=null)
                {
                    m_eftBtnOK.gameObject.SetActive(false);
                }
            }
            else
            {
                // With no next row the skill is at its top level, so the cost text is cleared and
                // Upgrade is disabled.
                m_labelViewSkillNeed.text = string.Empty;
                m_btnUpgrade.isEnabled = false;

                if(m_eftBtnOK!=null)
                {
                    m_eftBtnOK.gameObject.SetActive(false);
                }
            }

            // Toggles and stage info read the fields set above, so they run last.
            this.resetToggles();
            this.resetSkillStageInfo();
        }

        private void resetToggles()
        {
            for(int i = 0, imax = m_togJobs.Length; i < imax; ++i)
            {
                // One toggle per vocation, and extra toggles are hidden. value is true only for
                // the current vocation.
                if(i < this.VocDataCount)
                {
                    m_togJobs[i].gameObject.SetActive(true);
                    m_togJobs[i].value = (m_curVocDataIndex == i);
                    VocationData vdata = MonoSingleton<LocalMng>.Instance.m_roleInfo.vocations[i];
                    // A vocation matching none of the three keeps whatever sprite the background
                    // already had.
                    if(vdata.vocation == (uint)LocalMng.EAccount.eWarrior)
                    {
                        m_togJobBgs[i].spriteName = "wa_label";
                    }
                    else if(vdata.vocation == (uint)LocalMng.EAccount.eArcher)
                    {
                        m_togJobBgs[i].spriteName = "ra_label";
                    }
                    else if(vdata.vocation == (uint)LocalMng.EAccount.eMaster)
                    {
                        m_togJobBgs[i].spriteName = "ga_label";
                    }
                    m_togJobFronts[i].spriteName = m_togJobBgs[i].spriteName;
                    // The flag shows on other vocations' toggles when hasCanUpgradeSkill finds a
                    // skill; the selected toggle never shows it.
                    m_togJobFlags[i].gameObject.SetActive(!m_togJobs[i].value && MonoSingleton<LocalMng>.Instance.hasCanUpgradeSkill(vdata, true) != SkillIndex.None);
                }
                else
                {
                    m_togJobs[i].gameObject.SetActive(false);
                }
            }
        }

        private void resetSkillStageInfo()
        {
            // Stage buttons are centred on a row at y 160: three sit at -200, 0 and 200, two at
            // -100 and 100, and one at 0.
            if(this.CurViewSkillMaxStage == 3)
            {
                m_btnSkillStages[0].gameObject.SetActive(true);
                m_btnSkillStages[1].gameObject.SetActive(true);
                m_btnSkillStages[2].gameObject.SetActive(true);
                m_btnSkillStages[0].transform.localPosition = new UnityEngine.Vector3(-200f, 160f, 0f);
                m_btnSkillStages[1].transform.localPosition = new UnityEngine.Vector3(0f, 160f, 0f);
                m_btnSkillStages[2].transform.localPosition = new UnityEngine.Vector3(200f, 160f, 0f);
            }
            else if(this.CurViewSkillMaxStage == 2)
            {
                m_btnSkillStages[0].gameObject.SetActive(true);
                m_btnSkillStages[1].gameObject.SetActive(true);
                m_btnSkillStages[2].gameObject.SetActive(false);
                m_btnSkillStages[0].transform.localPosition = new UnityEngine.Vector3(-100f, 160f, 0f);
                m_btnSkillStages[1].transform.localPosition = new UnityEngine.Vector3(100f, 160f, 0f);
            }
            else
            {
                m_btnSkillStages[0].gameObject.SetActive(true);
                m_btnSkillStages[1].gameObject.SetActive(false);
                m_btnSkillStages[2].gameObject.SetActive(false);
                m_btnSkillStages[0].transform.localPosition = new UnityEngine.Vector3(0f, 160f, 0f);
            }
            
            // Only the first CurViewSkillMaxStage buttons are filled; hidden ones keep their
            // previous icons and labels.
            for(int i = 0; i < this.CurViewSkillMaxStage; ++i)
            {
                // Stage i is the row at CurViewSkillID + 100000 * (i + 1); for skill 1203, stage 0
                // is 101203 and stage 2 is 301203.
                int skillID = this.CurViewSkillID + 100000 * (i + 1);
                SkillInfoTab skillInfo = MonoSingleton<ResTableMng>.Instance.getInfo<SkillInfoTab>(skillID);
                m_btnSkillStages[i].GetComponent<UISprite>().spriteName = skillInfo.icon;
                m_btnSkillStages[i].normalSprite = skillInfo.icon;
                m_btnSkillStages[i].hoverSprite = skillInfo.icon;
                m_btnSkillStages[i].pressedSprite = skillInfo.icon;
                
                m_labelSkillStages[i].text = skillInfo.name;

                // Only the selected stage moves the second marker and writes the description. The
                // stage clamp in reset keeps that index inside this loop, so the description is
                // always written.
                if(i == m_curViewSkillStage)
                {
                    m_imgSelected2.cachedTransform.parent = m_btnSkillStages[i].transform;
                    m_imgSelected2.cachedTransform.localPosition = UnityEngine.Vector3.zero;
                    m_imgSelected2.cachedTransform.localRotation = UnityEngine.Quaternion.identity;
                    m_imgSelected2.cachedTransform.localScale = UnityEngine.Vector3.one;

                    // With a next row at skillID + 1, both the current and next descriptions are
                    // shown; otherwise the current one is shown with a max-level mark.
                    if(MonoSingleton<ResTableMng>.Instance.hasKey<SkillInfoTab>(skillID + 1))
                    {
                        SkillInfoTab nextSkillInfo = MonoSingleton<ResTableMng>.Instance.getInfo<SkillInfoTab>(skillID + 1);
                        string view = string.Format("当前: {0}\n", skillInfo.desc);
                        view += string.Format("下级: {0}", nextSkillInfo.desc);
                        m_labelViewSkillDesc.text = view;
                    }
                    else
                    {
                        m_labelViewSkillDesc.text = string.Format("{0}\n[00ff00]已满级", skillInfo.desc);
                    }
                }
            }
        }

        private void onSendLocalMsg(CMessage msg)
        {
            if(!this.isShow())
            {
                return;
            }
            switch (msg.m_protoBody.cmd)
            {
                case CmdEnum.lRoleInfoUpdate:
                    // Redraws with the current selection kept; reset clamps again in case the
                    // lists have changed.
                    this.reset(m_curVocDataIndex, m_curViewSkillIndex, m_curViewSkillStage);
                    break;
                case CmdEnum.UpgradeSkill:
                    // An upgrade reply only plays the effect and sound; this message causes no
                    // redraw.
                    MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_tishen", new UnityEngine.Vector3(0f, 100f, 0f), null, -1f, -1f);
                    MonoSingleton<AudioMng>.Instance.playUISE("se_qianghua_2", -1f);
                    break;
            }
        }

        public void onChooseJob1()
        {
            // The check lets only a toggle that is now on redraw. The skill index is kept and the
            // stage goes back to 0.
            if(m_togJobs[0].value)
            {
                this.reset(0, m_curViewSkillIndex, 0);
            }
        }

        public void onChooseJob2()
        {
            if(m_togJobs[1].value)
            {
                this.reset(1, m_curViewSkillIndex, 0);
            }
        }

        public void onChooseJob3()
        {
            if(m_togJobs[2].value)
            {
                this.reset(2, m_curViewSkillIndex, 0);
            }
        }

        public void onClickUpgrade()
        {
            SkillList sidlist = new SkillList();
            sidlist.baseIDs = new List<int>();
            // Sends the base skill ID, not a stage row ID.
            sidlist.baseIDs.Add(this.CurViewSkillID);
            MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.UpgradeSkill, sidlist);
        }
        
        public void onClickUpgradeAll()
        {
            SkillList sidlist = new SkillList();
            sidlist.baseIDs = new List<int>();
            // Sends every button skill from index 1 on, whether or not it can be raised now.
            for(int i = 1; i < this.CurVocData.skillIDs.Count; ++i)
            {
                sidlist.baseIDs.Add(this.CurVocData.skillIDs[i]);
            }
            MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.UpgradeSkill, sidlist);
        }

        public void onClickSkill(SkillIndex skillIndex)
        {
            // Indices past the vocation's skills show a red top tip and keep the current view; any
            // other index is viewed from stage 0.
            if((int)skillIndex >= (int)SkillIndex.SP1 + this.CurVocData.skillIDs.Count - 1)
            {
                IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]该技能暂未开启", 28);
                return;
            }
            this.reset(m_curVocDataIndex, skillIndex, 0);
        }

        public void onClickSkillStage(int stage)
        {
            // An out-of-range stage is clamped by reset.
            this.reset(m_curVocDataIndex, m_curViewSkillIndex, stage);
        }
    }
}
