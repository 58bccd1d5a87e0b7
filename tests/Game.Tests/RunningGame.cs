using System;
using System.IO;
using System.Linq;
using System.Threading;
using Config;
using SOLVATOR;
using UnityEngine;
using Xunit;

/// <summary>
/// The game started as the host starts it, on a clean scene and settings folder, with the game
/// server stand-in on a free port that the server list setting is pointed at.
/// </summary>
public sealed class RunningGame : IDisposable
{
    public readonly GameServer server = new GameServer(0, Path.Combine(AppContext.BaseDirectory, "seed.json"));

    public RunningGame(bool editor = false, string sdkUser = "uc_player")
    {
        ClearScene();
        Application.isEditor = editor;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        SdkSettings.SdkLoggedIn = false;
        UCGameSdk.calls.Clear();
        UCGameSdk.userName = sdkUser;
        UCGameSdk.payPaid = false;
        UCGameSdk.exitCode = SdkErrorCodes.SuccessCode;
        server.Start();
        new GameObject("Main").AddComponent<SOLVATOR.Main>();
        foreach (ServerInfo info in LocalMng.Instance.m_serverInfoList.servers)
        {
            info.gameServerport = server.Port;
        }
    }

    /// <summary>Ends what an earlier test left running, and destroys every object.</summary>
    public static void ClearScene()
    {
        EngineLoop.RunFrame();
        foreach (GameObject go in EngineLoop.Objects.ToArray())
        {
            UnityEngine.Object.Destroy(go);
        }
    }

    /// <summary>Runs frames, giving the network real time, until the condition holds.</summary>
    public static void RunUntil(Func<bool> condition, float seconds = 20f)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            EngineLoop.RunFrame();
            Thread.Sleep(2);
        }
        Assert.True(condition());
    }

    /// <summary>Logs in with the SDK and enters the server at that index of the list.</summary>
    public static void EnterServer(int index)
    {
        RunUntil(() => IBaseUI<UISelectServer>.isSimpleShow());
        IBaseUI<UISelectServer>.Instance.onSelectServer(index);
        IBaseUI<UISelectServer>.Instance.onSelectOK();
    }

    /// <summary>The server's clock now (UTC seconds), as the game keeps it from the login.</summary>
    public static uint ServerNow => NetMng.Instance.CurServerTime32 - NetMng.Instance.utcToLocalTime(0);

    /// <summary>Enters the town with the seeded role and waits for its bag.</summary>
    public static void EnterTown()
    {
        EnterServer(0);
        RunUntil(() => IBaseUI<UITownMain>.isSimpleShow() && LocalMng.Instance.getBagItemList() != null);
    }

    /// <summary>The active children of parent that have a T, in order.</summary>
    public static T[] Shown<T>(Transform parent) where T : Component
    {
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).GetComponent<T>())
            .Where(c => c != null && c.gameObject.activeSelf).ToArray();
    }

    /// <summary>The texts of the tips UIFloatMng shows now.</summary>
    public static string[] Tips()
    {
        Transform tips = UIFloatMng.Instance.transform;
        return Enumerable.Range(0, tips.childCount).Select(i => tips.GetChild(i).GetComponent<UILabel>().text).ToArray();
    }

    public void Dispose()
    {
        server.Stop();
    }
}
