// Stand-in for the channel's sign-in and payment SDK (UCGameSdk) and its Android bridge. There is
// no channel here. The Java side's "init" names the object and method that receive callbacks, and
// every SDK call answers on a later frame through that object's SendMessage with JSON
// ({"callbackType":"Login","code":0,"data":...}), as the bridge would.
// Login always succeeds, as the account the player picks in the SDK's own login screen
// (userName), and getSid gives a session id made for that login: "<userName>.<random part>".
// Payment answers unpaid unless a test's own call sets payPaid. Exit answers with exitCode. The
// game key is not checked.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class UCGameSdk
{
    public const string JavaClass = "com.dravarex.jfcq.uc.MainActivity";

    /// <summary>The account the player picks in the SDK's login screen.</summary>
    public static string userName = "uc_player";

    /// <summary>Whether a payment goes through; false unless a test's own call sets it.</summary>
    public static bool payPaid;

    /// <summary>The code exit answers with: 0, the player confirming the exit, unless chosen otherwise.</summary>
    public static int exitCode = 0;

    /// <summary>Every SDK call the game made, with its arguments, oldest first.</summary>
    public static readonly List<string> calls = new List<string>();

    private static string s_callbackObject = string.Empty;
    private static string s_callbackMethod = string.Empty;
    private static string s_sid = string.Empty;
    // Each answer with the game time of the frame that made it.
    private static readonly Queue<(float, string)> s_answers = new Queue<(float, string)>();
    private static Bridge s_bridge;

    static UCGameSdk()
    {
        AndroidJavaClass.RegisterHandler(JavaClass, (method, args) =>
        {
            if (method == "init")
            {
                s_callbackObject = (string)args[0];
                s_callbackMethod = (string)args[1];
            }
        });
    }

    /// <summary>Hands the queued answers to the game, one frame after they were made.</summary>
    private class Bridge : MonoBehaviour
    {
        private void Update()
        {
            while (s_answers.Count > 0 && s_answers.Peek().Item1 < Time.time)
            {
                GameObject target = GameObject.Find(s_callbackObject);
                string json = s_answers.Dequeue().Item2;
                if (target != null)
                {
                    target.SendMessage(s_callbackMethod, json);
                }
            }
        }
    }

    private static void record(string call, params object[] args)
    {
        calls.Add(call + (args.Length > 0 ? " " + string.Join(" ", args) : string.Empty));
    }

    private static void answer(string callbackType, int code, string data)
    {
        if (s_bridge == null)
        {
            s_bridge = new GameObject("UCGameSdk").AddComponent<Bridge>();
            Object.DontDestroyOnLoad(s_bridge);
        }
        s_answers.Enqueue((Time.time, JsonSerializer.Serialize(new Dictionary<string, object> { { "callbackType", callbackType }, { "code", code }, { "data", data } })));
    }

    public static void setLogLevel(int logLevel) => record("setLogLevel", logLevel);

    public static void setOrientation(int orientation) => record("setOrientation", orientation);

    public static void setLoginUISwitch(int loginUISwitch) => record("setLoginUISwitch", loginUISwitch);

    public static void initSDK(bool debugMode, int logLevel, int cpId, int gameId, int serverId, string gameKey, bool enablePayHistory, bool enableLogout)
    {
        record("initSDK", debugMode, logLevel, cpId, gameId, serverId);
        answer("InitSDK", 0, string.Empty);
    }

    public static void login(bool enableGameAccount, string gameAccountTitle)
    {
        record("login");
        s_sid = userName + "." + System.Guid.NewGuid().ToString("N");
        answer("Login", 0, s_sid);
    }

    public static string getSid() => s_sid;

    public static void logout()
    {
        record("logout");
        s_sid = string.Empty;
        answer("Logout", 0, string.Empty);
    }

    public static void exitSDK()
    {
        record("exitSDK");
        answer("ExitSDK", exitCode, string.Empty);
    }

    public static void createFloatButton() => record("createFloatButton");

    public static void showFloatButton(float x, float y, bool visible) => record("showFloatButton", x, y, visible);

    public static void destroyFloatButton() => record("destroyFloatButton");

    public static void notifyZone(string zoneName, string roleId, string roleName) => record("notifyZone", zoneName, roleId, roleName);

    public static void submitExtendData(string dataType, string data) => record("submitExtendData", dataType, data);

    public static void pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl)
    {
        record("pay", amount, serverId, roleId, roleName, grade, customInfo);
        answer("Pay", payPaid ? 0 : -2, customInfo);
    }
}
