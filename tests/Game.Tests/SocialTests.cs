using System;
using System.Linq;
using SOLVATOR;
using UnityEngine;
using Xunit;

public class SocialTests
{
    /// <summary>
    /// Reads the names of the grid's active ItemSocial rows in child order, so assertions check
    /// both which friends are shown and their display order.
    /// </summary>
    private static string[] Friends(UITownSocial social)
    {
        return RunningGame.Shown<ItemSocial>(social.m_socialGrid.transform).Select(item => item.m_labelName.text).ToArray();
    }

    [Fact]
    public void FriendsSortOnlineFirstThenByLevelAndASearchAddsOne()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        IBaseUI<UITownSocial>.simpleShow(0, 0, true);
        UITownSocial social = UITownSocial.Instance;
        // The friend list is filled from the server's reply, so the test waits for both rows
        // before reading them.
        RunningGame.RunUntil(() => Friends(social).Length == 2);
        Assert.Equal(new[] { "疾风枪客", "月影" }, Friends(social));
        Assert.Equal("好友数量: [00ff00]2/50", social.m_labelSocialCount.text);

        // An empty search name is refused with a red tip, and no FriendRequest is sent for it.
        social.onSearchPlayer();
        Assert.Equal(new[] { "[ff0000]名称不能为空" }, RunningGame.Tips());
        social.m_inputSearchName.value = "喵了个咪";
        social.onSearchPlayer();
        // While the request is pending, a message box with no buttons is up; the reply closes it
        // and appends the found player as the third row.
        Assert.Equal(UIMsgbox.Style.NO_BTN, UIMsgbox.Instance.CurStyle);
        RunningGame.RunUntil(() => Friends(social).Length == 3);
        Assert.Equal(new[] { "疾风枪客", "月影", "喵了个咪" }, Friends(social));
        // The request body carries only the typed name; dbid, level and online keep their zero,
        // false defaults.
        Assert.Contains("FriendRequest {\"dbid\":0,\"name\":\"喵了个咪\",\"level\":0,\"online\":false}", game.server.requests);
        Assert.False(IBaseUI<UIMsgbox>.isSimpleShow());

