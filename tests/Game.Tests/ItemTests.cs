/*
 * Plays the store, recover, merge and item detail screens in a RunningGame session that has
 * entered the town. The tests press buttons and toggles, then check the labels shown and the
 * requests the game sent to game.server. Each request is read back as text, a command name
 * followed by JSON, so asserts match on prefixes and suffixes. Equipment is picked out of the bag
 * by baseID / 100000 == 1, which keeps ids such as 101001 and leaves out ids such as 201011
 * (201011 / 100000 = 2).
 */
using System.Linq;
using SOLVATOR;
using UnityEngine;
using Xunit;

public class ItemTests
{
    private static string[] Names(Transform parent)
    {
        // RunningGame.Shown gives the visible ItemStore rows under the panel in screen order, so
        // the returned names show how the list was sorted.
        return RunningGame.Shown<ItemStore>(parent).Select(item => item.m_labelName.text).ToArray();
    }

    [Fact]
    public void StoreSortsByRebateHidesMonthlyCardEntriesAndRotatesTheRebateNotice()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        UITownMain.Instance.onOpenStorePanel();
        // The list is built only once both the store items and mission 16 have arrived, so the
        // wait covers both.
        RunningGame.RunUntil(() => LocalMng.Instance.getStoreItemList() != null && LocalMng.Instance.getMission(16) != null);
        UITownStore store = UITownStore.Instance;
        Transform list = store.m_storeScrollView.panel.cachedTransform;
        // The 5折 entry comes before the 8折 entry, and both come before the entry with no rebate.
        Assert.Equal(new[] { "[ff9900]万能碎片[-]", "[00ff00]攻击符文[-]", "[cc33ff]白银碎片[-]" }, Names(list));
        Assert.Equal("钻石25", list.GetChild(0).GetComponent<ItemStore>().m_labelPrice.text);
        string notice = store.m_labelTip.text;
        Assert.Contains(notice, new[] { "万能碎片5折特卖!", "攻击符文8折特卖!" });
        // After 5.1 seconds the notice text is different from the one first shown.
        EngineLoop.Run(5.1f);
        Assert.NotEqual(notice, store.m_labelTip.text);

        // The charge tab lists three diamond amounts and hides the rebate notice; buying the first
        // entry sends a StoreCharge request.
        store.m_toggleCharge.value = true;
        Assert.Equal(new[] { "[00ff00]60钻石[-]", "[0099ff]300钻石[-]", "[cc33ff]980钻石[-]" }, Names(list));
        Assert.False(store.m_labelTip.gameObject.activeSelf);
        list.GetChild(0).GetComponent<ItemStore>().onClickBuy();
        RunningGame.RunUntil(() => game.server.requests.Last().StartsWith("StoreCharge"));

