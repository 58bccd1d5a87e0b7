/*
 * Walks the login flow from SDK start to the town: server list paging and selection, entering with
 * or without an existing role, role creation, logout and a lost connection. Each test builds its
 * own RunningGame and waits with RunUntil, which advances the engine until its condition holds.
 * UCGameSdk.calls records the SDK calls made and game.server.requests records the requests sent,
 * both in order. The tests read a SocketHashCode of 0 as no main session being open.
 */
using System.Linq;
using Config;
using SOLVATOR;
using UnityEngine;
using Xunit;

public class LoginTests
{
    private static bool InScene(int sceneID) => SceneMng.Instance.m_curSceneID == sceneID;

    /// <summary>
    /// For each visible button, gives the sprite name of the named child if that child is a sprite,
    /// or else its label text, so one helper reads both flags and names.
    /// </summary>
    private static string[] Shown(UIButton[] buttons, string child)
    {
        return buttons.Where(b => b.gameObject.activeSelf).Select(b =>
        {
            // The UISprite lookup is tried first; a null result falls through to the UILabel
            // lookup.
            UISprite flag = GameUtil.findChild<UISprite>(b.transform, child);
            return flag != null ? flag.spriteName : GameUtil.findChild<UILabel>(b.transform, child).text;
        }).ToArray();
    }

    [Fact]
    public void SdkInitAndLoginReachTheServerList()
    {
        using RunningGame game = new RunningGame();
        RunningGame.RunUntil(() => IBaseUI<UISelectServer>.isSimpleShow());
        // Startup creates the SDK's float button and logs in exactly once; the SDK sid becomes
        // both account and sid, and the game's own login screen never shows.
        Assert.Contains("createFloatButton", UCGameSdk.calls);
        Assert.Single(UCGameSdk.calls, "login");
        Assert.True(SdkSettings.SdkLoggedIn);
        Assert.Equal(UCGameSdk.getSid(), NetMng.Instance.m_curLoginInfo.account);
        Assert.Equal(UCGameSdk.getSid(), NetMng.Instance.m_curLoginInfo.sid);
        Assert.False(IBaseUI<UILogin>.isSimpleShow());
    }

    [Fact]
    public void ServerListPagesShowStatusFlagsAndMaintenanceCannotBeEntered()
    {
        using RunningGame game = new RunningGame();
        RunningGame.RunUntil(() => IBaseUI<UISelectServer>.isSimpleShow());
        UISelectServer list = IBaseUI<UISelectServer>.Instance;
        // The first page holds six servers, and their flags are read as sprite names in list
        // order.
        Assert.Equal(new[] { "huobao", "empty", "xinpin", "weihu", "huobao", "empty" }, Shown(list.m_serverBtns, "Img_flag"));
        Assert.True(list.m_pageUpBtn.gameObject.activeSelf);
        Assert.False(list.m_pageDownBtn.gameObject.activeSelf);
        // The near button stays hidden on this first start.
        Assert.False(list.m_serverNearBtn.gameObject.activeSelf);

        // Paging up shows the last two servers on their own, and only the down button remains.
        list.onPageUp();
        Assert.Equal(new[] { "七区 狮之心", "八区 凤之翼" }, Shown(list.m_serverBtns, "Txt_name"));
        Assert.Equal(new[] { "zuixin", "zuixin" }, Shown(list.m_serverBtns, "Img_flag"));
        Assert.False(list.m_pageUpBtn.gameObject.activeSelf);
        Assert.True(list.m_pageDownBtn.gameObject.activeSelf);

        list.onPageDown();
        // Index 3 is the server flagged weihu; selecting it marks it, but OK opens no session and
        // shows no box.
        list.onSelectServer(3);
        Assert.True(GameUtil.findChild<UISprite>(list.m_serverBtns[3].transform, "Img_selectFlag").gameObject.activeSelf);
        list.onSelectOK();
        Assert.Equal(0, NetMng.Instance.m_mainTcpSession.SocketHashCode);
        Assert.False(IBaseUI<UIMsgbox>.isSimpleShow());

        // With no servers listed there is nothing to choose, and OK does nothing.
        LocalMng.Instance.m_serverInfoList.servers.Clear();
        // The list is shown again with -1 over an empty server list, and OK afterwards shows no
        // box.
        IBaseUI<UISelectServer>.simpleShow(0, -1);
        list.onSelectOK();
        Assert.False(IBaseUI<UIMsgbox>.isSimpleShow());
    }