        // Recommendations reuse the same grid, so it shrinks to one row; the count label is hidden
        // but keeps the text of the last friend count.
        social.onFriendRecommend();
        RunningGame.RunUntil(() => Friends(social).Length == 1);
        Assert.True(social.m_groupRecommends.activeSelf);
        Assert.False(social.m_labelSocialCount.gameObject.activeInHierarchy);
        Assert.Equal("好友数量: [00ff00]3/50", social.m_labelSocialCount.text);
    }

    [Fact]
    public void PlayerMenusOfferTheirActionsAndRunThem()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        // For this id the menu does not open at all.
        UIPlayerMenu.showMenu_1(10001, "剑圣无名");
        Assert.False(IBaseUI<UIPlayerMenu>.isSimpleShow());
        Action<uint, string>[] menus = { UIPlayerMenu.showMenu_1, UIPlayerMenu.showMenu_2, UIPlayerMenu.showMenu_3, UIPlayerMenu.showMenu_4, UIPlayerMenu.showMenu_5 };
        // Each of the five menu variants is shown for the same player, and its visible button
        // count is read: 4, 4, 5, 6 and 6.
        Assert.Equal(new[] { 4, 4, 5, 6, 6 }, menus.Select(menu =>
        {
            menu(20101, "疾风枪客");
            return UIPlayerMenu.Instance.m_btns.Count(b => b.gameObject.activeSelf);
        }));
        // The loop leaves menu 5 open, so slot 5 is its sixth button; clicking it and then slot 5
        // of menu 4 both send GuildAssistantUpdate for 20101, checked at the end.
        Assert.Equal("取消副会长", UIPlayerMenu.Instance.m_btns[5].GetComponentInChildren<UILabel>().text);
        UIPlayerMenu.Instance.onClickMenu(5);
        UIPlayerMenu.showMenu_4(20101, "疾风枪客");
        UIPlayerMenu.Instance.onClickMenu(5);
        UIPlayerMenu.showMenu_2(20102, "月影");
        UIPlayerMenu.Instance.onClickMenu(1);
        UIPlayerMenu.showMenu_1(20103, "喵了个咪");
        // Slot 2 of menu 1 opens the chat panel and sends nothing to the server.
        UIPlayerMenu.Instance.onClickMenu(2);
        Assert.True(IBaseUI<UIChat>.isSimpleShow());
        UIPlayerMenu.showMenu_1(20103, "喵了个咪");
        UIPlayerMenu.Instance.onClickMenu(0);
        RunningGame.RunUntil(() => IBaseUI<UITownPlayer>.isSimpleShow());

        UIPlayerMenu.showMenu_1(20101, "疾风枪客");
        // Slot 3 asks for the role's info and moves to the solo scene with it, so the level comes
        // from the server's reply.
        UIPlayerMenu.Instance.onClickMenu(3);
        RunningGame.RunUntil(() => SceneMng.Instance.m_curSceneID == SceneMng.SocialSoloSceneID);
        Assert.Equal(15, LocalMng.Instance.m_socialSoloRoleInfo.level);
        // Turns each request whose body has a dbid into "Name dbid": "GuildAssistantUpdate
        // {\"dbid\":20101,..." splits on " {" to give the name, and on "\"dbid\":" then ',' to
        // give 20101.
        string[] sent = game.server.requests.Where(r => r.Contains("\"dbid\":")).Select(r => r.Split(" {")[0] + " " + r.Split("\"dbid\":")[1].Split(',')[0]).ToArray();
        Assert.Equal(new[] { "GuildAssistantUpdate 20101", "GuildAssistantUpdate 20101", "FriendDel 20102", "OtherRoleInfo 20103", "OtherRoleInfo 20101" }, sent);
        Assert.Contains("\"guildMemberInfo\":null", game.server.requests.First(r => r.StartsWith("GuildAssistantUpdate")));
        Assert.Contains("\"guildMemberInfo\":{\"job\":1}", game.server.requests.Last(r => r.StartsWith("GuildAssistantUpdate")));
    }

    [Fact]
    public void ArenaGatesModesCoolsDownAndPricesExtraChallengesByTier()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        UITownMain.Instance.onOpenPVPPanel();
        UITownPVP pvp = UITownPVP.Instance;
        // Until a mode is picked, no opponent rows or rank label are shown.
        Assert.False(pvp.m_itemPVPs[0].gameObject.activeInHierarchy || pvp.m_labelMyRank.gameObject.activeInHierarchy);
        pvp.onClickMode2();
        Assert.Equal(new[] { "[ff0000]25级并完成前置引导后开放" }, RunningGame.Tips());
        pvp.onClickMode3();
        Assert.True(IBaseUI<UITownWorldCup>.isSimpleShow());

        // Sets the cooldown to end 125 seconds past the server clock; the label shows it as 02:05,
        // or 02:04 if a second passes before it is drawn.
        LocalMng.Instance.m_roleInfo.pvpNextTime = RunningGame.ServerNow + 125;
        pvp.onClickMode1();
        RunningGame.RunUntil(() => pvp.m_itemPVPs[2].gameObject.activeSelf);
        Assert.Equal("我的排名: [00ff00]40", pvp.m_labelMyRank.text);
        Assert.Matches(@"^挑战冷却: \[ff0000\]02:0[45]$", pvp.m_labelCD.text);
        Assert.True(pvp.m_btnClearCD.gameObject.activeInHierarchy);
        // Challenging while cooling down offers to clear the cooldown for 20 diamonds; confirming
        // sends PVPClearCD, and the reply hides the label and its button.
        pvp.onChallenge(pvp.m_itemPVPs[0]);
        Assert.Equal("是否要花费20钻马上冷却?", UIMsgbox.Instance.m_labelContent.text);
        UIMsgbox.Instance.onClickOK();
        RunningGame.RunUntil(() => !pvp.m_labelCD.gameObject.activeSelf);
        Assert.False(pvp.m_btnClearCD.gameObject.activeInHierarchy);

        LocalMng.Instance.m_roleInfo.pvpRemainCount = 0;
        // reset redraws mode 1 from the role info, so zero remaining shows the buy button and a
        // red 0/5.
        pvp.reset(1, 0, 0);
        Assert.True(pvp.m_btnBuyCount.gameObject.activeSelf);
        Assert.Equal("挑战次数: [ff0000]0/5", pvp.m_labelRemainCount.text);
        pvp.onChallenge(pvp.m_itemPVPs[0]);
        // The price is asked again once the store's purchases of the day arrive: two made, so the
        // third's tier.
        RunningGame.RunUntil(() => IBaseUI<UIMsgbox>.isSimpleShow() && UIMsgbox.Instance.m_labelContent.text.StartsWith("是否要花费50钻石"));
        UIMsgbox.Instance.onClickOK();
        // The challenge bought is one left, not an item.
        RunningGame.RunUntil(() => pvp.m_labelRemainCount.text == "挑战次数: [00ff00]1/5");
        Assert.False(pvp.m_btnBuyCount.gameObject.activeSelf);
        Assert.Equal(0, LocalMng.Instance.getBagItemCountByID(900011));
        pvp.reset(2, 0, 0);
        // With no count from the server yet, a challenge offers one for sale.
        LocalMng.Instance.m_roleInfo.pvpRemainCount2 = null;
        pvp.onChallenge(pvp.m_itemPVPs[0]);
        // In mode 2 the offered extra challenge costs 20 diamonds, not the tier price of mode 1.
        Assert.StartsWith("是否要花费20钻石", UIMsgbox.Instance.m_labelContent.text);
        UIMsgbox.Instance.onClickCancel();

        // A challenge is fought in the solo scene, against the opponent's role.
        pvp.reset(1, 0, 0);
        pvp.onChallenge(pvp.m_itemPVPs[0]);
        RunningGame.RunUntil(() => SceneMng.Instance.m_curSceneID == SceneMng.SocialSoloSceneID);
        Assert.Equal("疾风枪客", LocalMng.Instance.m_socialSoloRoleInfo.name);
        // && binds before ||, so the filter keeps every PVP request except PVPTargets, plus
        // StoreBuy. The single purchase and the single start show that the mode-2 offer cancelled
        // above sent nothing.
        Assert.Equal(new[] { "PVPClearCD {}", "StoreBuy {\"baseID\":31,\"rebate\":0,\"buyCount\":1,\"hadBuyCount\":0,\"remainCount\":0}", "PVPStart {\"dbid\":20101,\"name\":\"\",\"level\":0,\"rank\":0,\"power\":0}" },
            game.server.requests.Where(r => r.StartsWith("PVP") && !r.StartsWith("PVPTargets") || r.StartsWith("StoreBuy")));
    }

    [Fact]
    public void ArenaPanelsShowRewardsRankingPagesRecordsAndTheStore()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        IBaseUI<UITownPVP>.simpleShow(1, 0, 0);
        UITownPVP pvp = UITownPVP.Instance;
        // The rule panel reads the player's own arena ranking, so the test waits until it has
        // arrived.
        RunningGame.RunUntil(() => LocalMng.Instance.getSelfTopInfo(TopType.ePVP) != null);
        pvp.onOpenRule();
        Assert.Equal("x200", pvp.m_pvpRuleCurPVPScore.text);
        Assert.Equal("下一个排名段: [ff0000]2-10", pvp.m_pvpRuleNextRange.text);
        pvp.reset(2, 0, 0);
        RunningGame.RunUntil(() => LocalMng.Instance.getPVPTargetTopInfos2() != null);
        // Mode 2 shows a different score and range, and no rank while the player is off its list.
        Assert.Equal("当前排名: [ff0000]未上榜", pvp.m_pvpRuleCurRank.text);
        Assert.Equal("x50", pvp.m_pvpRuleCurPVPScore.text);
        Assert.Equal("下一个排名段: [ff0000]51-200", pvp.m_pvpRuleNextRange.text);
        // The first rank has no stage above it.
        Assert.Equal("", MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getPVPStageRankRange", (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getPVPStageIndex", 1) + 1));
        pvp.onCloseRule();

        pvp.reset(1, 0, 0);
        pvp.onOpenTop();
        Transform tops = pvp.m_pvpTopScrollView.panel.cachedTransform;
        // The first page shows ten rows and one more item below them.
        RunningGame.RunUntil(() => RunningGame.Shown<ItemTop>(tops).Length == 10);
        Assert.Single(RunningGame.Shown<ItemMore>(tops));
        pvp.onTopDown();
        // Paging down shows the rows from rank 11 on, here two.
        RunningGame.RunUntil(() => RunningGame.Shown<ItemTop>(tops).Length == 2);
        Assert.Equal("11", RunningGame.Shown<ItemTop>(tops)[0].m_labelRank.text);
        Assert.Single(RunningGame.Shown<ItemMore>(tops));
        pvp.onTopUp();
        pvp.onTopUp();
        // Two page-ups land back on the first page, and no more item is placed at y 145.
        Assert.Equal(10, RunningGame.Shown<ItemTop>(tops).Length);
        Assert.DoesNotContain(RunningGame.Shown<ItemMore>(tops), more => more.cacheTrans.localPosition.y == 145f);
        // Returning to the first page sends no new TopList, so only the first load and the page
        // down reach the server.
        Assert.Equal(2, game.server.requests.Count(r => r.StartsWith("TopList")));

        pvp.onOpenRecord();
        RunningGame.RunUntil(() => RunningGame.Shown<ItemPVPRecord>(pvp.m_pvpRecordScrollView.panel.cachedTransform).Length == 2);
        ItemPVPRecord record = RunningGame.Shown<ItemPVPRecord>(pvp.m_pvpRecordScrollView.panel.cachedTransform)[0];
        pvp.onCloseRecord();
        pvp.onCloseTop();
        // Closing the record and ranking panels hides their rows.
        Assert.False(record.gameObject.activeInHierarchy || tops.gameObject.activeInHierarchy);
        pvp.onOpenExchange();
        RunningGame.RunUntil(() => RunningGame.Shown<ItemStore>(pvp.m_pvpStoreScrollView.panel.cachedTransform).Length == 2);
        Assert.Equal("竞技积分300", RunningGame.Shown<ItemStore>(pvp.m_pvpStoreScrollView.panel.cachedTransform)[0].m_labelPrice.text);
        pvp.onClickRefreshByMoney();
        // A paid refresh asks for confirmation at 50 diamonds; confirming sends StoreRandomRefresh
        // and reloads the store, making a second StoreList.
        Assert.StartsWith("确定要刷新商店吗？\n需要消耗[00ff00]50钻石", UIMsgbox.Instance.m_labelContent.text);
        UIMsgbox.Instance.onClickOK();
        RunningGame.RunUntil(() => game.server.requests.Count(r => r.StartsWith("StoreList")) == 2);
        Assert.Contains("StoreRandomRefresh {\"param\":0,\"param2\":3}", game.server.requests);
    }
}
