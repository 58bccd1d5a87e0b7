/*
 * Plays a town role's skill, sprite, title, settings, return and sign-in screens, pressing their
 * controls and reading back labels, local role data and the requests sent to game.server. Several
 * asserts index the request log directly; the first three entries come from entering the town, so
 * screen requests start at index 3. Some steps edit LocalMng data in place, such as a role level,
 * a sprite level or a title timeout, and RunUntil then waits for server replies to be applied.
 */
using System;
using System.IO;
using System.Linq;
using SOLVATOR;
using UnityEngine;
using Xunit;

public class RoleTests
{
    [Fact]
    public void SkillsShowTheirStagesMarkWhatCanBeRaisedAndAskToRaiseThem()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        UITownMain.Instance.onOpenSkillPanel();
        UITownSkill skill = UITownSkill.Instance;
        // Only the first two skills show the raise mark, and the selected skill shows all three
        // stage buttons.
        Assert.Equal(new[] { true, true, false, false, false }, skill.m_upSkills.Select(up => up.gameObject.activeSelf));
        Assert.True(skill.m_togJobFlags[1].gameObject.activeSelf);
        Assert.Equal(new[] { true, true, true }, skill.m_btnSkillStages.Select(b => b.gameObject.activeSelf));
        // The text for stage 2 gives the current stage and the next one on two lines.
        skill.onClickSkillStage(2);
        Assert.Equal("当前: 狂暴时伤害提升\n下级: 狂暴时伤害大幅提升", skill.m_labelViewSkillDesc.text);

        // SP3 needs level 15, shown in red, so its upgrade button is disabled and only its first
        // stage button shows.
        skill.onClickSkill(SkillIndex.SP3);
        Assert.Equal("魔神降临", skill.m_labelViewSkillName.text);
        Assert.Equal("[ff0000]学习等级: 15", skill.m_labelViewSkillNeed.text);
        Assert.False(skill.m_btnUpgrade.isEnabled);
        Assert.Equal(new[] { true, false, false }, skill.m_btnSkillStages.Select(b => b.gameObject.activeSelf));
        // SP5 is not open, and choosing it only raises a tip.
        skill.onClickSkill(SkillIndex.SP5);
        Assert.Equal(new[] { "[ff0000]该技能暂未开启" }, RunningGame.Tips());
        // A skill past the other vocation's last is its last.
        skill.onClickSkill(SkillIndex.SP4);
        EngineLoop.RunFrame();
        // The second vocation has no SP4, so its last skill is shown at Lv.1 and its third skill
        // label is empty; turning this tab on turns tab 0 off.
        skill.m_togJobs[1].value = true;
        Assert.Equal("影舞者技能", skill.m_title.text);
        Assert.Equal("Lv.1 分身术", skill.m_labelViewSkillName.text);
        Assert.Equal(string.Empty, skill.m_labelSkills[2].text);
        Assert.False(skill.m_togJobs[0].value);
        skill.m_togJobs[0].value = true;