    [Fact]
    public void AccountWithARoleEntersTheTown()
    {
        using RunningGame game = new RunningGame();
        RunningGame.RunUntil(() => IBaseUI<UISelectServer>.isSimpleShow());
        // OK raises a message box at once, and the box stays until the town is reached.
        IBaseUI<UISelectServer>.Instance.onSelectOK();
        Assert.True(IBaseUI<UIMsgbox>.isSimpleShow());

        RunningGame.RunUntil(() => InScene(SceneMng.TownSceneID));
        Assert.True(IBaseUI<UITownMain>.isSimpleShow());
        Assert.False(IBaseUI<UIMsgbox>.isSimpleShow());
        Assert.Equal("剑圣无名", LocalMng.Instance.m_roleInfo.name);
        // The first two requests are Login, carrying serverID 1, and RoleList; the zone is then
        // reported to the SDK with its name, 10001 and the role name.
        Assert.Equal(new[] { "Login", "RoleList" }, game.server.requests.Take(2).Select(r => r.Split(' ')[0]));
        Assert.Contains("\"serverID\":1", game.server.requests[0]);
        Assert.Contains("notifyZone 一区 龙之谷 10001 剑圣无名", UCGameSdk.calls);
    }

    [Fact]
    public void NewAccountFadesToRoleCreationAndGoingBackShowsItsRecentServer()
    {
        using RunningGame game = new RunningGame(editor: true);
        // In editor mode the SDK is not used: the login screen shows and no SDK call has been
        // made.
        RunningGame.RunUntil(() => IBaseUI<UILogin>.isSimpleShow());
        Assert.Empty(UCGameSdk.calls);
        UILogin.Instance.m_inputAccount.value = "newbie";
        UILogin.Instance.onLoginEnter();
        UISelectServer list = IBaseUI<UISelectServer>.Instance;
        // Server 6 is 七区 狮之心, as the near button shows later.
        list.onSelectServer(6);
        list.onSelectOK();

        // A black fade shows first, and the role screen appears only after it, by which point the
        // server list is hidden.
        RunningGame.RunUntil(() => IBaseUI<UIBlackFade>.isSimpleShow());
        Assert.False(IBaseUI<UISelectRole>.isSimpleShow());
        RunningGame.RunUntil(() => IBaseUI<UISelectRole>.isSimpleShow());
        Assert.False(list.isShow());

        // Going back returns to the server list with the server just used on the near button,
        // selected; the account is kept while the session is closed.
        IBaseUI<UISelectRole>.Instance.onReturn();
        Assert.True(list.isShow());
        Assert.Equal("七区 狮之心", GameUtil.findChild<UILabel>(list.m_serverNearBtn.transform, "Txt_name").text);
        Assert.True(GameUtil.findChild<UISprite>(list.m_serverNearBtn.transform, "Img_selectFlag").gameObject.activeSelf);
        Assert.Equal("newbie", NetMng.Instance.m_curLoginInfo.account);
        Assert.Equal(0, NetMng.Instance.m_mainTcpSession.SocketHashCode);
    }

    [Fact]
    public void RoleCreationRefusesBadNamesAndCreatesTheRoleInTheStoryMap()
    {
        using RunningGame game = new RunningGame(sdkUser: "newbie");
        RunningGame.RunUntil(() => IBaseUI<UISelectServer>.isSimpleShow());
        IBaseUI<UISelectServer>.Instance.onSelectOK();
        RunningGame.RunUntil(() => IBaseUI<UISelectRole>.isSimpleShow());
        EngineLoop.RunFrame();
        UISelectRole role = IBaseUI<UISelectRole>.Instance;
        // The screen fills in a random name at least two characters long that passes isValidName.
        string randomName = role.m_inputName.value;
        Assert.True(randomName.Length >= 2 && GameUtil.isValidName(randomName));
        role.m_toggleJob2.value = true;
        Assert.Equal("影舞者.卡思嘉", role.m_roleType.text);
        Assert.False(role.m_toggleJob1.value);
        // Typed text keeps only the characters a name may hold, and each job keeps its own name.
        role.m_inputName.value = string.Empty;
        // Inserting "风 行者!" leaves "风行者": the space and the exclamation mark are dropped.
        role.m_inputName.Insert("风 行者!");
        // Switching jobs swaps in each job's own name, so job 1 gets back the random name and job
        // 2 the typed one.
        role.m_toggleJob1.value = true;
        Assert.Equal(randomName, role.m_inputName.value);
        role.m_toggleJob2.value = true;
        Assert.Equal("风行者", role.m_inputName.value);

        role.m_inputName.value = "剑";
        // One character is too short and a name with a space is invalid; each refusal adds one red
        // tip, in that order.
        role.onSelectOK();
        role.m_inputName.value = "勇 者";
        role.onSelectOK();
        Assert.Equal(new[] { "[ff0000]名称长度不正确", "[ff0000]无效名称" }, RunningGame.Tips());

        // A job past the last is the last.
        role.reset(3);
        Assert.True(role.m_toggleJob3.value);
        role.m_inputName.value = "勇者";
        // Creating the role leads to the story map scene, not to the town.
        role.onSelectOK();
        RunningGame.RunUntil(() => InScene(SceneMng.StoryMapSceneID));
        // The role starts as the seed starts its vocation, and the screens open on it.
        IBaseUI<UITownSkill>.simpleShow(0, SkillIndex.SP1, 0);
        // The skill, merge and system screens then show the new role's first skill, its first gear
        // piece and 0 of 1000 experience.
        Assert.Equal("Lv.1 苦无连射", UITownSkill.Instance.m_labelViewSkillName.text);
        IBaseUI<UITownMerge>.simpleShow(0, UITownMerge.Tab.eMerge, true);
        EngineLoop.RunFrame();
        Assert.Equal("青铜苦无", UITownMerge.Instance.m_resultName.text);
        IBaseUI<UITownSystem>.simpleShow(0, 0, true);
        Assert.Equal("0/1000", UITownSystem.Instance.m_expNum.text);
        Assert.Equal("勇者", LocalMng.Instance.m_roleInfo.name);
        // The vocation is 3, matching reset(3); the platform holds the new role's dbid and name,
        // and exactly one RoleCreate request carries that name.
        Assert.Equal(3u, LocalMng.Instance.m_roleInfo.vocations[0].vocation);
        Assert.Equal(LocalMng.Instance.m_roleInfo.dbid, PlatformMng.Instance.m_curPlatform.m_selectRoleID);
        Assert.Equal("勇者", PlatformMng.Instance.m_curPlatform.m_selectRoleName);
        Assert.Single(game.server.requests, r => r.StartsWith("RoleCreate") && r.Contains("\"name\":\"勇者\""));
    }