        // With no charge entries the charge tab leaves, and a charge store opens the normal one.
        foreach (int id in new[] { 21, 22, 23 })
        {
            // Entries 21 to 23 are removed from the table itself, so the charge tab has nothing
            // left to list.
            ResTableMng.Instance.getTable<StoreInfoTab>().Remove(id);
        }
        // Asking for the charge store now lands on the normal tab; the VIP toggle moves to x 150
        // and the charge toggle is pushed to x 9999.
        IBaseUI<UITownStore>.simpleShow(StoreType.eCharge, 0, false);
        Assert.True(store.m_toggleNormal.value);
        Assert.Equal(new Vector3(150f, 0f, 0f), store.m_toggleVipItem.transform.localPosition);
        Assert.Equal(9999f, store.m_toggleCharge.transform.localPosition.x);
    }

    [Fact]
    public void RecoverPutsInWhatTheWornPiecesBeatAndSellsIt()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        IBaseUI<UITownRecover>.simpleShow(0, true, true);
        UITownRecover recover = UITownRecover.Instance;
        // Smart put-in fills the slots and shows, per result line, what selling them yields; the
        // first line reads 150.
        recover.onClickSmartPutin();
        Assert.Equal(new[] { ": x150", ": x9", ": x0", ": x0", ": ", ": " }, recover.m_resultNums.Select(n => n.text));
        Assert.True(recover.m_btnOK.isEnabled);

        // The helmet beats the worn one at full strength: putting it in asks first.
        ItemSlot helmet = recover.m_bagItemsPanel.transform.GetChild(3).GetComponent<ItemSlot>();
        // Child 3 of the bag panel is the helmet 101002, and it carries the flag2 mark.
        Assert.Equal(101002, helmet.item.baseID);
        Assert.True(helmet.flag2.gameObject.activeSelf);
        helmet.SendMessage("OnClick");
        Assert.Contains("该装备与穿戴装备强化等级相同时", UIMsgbox.Instance.m_labelContent.text);
        // Confirming the box puts the helmet in, which raises the first total from 150 to 200, so
        // the helmet adds 50.
        UIMsgbox.Instance.onClickOK();
        Assert.Equal(": x200", recover.m_resultNums[0].text);

        recover.onClickRecoverOK();
        RunningGame.RunUntil(() => !recover.m_btnOK.isEnabled);
        // The sell request names the chosen pieces by dbid, and afterwards 101001 is the only
        // equipment left.
        Assert.StartsWith("ItemSell {\"items\":[{\"dbid\":3,", game.server.requests.Last());
        Assert.Equal(new[] { 101001 }, LocalMng.Instance.getBagItemList().items.Where(i => i.baseID / 100000 == 1).Select(i => i.baseID));

        // Pieces made in the game have no dbid: selling one of two leaves the other.
        NetMng.Instance.SendProto(CmdEnum.Exchange, new ExchangeInfo { baseID = 101003, num = 1 });
        // Two exchanges make two 101003 pieces, and the wait holds until the fifth bag slot shows.
        NetMng.Instance.SendProto(CmdEnum.Exchange, new ExchangeInfo { baseID = 101003, num = 1 });
        RunningGame.RunUntil(() => recover.m_bagItemsPanel.transform.GetChild(4).gameObject.activeSelf);
        recover.onClickBagItem(recover.m_bagItemsPanel.transform.GetChild(4).GetComponent<ItemSlot>());
        recover.onClickRecoverOK();
        RunningGame.RunUntil(() => !recover.m_btnOK.isEnabled);
        // Only one of the two 101003 pieces is sold, so the other stays beside 101001.
        Assert.Equal(new[] { 101001, 101003 }, LocalMng.Instance.getBagItemList().items.Where(i => i.baseID / 100000 == 1).Select(i => i.baseID));
    }

    [Fact]
    public void MergeOpensOnAPieceThatCanBePaidWithUniversalFragmentsAndShowsWhatWasMade()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        // Opened first on the stuff tab, as quick obtain opens it, it stays there once its toggles start.
        IBaseUI<UITownMerge>.simpleShow(0, (int)UITownMerge.Tab.eStuff, true);
        // One frame lets the tab toggles start; after it only the stuff group is active.
        EngineLoop.RunFrame();
        UITownMerge merge = UITownMerge.Instance;
        Assert.True(merge.m_groupStuffMerge.activeSelf);
        Assert.False(merge.m_groupMerge.activeSelf || merge.m_groupGemMerge.activeSelf);
        // Merging all stuff sends one Exchange for 201011 with num 1, and the got-item tip then
        // shows that piece.
        merge.OnClickStuffMergeAllOK();
        RunningGame.RunUntil(() => game.server.requests.Last().StartsWith("Exchange {\"baseID\":201011"));
        Assert.EndsWith("\"num\":1}", game.server.requests.Last());
        RunningGame.RunUntil(() => IBaseUI<UIGotItemTip>.isSimpleShow());
        Assert.Equal(201011, UIGotItemTip.Instance.m_itemSlots[0].item.baseID);
        IBaseUI<UIGotItemTip>.simpleHide();

        // Opened from the town, the panel lands on a piece whose first cost shows red 7/10 and
        // whose second shows green 5/3: red where the count held is below the count needed.
        UITownMain.Instance.onOpenMergePanel();
        Assert.Equal("青铜铠甲", merge.m_resultName.text);
        Assert.Equal("[00ff00]1000", merge.m_costMoney.text);
        Assert.Equal("消耗: [ff0000]7/10", merge.m_stuffCost1.text);
        Assert.Equal("消耗: [00ff00]5/3", merge.m_stuffCost2.text);
        Assert.False(merge.m_btnLeftLevel.gameObject.activeSelf);
        // The left button is hidden at the first level; stepping right reaches the last level,
        // which hides the right button and raises the second cost to 4.
        merge.onClickMergeRightLevel();
        Assert.Equal("[cc33ff]白银套装", merge.m_labelLevel.text);
        Assert.Equal("消耗: [00ff00]5/4", merge.m_stuffCost2.text);
        Assert.False(merge.m_btnRightLevel.gameObject.activeSelf);

        // The merge request goes out even though the first cost is red, and the made piece 101013
        // shows in the tip and lands in the bag.
        merge.onClickMergeOK();
        RunningGame.RunUntil(() => IBaseUI<UIGotItemTip>.isSimpleShow());
        Assert.Equal("Exchange {\"baseID\":101013,\"num\":1}", game.server.requests.Last());
        Assert.Equal(101013, UIGotItemTip.Instance.m_itemSlots[0].item.baseID);
        Assert.Contains(LocalMng.Instance.getBagItemList().items, i => i.baseID == 101013);

        // Tab 2 turns off tab 0 and its group, and a left step at the gem tab's first quality
        // changes nothing.
        merge.m_toggleTabs[2].value = true;
        Assert.False(merge.m_toggleTabs[0].value || merge.m_groupMerge.activeSelf);
        Assert.Equal("1级符文", merge.m_gmQualityLabel.text);
        merge.onClickMergeLeftLevel();
        Assert.Equal("1级符文", merge.m_gmQualityLabel.text);
        // One step right shows a 60% rate in green, and picking target slot 1 lowers it to 40% in
        // red.
        merge.onClickMergeRightLevel();
        Assert.Equal("成功率： [00ff00]60%", merge.m_gmSuccessRateLabel.text);
        merge.onClickGemMergeTargetItems(merge.m_gmTargetItemSlots[1]);
        Assert.Equal("成功率： [ff0000]40%", merge.m_gmSuccessRateLabel.text);
    }

    [Fact]
    public void ItemDetailsPutABagPieceBesideTheOneWorn()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterTown();
        Item helmet = LocalMng.Instance.getBagItemList().items.Find(i => i.baseID == 101002);
        // Showing a bag helmet puts its panel beside a second panel for the piece worn, which
        // carries the equipped mark; the bag panel's close button is hidden.
        IBaseUI<UIShow>.simpleShow(helmet);
        UIShow show = UIShow.Instance;
        Assert.Equal("战力: 80\n满强化战力: 300", show.m_itemShowPanel1.m_labelDesc.text);
        Assert.False(show.m_itemShowPanel1.m_btnClose.gameObject.activeSelf);
        Assert.True(show.m_itemShowPanel2.gameObject.activeSelf);
        Assert.Equal("战力: 100\n满强化战力: 250", show.m_itemShowPanel2.m_labelDesc.text);
        Assert.True(show.m_itemShowPanel2.m_imgEquiped.gameObject.activeSelf);

        // Given only table info and no item, the second panel hides, and the first moves to the
        // centre and shows a count of 1.
        IBaseUI<UIShow>.simpleShow(null, ResTableMng.Instance.getInfo<ItemInfoTab>(201001));
        Assert.False(show.m_itemShowPanel2.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, show.m_itemShowPanel1.m_cacheTrans.localPosition);
        Assert.Equal("数量: 1", show.m_itemShowPanel1.m_labelDesc.text);
    }
}
