using System.Collections.Generic;
using System.Linq;
using SOLVATOR;
using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void LevelUpTellsTheNextFeatureAndHidesThreeSecondsAfterTheLastLevelUp()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        // Levels 12 and 14 should each name the next feature to open, with the level it opens at,
        // which is one above the level shown.
        IBaseUI<UILevelUp>.simpleShow(12);
        Assert.Equal("[f0f040]勇者厉害哦，又升级了！\n继续战斗吧，在[00ff00]13[-]级有[00ff00]竞技场[-]功能开放哦![-]", UILevelUp.Instance.m_txtTips.text);
        IBaseUI<UILevelUp>.simpleShow(14);
        Assert.Equal("[f0f040]勇者厉害哦，又升级了！\n继续战斗吧，在[00ff00]15[-]级[00ff00]精灵[-]功能将由我指引~[-]", UILevelUp.Instance.m_txtTips.text);
        // Timing trace: the panel is shown again after 2 s, so 2 s later it is still up. At 3.1 s
        // after that last show it has gone, so hiding counts from the latest simpleShow and not
        // from the first one.
        EngineLoop.Run(2f);
        IBaseUI<UILevelUp>.simpleShow(14);
        EngineLoop.Run(2f);
        Assert.True(IBaseUI<UILevelUp>.isSimpleShow());
        EngineLoop.Run(1.1f);
        Assert.False(IBaseUI<UILevelUp>.isSimpleShow());
        // At level 30 the test expects the panel not to appear at all.
        IBaseUI<UILevelUp>.simpleShow(30);
        Assert.False(IBaseUI<UILevelUp>.isSimpleShow());
    }

    [Fact]
    public void LoseShowsTheDiamondsLostAndAGuideButtonOpensItsPanelInTown()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        // A loss with zero diamonds should hide the diamond label, and 50 should show it as "-50".
        IBaseUI<UILose>.simpleShow(0);
        Assert.False(UILose.Instance.m_loseVipMoney.gameObject.activeSelf);
        IBaseUI<UILose>.simpleShow(50);
        Assert.Equal("-50", UILose.Instance.m_loseVipMoney.text);

        // The equip guide is clicked first and the skill guide second. Only the skill panel is
        // expected open, so the second click wins.
        UILose.Instance.onGuideStrEquip();
        UILose.Instance.onGuideStrSkill();
        RunningGame.RunUntil(() => IBaseUI<UITownSkill>.isSimpleShow());
        Assert.False(IBaseUI<UITownEquipStr>.isSimpleShow());
        // A town panel goes with the town.
        IBaseUI<UITownEquipStr>.simpleShow();
        // Loading a different scene should close the town panel that was just shown.
        SceneMng.Instance.loadSceneAsync(1102);
        RunningGame.RunUntil(() => SceneMng.Instance.m_curSceneID == 1102);
        Assert.False(IBaseUI<UITownEquipStr>.isSimpleShow());
    }

    [Fact]
    public void VictoryRevealsStarsRewardsCountsUpToTheTargetAndMarksTheScoresGoals()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        LocalMng.Instance.m_lastWinStarCount = 3;
        LocalMng.Instance.m_lastWinCostTime = 125;
        // The 125 s cost time should appear as "02:05", that is 2 min 5 s. The score and time feed
        // the star goals checked at the end.
        LocalMng.Instance.m_lastSFightScore = 110;
        MapDoneReward reward = new MapDoneReward { exp = 1234, money = 560 };
        reward.rewardItems.AddRange(new[] { 201001, 301001, 202001 }.Select(id => new Item { baseID = id, curCount = 2 }));
        IBaseUI<UISFightWin>.simpleShow(reward);
        UISFightWin win = UISFightWin.Instance;
        Assert.False(win.m_btnOK.gameObject.activeSelf);
        Assert.False(win.m_itemSlots[0].gameObject.activeInHierarchy || win.m_labelNoItem.gameObject.activeInHierarchy || win.m_star1Need.gameObject.activeInHierarchy);
        List<int> exps = new List<int>();
        List<int> moneys = new List<int>();
        // Waits up to 300 frames for the second goal flag, so the reveal can't hang the test. On
        // every frame with the exp label shown, it records the counters so the climb can be
        // checked.
        for (int frame = 0; frame < 300 && !win.m_star2SucFlag.gameObject.activeSelf; frame++)
        {
            EngineLoop.RunFrame();
            if (win.m_exp.gameObject.activeSelf)
            {
                exps.Add(int.Parse(win.m_exp.text));
                moneys.Add(int.Parse(win.m_money.text));
            }
        }
        EngineLoop.Run(1f);
        Assert.Equal(new[] { true, true, true }, win.m_imgStars.Select(star => star.gameObject.activeSelf));
        Assert.Equal("02:05", win.m_costTime.text);
        // Three reward items should sit centred 100 apart, and the fourth slot should stay empty.
        Assert.Equal(new[] { -100f, 0f, 100f }, win.m_itemSlots.Take(3).Select(slot => slot.cacheTrans.localPosition.x));
        Assert.Null(win.m_itemSlots[3].item);
        Assert.True(win.m_itemSlots[0].gameObject.activeInHierarchy && win.m_star3Need.gameObject.activeInHierarchy);
        Assert.False(win.m_labelNoItem.gameObject.activeInHierarchy);
        Assert.Equal(1234, exps.Last());
        Assert.Equal(560, moneys.Last());
        // More than five readings, none above the target, shows that the counters rise over
        // several frames rather than jumping.
        Assert.True(exps.Count > 5 && exps.All(exp => exp <= 1234) && moneys.All(money => money <= 560));
        Assert.Equal(new[] { true, true, false }, new[] { win.m_star1SucFlag, win.m_star2SucFlag, win.m_star3SucFlag }.Select(flag => flag.gameObject.activeSelf));

        win.OnClickOK();
        // The reward is posted only on OK, with exp and money first in the MapDoneReward payload.
        RunningGame.RunUntil(() => game.server.requests.Last().StartsWith("MapDoneReward {\"exp\":1234,\"money\":560,"));
        RunningGame.RunUntil(() => LocalMng.Instance.m_roleInfo.coin == 20560);
        // Worked arithmetic: the expected totals are 560 coin and 1234 exp above 20000 and 3500.
        // The 9 items of 201001 are 2 above 7.
        Assert.Equal(4734u, LocalMng.Instance.m_roleInfo.exp);
        Assert.Equal(9, LocalMng.Instance.getBagItemCountByID(201001));
    }

    [Fact]
    public void CornerControlsFollowTheControlledUnitAndHomeAsksTheMapsQuestion()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        SceneMng.Instance.loadSceneAsync(1101);
        RunningGame.RunUntil(() => IBaseUI<UIRightTop>.isSimpleShow());
        // The hero is made by hand, and after one frame the auto-attack toggle should mirror its
        // AIEnable. Turning the toggle off should switch the hero's AI off directly.
        Unit hero = new GameObject("hero").AddComponent<Unit>();
        hero.AIEnable = true;
        SceneCamera.Instance.CtrlUnit = hero;
        EngineLoop.RunFrame();
        UIRightTop corner = UIRightTop.Instance;
        Assert.True(corner.m_autoAttack.value);
        corner.m_autoAttack.value = false;
        Assert.False(hero.AIEnable);

        // Home asks before leaving. Cancel keeps scene 1101, and OK goes back to town.
        corner.OnClickHome();
        Assert.Equal("确定要退出副本吗？", UIMsgbox.Instance.m_labelContent.text);
        UIMsgbox.Instance.onClickCancel();
        Assert.Equal(1101, SceneMng.Instance.m_curSceneID);
        corner.OnClickHome();
        UIMsgbox.Instance.onClickOK();
        RunningGame.RunUntil(() => SceneMng.Instance.m_curSceneID == SceneMng.TownSceneID);
    }

    [Fact]
    public void QuickObtainLinksTheWaysAnItemIsGotAndBuysAtTheRebatePrice()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        // Waits for map 1101 to unlock and for the store list, because the panel's links and store
        // entry depend on both.
        RunningGame.RunUntil(() => LocalMng.Instance.isMapUnlock(1101) && LocalMng.Instance.getStoreItemList() != null);
        IBaseUI<UIQuickObtain>.simpleShow(201001);
        UIQuickObtain quick = UIQuickObtain.Instance;
        // Three ways of getting the item should sit 120 apart around zero, with the fourth link
        // hidden.
        Assert.Equal(new[] { -120f, 0f, 120f }, quick.m_imgLinks.Take(3).Select(link => link.cachedTransform.localPosition.x));
        Assert.Equal(new[] { true, true, true, false }, quick.m_imgLinks.Take(4).Select(link => link.gameObject.activeSelf));
        Assert.Equal("[00ff00]普通 1-2", quick.m_txtFB.text);
        // Opening the panel, or a map update while it is shown, buys nothing.
        LocalMng.Instance.sendLocalMsg(CmdEnum.lMapUpdate);
        EngineLoop.Run(0.5f);
        Assert.DoesNotContain(game.server.requests, r => r.StartsWith("StoreBuy"));
        quick.onClickMap();
        Assert.True(IBaseUI<UITownMap>.isSimpleShow());
        // Entry 1 has 3 left today: three are bought, then none.
        quick.onClickStore();
        UIInputNum.Instance.m_inputNum.value = "3";
        UIInputNum.Instance.onOK();
        // Buying 3 from an entry with 3 left should bring it to 0, so the next store click only
        // shows the daily-limit tip.
        RunningGame.RunUntil(() => LocalMng.Instance.getStoreItem(1).remainCount == 0);
        quick.onClickStore();
        Assert.Equal(new[] { "[ff0000]今日购买数量已达上限!" }, RunningGame.Tips());

        IBaseUI<UIQuickObtain>.simpleShow(202001);
        Assert.Equal("[00ff00] 所有精英副本掉落", quick.m_txtFB.text);
        // Dropped by every map: the last elite map unlocked opens.
        Assert.Equal(2101, ResTableMng.Instance.getInfo<ItemInfoTab>(202001).checkSourceMapID(ItemQuality.Rare, 12, true));
        // The map panel is hidden first so the second onClickMap has to open it again.
        IBaseUI<UITownMap>.simpleHide();
        quick.onClickMap();
        Assert.True(IBaseUI<UITownMap>.isSimpleShow());
        // An item with no map source should hide the map text and offer merging instead.
        IBaseUI<UIQuickObtain>.simpleShow(201011);
        Assert.False(quick.m_txtFB.gameObject.activeInHierarchy);
        quick.onClickMerge();
        RunningGame.RunUntil(() => IBaseUI<UITownMerge>.isSimpleShow() && UITownMerge.Instance.m_smResultNameLabel.text == "精炼石");

        IBaseUI<UIQuickObtain>.simpleShow(301001);
        // At 1200 gold each, 20 should be refused for lack of gold and leave no request. Buying 5
        // should then send StoreBuy for store entry 4 with no rebate.
        quick.onClickStore();
        Assert.Equal("单价: 金币1200", UIInputNum.Instance.m_labelPrice.text);
        UIInputNum.Instance.m_inputNum.value = "20";
        UIInputNum.Instance.onOK();
        Assert.Contains("[ff0000]金币不足", RunningGame.Tips());
        UIInputNum.Instance.m_inputNum.value = "5";
        UIInputNum.Instance.onOK();
        RunningGame.RunUntil(() => game.server.requests.Last().StartsWith("StoreBuy {\"baseID\":4,\"rebate\":0,\"buyCount\":5,"));
    }
}
