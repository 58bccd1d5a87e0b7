/*
 * Shows the monthly sign-in rewards as a scrolling grid and sends the claim for a day.
 * loadRewardViews fills two static lists from a comma-separated table, with one reward and one VIP
 * value per data line. reset reads these lists by day index for as many days as the current server
 * month has. Update shows the up and down arrows from the scroll position, and a role info message
 * redraws the grid without scrolling.
 */
namespace SOLVATOR
{
    using System.IO;
    using System;
    using System.Collections.Generic;
    using GameNet.Protocol;

    [UnityEngine.AddComponentMenu("GUISingletons/UITownSignIn")]
    public class UITownSignIn: IBaseUI<UITownSignIn>
    {

        public UISprite m_bg;
        public UIGridDyn m_rewardGrid;
        public UIScrollView m_rewardGridScrollView;
        public UILabel m_labelDays;
        public UISprite m_imgUp;
        public UISprite m_imgDown;
        public UIPanel m_rulePanel;
        /// <summary>
        /// Built on first use by findUnGotSignInRewardItem and reused afterwards.
        /// </summary>
        static System.Predicate<UIGridDyn.ItemInfo> s_unGotRewardMatcher=null;
        /// <summary>
        /// Parallel to s_doubleNeedVIPs: index i belongs to day i + 1.
        /// </summary>
        private static List<CommonFlagData> s_rewardViews = new List<CommonFlagData>();
        private static List<int> s_doubleNeedVIPs = new List<int>();
        
        public static void loadRewardViews(StringReader reader)
        {
            s_rewardViews.Clear();
            s_doubleNeedVIPs.Clear();

            if(reader != null)
            {
                int iLine = 0;
                string line;
                // Empty lines and lines starting with '#' are skipped, but iLine still counts
                // them, so the logged number is the line's 1-based position in the text.
                while((line = reader.ReadLine()) != null)
                {
                    ++iLine;
                    if(line.Length > 0 && line[0] != '#')
                    {
                        try
                        {
                            // Column 1 is the reward and column 2 the VIP value; column 0 is not
                            // read. Both values are parsed before either list grows, so a line
                            // that fails adds to neither list and the two stay aligned, but every
                            // later row moves up one day.
                            string[] splits = line.Split(',');
                            int doubleNeedVIP = int.Parse(splits[2]);
                            s_rewardViews.Add(CommonFlagData.parseItem(splits[1]));
                            s_doubleNeedVIPs.Add(doubleNeedVIP);
                        }
                        catch(Exception e)
                        {
                            GameLog.error(LogChannel.Table, string.Format("loadTable(SignInTable) has wrong line({0}):{1}\n whole error info:{2}", iLine, line, e));
                        }
                    }
                }
                // A null reader leaves both lists empty.
                reader.Close();
            }
        }

        protected override void Awake()
        {
            base.Awake();

            // The rule panel stays hidden until onClickRule.
            m_rulePanel.gameObject.SetActive(false);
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
            
            bool bMoveRight = System.Convert.ToBoolean(arg3);
            // Grid items are drawn one depth above the background.
            int depthPlus = m_bg.depth + 1;

            // Server time is counted in seconds from the Unix epoch, so the month used is the UTC
            // month.
            System.DateTime now = System.DateTime.UnixEpoch;
            now = now.AddSeconds(MonoSingleton<NetMng>.Instance.CurServerTime32);
            // The number of days shown is the smaller of the table's row count and the month's
            // length. With 31 rows in a 30-day month, 30 entries are added; with fewer rows than
            // days, the later days are absent.
            int days = UnityEngine.Mathf.Min(s_rewardViews.Count, System.DateTime.DaysInMonth(now.Year, now.Month));
            m_rewardGrid.Clear();
            for(int i = 0; i < days; ++i)
            {
                // The key is the zero-based index; onClickItem turns an item's name back into a
                // day with int.Parse(name) + 1.
                m_rewardGrid.AddItem(i.ToString(), new GridDynItemSignIn(
                    s_rewardViews[i],
                    i + 1,
                    MonoSingleton<LocalMng>.Instance.getSignInGetFlag(i + 1),
                    s_doubleNeedVIPs[i],
                    depthPlus,
                    true,
                    this.gameObject,
                    "onClickItem",
                    "onSlotShow",
                    "onSlotHide"));
            }

            // Bounds are refreshed before the drag amount is set, so the scroll moves to the start
            // of the rebuilt content.
            if(bMoveRight)
            {
                m_rewardGridScrollView.InvalidateBounds();
                m_rewardGridScrollView.SetDragAmount(0f, 0f, false);
            }

            m_labelDays.text = string.Format("本月已累计登录 [00ff00]{0}[-] 天", MonoSingleton<LocalMng>.Instance.getSignInDays());
        }