    [Fact]
    public void LogoutChangeAccountAndSessionInvalidClearTheLoginAndReturnToIt()
    {
        using RunningGame game = new RunningGame();
        RunningGame.RunUntil(() => IBaseUI<UISelectServer>.isSimpleShow());
        IBaseUI<UISelectServer>.Instance.onSelectOK();
        RunningGame.RunUntil(() => InScene(SceneMng.TownSceneID));

        // A second LoginOut makes no further SDK logout call.
        PlatformMng.Instance.LoginOut();
        PlatformMng.Instance.LoginOut();
        Assert.Single(UCGameSdk.calls, "logout");
        // The null key checks the state left by LoginOut itself; the other two keys arrive as SDK
        // callbacks, and each must clear the same state and lead to a fresh SDK login and the
        // server list.
        foreach (string unityKey in new[] { null, "changeAccount", "sessionInvalid" })
        {
            if (unityKey != null)
            {
                PlatformMng.Instance.gameObject.SendMessage("OnCallbackSDK", "{\"unity_key\":\"" + unityKey + "\"}");
            }
            Assert.False(PlatformMng.Instance.IsLoginedThirdPlatform);
            Assert.Equal(string.Empty, NetMng.Instance.m_curLoginInfo.account);
            Assert.Equal(string.Empty, LocalMng.Instance.m_roleInfo.name);
            Assert.Equal(0, NetMng.Instance.m_mainTcpSession.SocketHashCode);
            // Logins are counted before the wait, so the wait needs one login more than before.
            int logins = UCGameSdk.calls.Count(c => c == "login");
            RunningGame.RunUntil(() => UCGameSdk.calls.Count(c => c == "login") > logins && IBaseUI<UISelectServer>.isSimpleShow());
            Assert.True(InScene(SceneMng.LoginSceneID));
        }
    }

    [Fact]
    public void AServerThatCannotBeReachedShowsTheDisconnectedBoxWhoseOkReturnsToLogin()
    {
        using RunningGame game = new RunningGame();
        RunningGame.RunUntil(() => IBaseUI<UISelectServer>.isSimpleShow());
        // With the server stopped before OK, the connection fails, and a box with a single OK
        // button reports the lost connection.
        game.server.Stop();
        IBaseUI<UISelectServer>.Instance.onSelectOK();
        RunningGame.RunUntil(() => IBaseUI<UIMsgbox>.isSimpleShow() && UIMsgbox.Instance.CurStyle == UIMsgbox.Style.ONE_OK_BTN);
        Assert.Equal("与服务器的连接已断开", UIMsgbox.Instance.m_labelContent.text);

        // OK logs out of the SDK once and logs in again, the second login in this test, which
        // leads back to the server list.
        UIMsgbox.Instance.onClickOK();
        Assert.Single(UCGameSdk.calls, "logout");
        RunningGame.RunUntil(() => UCGameSdk.calls.Count(c => c == "login") == 2 && IBaseUI<UISelectServer>.isSimpleShow());
    }
}
