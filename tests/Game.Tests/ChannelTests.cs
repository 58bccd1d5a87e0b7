/*
 * Checks how the game works with the platform SDK: pay orders, exit, update prompts and SDK
 * callbacks. UCGameSdk.calls holds each SDK call as a string. The tests set its exitCode and
 * payPaid fields before a call to choose the SDK's answer. Tests that count quits subscribe to the
 * static Application.quitting event and unsubscribe in finally, because the event outlives each
 * RunningGame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Config;
using SOLVATOR;
using SOLVATOR.LuaFunc;
using UnityEngine;
using Xunit;

public class ChannelTests
{
    /// <summary>
    /// Keeps only the command name, the text before the first space, so the order of requests can
    /// be compared without payloads.
    /// </summary>
    private static string[] Requests(GameServer server) => server.requests.Select(r => r.Split(' ')[0]).ToArray();

    /// <summary>Runs the action and returns what the game logged meanwhile.</summary>
    private static string Logged(Action action)
    {
        // Debug.Log writes through Console.WriteLine, so swapping Console.Out captures the game's
        // log lines. Restoring it in finally keeps later output on the real stdout even when the
        // action throws.
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return log.ToString();
    }

    [Fact]
    public void PayTakesTheServersOrderPaysInYuanAndReportsOnlyAPaidResult()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterServer(1);
        RunningGame.RunUntil(() => IBaseUI<UITownMain>.isSimpleShow());
        Assert.Contains("notifyZone 二区 鹰之巢 10001 剑圣无名", UCGameSdk.calls);
        // Split with a limit of 3 keeps the JSON payload whole after the command and its first
        // word.
        string submitted = UCGameSdk.calls.Single(c => c.StartsWith("submitExtendData loginGameRole ")).Split(' ', 3)[2];
        Dictionary<string, object> role = (Dictionary<string, object>)JsonCodec.Deserialize(submitted);
        // The submitted role fields should come in this order: role id, name, level, server
        // number, zone text.
        Assert.Equal(new object[] { 10001L, "剑圣无名", 12L, 2L, "二区 鹰之巢" }, role.Values);
        // The level is raised to 13 before paying, and the pay call should carry 13.
        PlatformMng.Instance.RoleLevelUp(10001, "剑圣无名", 13);

        // Store 21 should be paid as 6 with order CP1. Because payPaid is still false, no
        // StoreChargeOK may follow.
        PlatformMng.Instance.Pay(21);
        RunningGame.RunUntil(() => UCGameSdk.calls.Last().StartsWith("pay"));
        Assert.Equal("pay 6 0 10001 剑圣无名 13 CP1", UCGameSdk.calls.Last());
        EngineLoop.Run(1f);

        UCGameSdk.payPaid = true;
        PlatformMng.Instance.Pay(22);
        // Only the paid order CP2 is reported. The request list holds two StoreCharge requests but
        // one StoreChargeOK.
        RunningGame.RunUntil(() => Requests(game.server).Contains("StoreChargeOK"));
        Assert.Equal("pay 30 0 10001 剑圣无名 13 CP2", UCGameSdk.calls.Last());
        Assert.Equal(new[] { "Login", "RoleList", "BagList", "StoreCharge", "StoreCharge", "StoreChargeOK" }, Requests(game.server));
        Assert.Contains("\"cpOrderID\":\"CP2\"", game.server.requests.Last());
        Assert.Contains("\"payResult\":\"CP2\"", game.server.requests.Last());
    }

    [Fact]
    public void ASecondOrderDuringAPaymentIsDroppedWithATip()
    {
        using RunningGame game = new RunningGame();
        RunningGame.EnterServer(0);
        RunningGame.RunUntil(() => IBaseUI<UITownMain>.isSimpleShow());
        PlatformMng.Instance.Pay(21);
        // A second order is sent straight to the server while the first payment is open. The
        // real-time sleep gives its reply time to arrive before one frame handles it.
        NetMng.Instance.SendProto(CmdEnum.StoreCharge, new StoreChargeInfo { storeID = 22 });
        Thread.Sleep(500);
        EngineLoop.RunFrame();
        Assert.Equal(new[] { "[ff0000]上一个充值操作未完成" }, RunningGame.Tips());
        Assert.Single(UCGameSdk.calls, c => c.StartsWith("pay"));
    }

    [Fact]
    public void ExitQuitsOnlyOnTheSdksExitCodeAndInTheEditorAsksFirst()
    {
        int quits = 0;
        Action onQuit = () => quits++;
        Application.quitting += onQuit;
        try
        {
            using (new RunningGame())
            {
                // Cancelled and rejected exit codes must not quit. Only the success code quits,
                // and the SDK is asked each time, 3 calls in all.
                UCGameSdk.exitCode = SdkErrorCodes.CancelledCode;
                PlatformMng.Instance.Exit();
                EngineLoop.Run(0.1f);
                Assert.Equal(0, quits);
                // The player turning the exit down keeps the game running.
                UCGameSdk.exitCode = SdkErrorCodes.ExitRejectedCode;
                PlatformMng.Instance.Exit();
                EngineLoop.Run(0.1f);
                Assert.Equal(0, quits);
                UCGameSdk.exitCode = SdkErrorCodes.SuccessCode;
                PlatformMng.Instance.Exit();
                EngineLoop.Run(0.1f);
                Assert.Equal(1, quits);
                Assert.Equal(3, UCGameSdk.calls.Count(c => c == "exitSDK"));
            }
            // In the editor the game asks with its own message box and never calls exitSDK.
            using (new RunningGame(editor: true))
            {
                PlatformMng.Instance.Exit();
                Assert.Equal("是否退出游戏？", UIMsgbox.Instance.m_labelContent.text);
                UIMsgbox.Instance.onClickCancel();
                Assert.Equal(1, quits);
                PlatformMng.Instance.Exit();
                UIMsgbox.Instance.onClickOK();
                Assert.Equal(2, quits);
                Assert.DoesNotContain("exitSDK", UCGameSdk.calls);
            }
        }
        finally
        {
            Application.quitting -= onQuit;
        }
    }

    [Fact]
    public void UpdatePromptOpensTheUrlAndAMandatoryOneQuitsWhateverTheAnswer()
    {
        using RunningGame game = new RunningGame();
        int quits = 0;
        Action onQuit = () => quits++;
        Application.quitting += onQuit;
        try
        {
            // The URL only has to be echoed back in the log. Nothing is fetched, because OpenURL
            // just logs.
            const string url = "http://update.example/game.apk";
            PlatformMng.Instance.ShowUpdateVersionUrl(url, false);
            Assert.Equal("发现新版本，是否更新？", UIMsgbox.Instance.m_labelContent.text);
            Assert.Contains("Application.OpenURL " + url, Logged(UIMsgbox.Instance.onClickOK));
            // An empty URL should not open anything on OK.
            PlatformMng.Instance.ShowUpdateVersionUrl(string.Empty, false);
            Assert.DoesNotContain("OpenURL", Logged(UIMsgbox.Instance.onClickOK));
            Assert.Equal(0, quits);

            // A mandatory update hides Cancel. Left alone for 10.5 s it quits without opening the
            // URL, and OK opens the URL and then quits.
            PlatformMng.Instance.ShowUpdateVersionUrl(url, true);
            Assert.Equal("游戏版本过低，请更新", UIMsgbox.Instance.m_labelContent.text);
            Assert.False(UIMsgbox.Instance.m_btnCancel.gameObject.activeSelf);
            Assert.DoesNotContain("OpenURL", Logged(() => EngineLoop.Run(10.5f)));
            Assert.Equal(1, quits);
            PlatformMng.Instance.ShowUpdateVersionUrl(url, true);
            Assert.Contains("Application.OpenURL " + url, Logged(UIMsgbox.Instance.onClickOK));
            Assert.Equal(2, quits);
        }
        finally
        {
            Application.quitting -= onQuit;
        }
    }

    [Fact]
    public void GenericCallbackDispatchesOnItsUnityKey()
    {
        using RunningGame game = new RunningGame();
        RunningGame.RunUntil(() => IBaseUI<UISelectServer>.isSimpleShow());
        GameObject platform = PlatformMng.Instance.gameObject;
        UCGameSdk.calls.Clear();
        // Each callback is dispatched on unity_key. Init creates the float button, an unknown key
        // does nothing, and loginOut destroys the button and leaves the SDK logged out.
        platform.SendMessage("OnCallbackSDK", "{\"unity_key\":\"init\",\"code\":0}");
        platform.SendMessage("OnCallbackSDK", "{\"unity_key\":\"unknown\",\"code\":0}");
        platform.SendMessage("OnCallbackSDK", "{\"unity_key\":\"loginOut\",\"code\":0}");
        Assert.Equal(new[] { "createFloatButton", "destroyFloatButton" }, UCGameSdk.calls);
        Assert.False(SdkSettings.SdkLoggedIn);

        // A login callback with code 0 should mark both the SDK settings and the platform manager
        // as logged in.
        platform.SendMessage("OnCallbackSDK", "{\"unity_key\":\"login\",\"code\":0}");
        Assert.True(SdkSettings.SdkLoggedIn);
        Assert.True(PlatformMng.Instance.IsLoginedThirdPlatform);
    }
}