        public ItemSignIn findUnGotSignInRewardItem()
        {
            // Matches the first shown entry whose signFlag is 1, the same value onClickItem treats
            // as claimable. Returns null when nothing matches or the matched entry has no game
            // object.
            if(s_unGotRewardMatcher==null)s_unGotRewardMatcher=(info)=>
            {
                if(info.IsShow())
                {
                    GridDynItemSignIn item = info.obj as GridDynItemSignIn;
                    if(item != null)
                    {
                        return item.signFlag == 1;
                    }
                }
                return false;
            };
            UIGridDyn.ItemInfo retinfo = m_rewardGrid.FindItemInfo(s_unGotRewardMatcher);
            if(retinfo != null && retinfo.itemGameObject != null)
            {
                return retinfo.itemGameObject.GetComponent<ItemSignIn>();
            }

            return null;
        }

        protected override void Update()
        {
            base.Update();

            float height, contentPosY, scale;
            UIGridDyn.CalculateScrollViewInfoY(m_rewardGridScrollView, out height, out contentPosY, out scale);

            // The distance height - contentPosY is split by scale into a part above and a part
            // below, and each arrow shows when its part exceeds half a cell. With a distance of
            // 200, scale 0.25 and cellHeight 100, the up part is 50 and stays hidden, while the
            // down part is 150 and shows.
            if(contentPosY < height)
            {
                float disUp = scale * (height - contentPosY);
                float disDown = (1f - scale) * (height - contentPosY);
                if(disUp > m_rewardGrid.cellHeight * 0.5f)
                {
                    m_imgUp.gameObject.SetActive(true);
                }
                else
                {
                    m_imgUp.gameObject.SetActive(false);
                }
                if(disDown > m_rewardGrid.cellHeight * 0.5f)
                {
                    m_imgDown.gameObject.SetActive(true);
                }
                else
                {
                    m_imgDown.gameObject.SetActive(false);
                }
            }
            else
            {
                m_imgUp.gameObject.SetActive(false);
                m_imgDown.gameObject.SetActive(false);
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
                    // Redraws without scrolling back.
                    this.reset(0, 0, false);
                    break;
            }
        }

        public void onClickItem(ItemSignIn item)
        {
            // Day 5 has index 4 in its name. With flag 1 the request sets bit 5, so getFlag is 32
            // and bit 0 is never used.
            int signDay = int.Parse(item.name) + 1;
            int signFlag = MonoSingleton<LocalMng>.Instance.getSignInGetFlag(signDay);
            if(signFlag == 1)
            {
                SignIn signin = new SignIn();
                signin.getFlag = 1u << signDay;
                MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.SignInInfo, signin);
            }
            else
            {
                // Any other flag previews the day's reward instead.
                IBaseUI<UIShow>.simpleShow(item.data.TempItem, null, 0);
            }
        }

        public void onClickRule()
        {
            m_rulePanel.gameObject.SetActive(true);
        }

        public void onCloseRule()
        {
            m_rulePanel.gameObject.SetActive(false);
        }
    }
}