        skill.onClickSkill(SkillIndex.SP2);
        // A single upgrade sends only the chosen skill, 1202, while upgrade all sends four ids in
        // one request.
        skill.onClickUpgrade();
        skill.onClickUpgradeAll();
        RunningGame.RunUntil(() => game.server.requests.Count(r => r.StartsWith("UpgradeSkill")) == 2);
        // Skip(3) passes over the requests made while entering the town.
        Assert.Equal(new[] { "UpgradeSkill {\"baseIDs\":[1202]}", "UpgradeSkill {\"baseIDs\":[1101,1202,1300,1401]}" }, game.server.requests.Skip(3));
        // The wait ends when the reply has set the second skill id to 1102, and the view then
        // shows Lv.3 with no level need.
        RunningGame.RunUntil(() => LocalMng.Instance.m_roleInfo.vocations[0].skillIDs[1] == 1102);
        Assert.Equal("Lv.3 裂地斩", skill.m_labelViewSkillName.text);
        Assert.Equal(string.Empty, skill.m_labelViewSkillNeed.text);
        // At level 20 the first skill's third level opens, with its three stages.
        LocalMng.Instance.m_roleInfo.vocations[0].level = 20;
        skill.onClickSkill(SkillIndex.SP1);
        // At level 20, raising SP1 reaches Lv.3, and all three stage buttons show again.
        skill.onClickUpgrade();
        RunningGame.RunUntil(() => skill.m_labelViewSkillName.text == "Lv.3 旋风斩");
        Assert.Equal(new[] { true, true, true }, skill.m_btnSkillStages.Select(b => b.gameObject.activeSelf));
    }

    [Fact]
    public void SpritesLevelUpWithTheStonesTheLevelNeedsAndTheShopListsOwnedOnesFirst()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        UITownMain.Instance.onOpenSpritePanel();
        EngineLoop.RunFrame();
        UITownSprite sprite = UITownSprite.Instance;
        // The chosen sprite is at Lv.5 with 250 of 500 experience, and each stat line shows its
        // gain at the next level.
        Assert.Equal("[ffff00]Lv.5[-] 250/500", sprite.m_groupInfoRightSingleAttrExpLabel.text);
        Assert.Equal("[ff7700](下级 +50)\n[ff7700](下级 +5)\n[ff7700](下级 +3)\n", sprite.m_groupInfoRightSingleAttrDescNext.text);
        // Three stones are spent; the results show 100 each, so 250 + 300 = 550 passes 500 and
        // leaves 50 of Lv.6's 600.
        sprite.onClickLevelOK();
        RunningGame.RunUntil(() => sprite.m_groupInfoRightSingleAttrExpLabel.text == "[ffff00]Lv.6[-] 50/600");
        // Requests 0 to 2 come from entering the town, so this level-up is entry 3.
        Assert.StartsWith("SpriteLevelUp {\"baseID\":1,", game.server.requests[3]);
        Assert.EndsWith("\"useStuffCount\":3}", game.server.requests[3]);
        // Two stones are left after the three spent.
        Assert.Equal(2, LocalMng.Instance.getBagItemCountByID(LocalMng.SpriteLevelUpStuffID));
        // The two stones left go towards the next level.
        sprite.onClickLevelOK();
        // The two stones add 200, taking 50 to 250 of 600 without a new level.
        RunningGame.RunUntil(() => sprite.m_groupInfoRightSingleAttrExpLabel.text == "[ffff00]Lv.6[-] 250/600");
        // A sprite's skill goes up every ten levels.
        LocalMng.Instance.getSpriteInfo(2).level = 29;
        // Paging to sprite 2 at level 29 shows skill Lv.3, as 29 / 10 = 2 steps above Lv.1.
        sprite.onClickPageDown();
        Assert.Equal("出战", sprite.m_groupInfoLeftFightLabel.text);
        Assert.Equal("Lv.3", sprite.m_groupInfoRightSingleAttrSkill.level.text);
        Assert.False(sprite.m_groupInfoRightSingleAttrOK.isEnabled);
        // The fight button sends SpriteFight as entry 5, after the two level-up requests at 3 and
        // 4.
        sprite.onClickSpriteBuyOrFight();
        RunningGame.RunUntil(() => sprite.m_groupInfoLeftFightLabel.text == "已出战");
        Assert.StartsWith("SpriteFight {\"baseID\":2,", game.server.requests[5]);

        LocalMng.Instance.getBagItemList().items.RemoveAll(item => item.baseID == LocalMng.SpriteLevelUpStuffID);
        // With every stone removed, leveling raises a not-enough tip instead of sending a request.
        sprite.onClickLevelOK();
        Assert.Equal(new[] { "[ff0000]精灵经验石不足" }, RunningGame.Tips());

        // The shop tab turns off the own-sprite tab and hides the experience line; the owned
        // sprite is listed first and marked as bought.
        sprite.m_toggles[1].value = true;
        Assert.False(sprite.m_toggles[0].value || sprite.m_groupInfoRightSingleAttrExpLabel.gameObject.activeInHierarchy);
        Assert.Equal(new[] { "冰霜精灵", "火焰精灵", "雷电精灵" }, RunningGame.Shown<ItemSprite>(sprite.m_groupSpriteListScrollView.panel.cachedTransform).Select(i => i.m_labelName.text));
        Assert.Equal("已购买", sprite.m_groupInfoLeftFightLabel.text);
        // The third sprite is not owned and costs 800; after the buy reply its button is disabled
        // and its label reads as bought.
        sprite.onClickSpriteItem(RunningGame.Shown<ItemSprite>(sprite.m_groupSpriteListScrollView.panel.cachedTransform)[2]);
        Assert.True(sprite.m_groupInfoLeftFightBtn.isEnabled);
        Assert.Equal("800", sprite.m_groupInfoLeftBuyCost.text);
        sprite.onClickSpriteBuyOrFight();
        RunningGame.RunUntil(() => sprite.m_groupInfoLeftFightLabel.gameObject.activeSelf);
        Assert.Equal("已购买", sprite.m_groupInfoLeftFightLabel.text);
        Assert.False(sprite.m_groupInfoLeftFightBtn.isEnabled);

        // A role with no sprites is shown the shop.
        sprite.hide();
        // With the sprite list null, asking for the own-sprite tab opens the sprite shop list.
        LocalMng.Instance.m_roleInfo.spriteInfos = null;
        IBaseUI<UITownSprite>.simpleShow(null, UITownSprite.Tab.eMySprite, true);
        Assert.True(sprite.m_groupSpriteList.activeSelf);
    }

    [Fact]
    public void TitlesSortByKindAndPowerAndShowWhatTimeIsLeft()
    {
        // Outside UTC, as players are.
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        // ClearCachedData drops the cached local zone, so the TZ change takes effect before the
        // session starts.
        TimeZoneInfo.ClearCachedData();
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        uint now = RunningGame.ServerNow;
        // Title 4 gets 2 days, 3 hours and 60 seconds left, and its label shows only 2天3小时 without
        // the minute.
        LocalMng.Instance.m_roleInfo.titles.Find(t => t.baseID == 4).timeout = now + 2 * 86400 + 3 * 3600 + 60;
        IBaseUI<UITownTitle>.simpleShow(UITownTitle.Tab.all, null, true);
        EngineLoop.RunFrame();
        UITownTitle title = UITownTitle.Instance;
        ItemTitle[] items = RunningGame.Shown<ItemTitle>(title.m_ScrollView.panel.cachedTransform);
        // With all titles listed, the order is 2, 1, 3, 5, 4.
        Assert.Equal(new[] { 2, 1, 3, 5, 4 }, items.Select(i => i.titleTab.id));

        title.onClickItem(items[4]);
        Assert.Equal("2天3小时", title.m_txtTimeout.text);
        Assert.Equal("[00ff00]生命+300 攻击+10", title.m_txtAttr.text);
        Assert.Equal("活动期间完成首次充值\n限时30天", title.m_txtGainCond.text);
        Assert.True(title.m_btnDress.isEnabled);
        // Dress is enabled for an owned title; after the reply title 4 is current and the button
        // reads 佩戴中.
        title.onClickDress();
        RunningGame.RunUntil(() => LocalMng.Instance.m_roleInfo.curTitle.baseID == 4);
        Assert.Equal("佩戴中", title.m_txtDressBtn.text);

        LocalMng.Instance.m_roleInfo.titles.Find(t => t.baseID == 4).timeout = now + 5 * 3600 + 30 * 60 + 30;
        // A title the table does not hold is left out.
        LocalMng.Instance.m_roleInfo.titles.Add(new Title { baseID = 99 });
        // The gained tab turns off the all tab and lists 4 then 1, leaving out title 99; title 4
        // stays selected, and its new 5 h 30 min 30 s shows as 5小时30分.
        title.m_toggleGained.value = true;
        Assert.False(title.m_toggleAll.value);
        items = RunningGame.Shown<ItemTitle>(title.m_ScrollView.panel.cachedTransform);
        Assert.Equal(new[] { 4, 1 }, items.Select(i => i.titleTab.id));
        Assert.Equal("5小时30分", title.m_txtTimeout.text);
        title.onClickItem(items[1]);
        Assert.Equal("永久有效", title.m_txtTimeout.text);
    }

    [Fact]
    public void SettingsTakeEffectAreWrittenOnHideAndSurviveARestart()
    {
        using (RunningGame game = new RunningGame())
        {
            RunningGame.EnterTown();
            string config = Path.Combine(Application.persistentDataPath, "config.json");
            // The file as written on entering the town, kept to show that toggling alone does not
            // rewrite it.
            string written = File.ReadAllText(config);
            IBaseUI<UITownSystem>.simpleShow(0, 0, true);
            UITownSystem system = UITownSystem.Instance;
            EngineLoop.RunFrame();
            system.m_toggleBG.value = false;
            system.m_toggleQMid.value = true;
            // The quality toggles turn each other off: choosing low turns mid off and sets quality
            // level 1.
            system.m_toggleQLow.value = true;
            Assert.False(system.m_toggleQMid.value);
            system.m_toggleImageEffectBloom.value = true;
            // The bar at 0.5 shows a count of 15 roles.
            system.m_showRoleCountBar.value = 0.5f;
            Assert.False(AudioMng.Instance.EnableBG);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal("显示人数: 15", system.m_showRoleCountNum.text);
            Assert.Equal(written, File.ReadAllText(config));
            // Hiding the screen is what writes the file.
            system.hide();
            Assert.NotEqual(written, File.ReadAllText(config));

            system.onChangePhoto(system.m_photos[3]);
            // Picking photo 3 sends a change, and the reply sets the role photo to 5057.
            RunningGame.RunUntil(() => LocalMng.Instance.m_roleInfo.photo == "5057");
        }
        // Every engine object is destroyed to end the session, while the persistent data folder
        // and its config.json remain.
        foreach (GameObject go in EngineLoop.Objects.ToArray())
        {
            UnityEngine.Object.Destroy(go);
        }
        // The game starts again on the same device, with the same settings folder.
        QualitySettings.SetQualityLevel(0);
        // Quality is reset to 0 first, so level 1 after the new Main starts shows it came from the
        // file, as do the sound, bloom and role count settings.
        new GameObject("Main").AddComponent<SOLVATOR.Main>();
        Assert.False(AudioMng.Instance.EnableBG);
        Assert.True(AudioMng.Instance.EnableSE);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.True(SceneCamera.Instance.ImageEffectBloomEnable);
        Assert.Equal(15, LocalMng.Instance.m_townAoiMaxRoleCount);
    }

    [Fact]
    public void GoingBackToTheServerListKeepsTheLoginAndGoingBackToLoginLogsOut()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        IBaseUI<UITownSystem>.simpleShow(0, 0, true);
        // Returning to role selection goes back to the server list with no new SDK login, keeping
        // the account but clearing the role.
        UITownSystem.Instance.onReturnSelectRole();
        RunningGame.RunUntil(() => IBaseUI<UISelectServer>.isSimpleShow());
        Assert.False(IBaseUI<UILogin>.isSimpleShow());
        Assert.Single(UCGameSdk.calls, "login");
        Assert.NotEqual(string.Empty, NetMng.Instance.m_curLoginInfo.account);
        Assert.Equal(string.Empty, LocalMng.Instance.m_roleInfo.name);

        IBaseUI<UISelectServer>.Instance.onSelectOK();
        RunningGame.RunUntil(() => IBaseUI<UITownMain>.isSimpleShow());
        IBaseUI<UITownSystem>.simpleShow(0, 0, true);
        // Returning to login logs out of the SDK once.
        UITownSystem.Instance.onReturnLogin();
        Assert.Single(UCGameSdk.calls, "logout");
    }

    [Fact]
    public void SignInClaimsTheDayByItsBitAndABadTableLineMovesLaterDaysUp()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        IBaseUI<UITownSignIn>.simpleShow(0, 0, true);
        UITownSignIn signIn = UITownSignIn.Instance;
        // The wait ends once the reply fills in four days signed this month.
        RunningGame.RunUntil(() => signIn.m_labelDays.text == "本月已累计登录 [00ff00]4[-] 天");
        ItemSignIn[] days = RunningGame.Shown<ItemSignIn>(signIn.m_rewardGrid.transform);
        // The first five days carry flags 2, 2, 1, 1 and 0; claiming the day flagged 1 at index 2
        // turns it to 2.
        Assert.Equal(new[] { 2, 2, 1, 1, 0 }, days.Take(5).Select(d => d.data.signFlag));
        Assert.False(signIn.m_imgUp.gameObject.activeSelf);
        // Dragging to the end shows the up arrow and hides the down arrow.
        signIn.m_rewardGridScrollView.SetDragAmount(0f, 1f, false);
        EngineLoop.RunFrame();
        Assert.True(signIn.m_imgUp.gameObject.activeSelf);
        Assert.False(signIn.m_imgDown.gameObject.activeSelf);
        // The request's getFlag is 8 = 1 << 3 for the day at index 2, the third day.
        days[2].SendMessage("OnClick");
        RunningGame.RunUntil(() => RunningGame.Shown<ItemSignIn>(signIn.m_rewardGrid.transform)[2].data.signFlag == 2);
        Assert.Equal("SignInInfo {\"getFlag\":8,\"signDays\":0}", game.server.requests.Last());
        days = RunningGame.Shown<ItemSignIn>(signIn.m_rewardGrid.transform);
        // Clicking day 5, whose flag is 0, opens the reward's details instead of claiming it.
        days[4].SendMessage("OnClick");
        Assert.Equal("[ff9900]万能碎片[-]", UIShow.Instance.m_itemShowPanel1.m_labelName.text);

        // Each line is day, reward and doubleNeedVIP; the three day-2 lines are refused for a bad
        // reward, a missing column and a non-number, so the day-3 line becomes the second entry,
        // doubled from VIP 2.
        UITownSignIn.loadRewardViews(new StringReader("# day,reward,doubleNeedVIP\n1,eCoin*10,0\n2,oops,0\n2,201001*3\n2,201001*3,x\n3,201001*1,2\n"));
        IBaseUI<UITownSignIn>.simpleShow(0, 0, true);
        days = RunningGame.Shown<ItemSignIn>(signIn.m_rewardGrid.transform);
        Assert.Equal(2, days.Length);
        Assert.Equal("VIP2双倍", days[1].m_labelDouble.text);
    }
}
