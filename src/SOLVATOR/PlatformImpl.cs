/*
 * Android implementation of PlatformBase that drives UCGameSdk. Awake builds the Java bridge and
 * initialises the SDK from SdkSettings, and the overrides forward login, logout, exit, role and
 * payment actions to the SDK. OnUCGameSdkCallback decodes the SDK's JSON callbacks and routes them
 * by callbackType to the On* handlers. SdkSettings.SdkLoggedIn tracks the SDK login apart from the
 * base class's time-limited login state.
 */
using System.Collections.Generic;
using UnityEngine;
using Build;
using Config;
using SOLVATOR;
using SOLVATOR.LuaFunc;

namespace SOLVATOR
{
public class PlatformImpl : PlatformBase
{
    private const bool DebugMode = false;
    private AndroidJavaClass m_javaSDK = null;

    protected override void Awake()
    {
        base.Awake();

        // In the editor only base.Awake runs, so m_javaSDK stays null and the platform fields keep
        // their defaults. PlatformMng also treats the editor as having no third-party platform.
        if (Application.isEditor)
        {
            return;
        }

        // 构造调用
        m_javaSDK = new AndroidJavaClass("com.dravarex.jfcq.uc.MainActivity");

        // 参数初始化
        m_isAccessLogin = true;
        m_loginShowType = PlatformLoginShowType.eAutoEnter;
        m_webUpdateHostRemotes = new string[]
        {
            "203.0.113.10",
        };
        m_dataRootFolder = "Data_uc";
        m_baseResCfg = "Data_uc/baseResCfg";
        RuntimeState.platformFlagCur = PlatformFlag.Android_uc;

        // 初始化sdk
        m_javaSDK.CallStatic("init", name, "OnUCGameSdkCallback", string.Empty);
        // DebugMode is forced to false before initSDK reads it, overriding the true default in
        // SdkSettings.
        SdkSettings.DebugMode = false;
        UCGameSdk.setLogLevel(SdkSettings.LogLevel);
        UCGameSdk.setOrientation(SdkSettings.Orientation);
        UCGameSdk.setLoginUISwitch(SdkSettings.LoginUiSwitch);
        UCGameSdk.initSDK(SdkSettings.DebugMode, SdkSettings.LogLevel, SdkSettings.CpId, SdkSettings.GameId, SdkSettings.ServerId, SdkSettings.GameKey, SdkSettings.ShowFloatButtonOnStart, SdkSettings.EnableExitPrompt);
    }

    public override void LoginIn()
    {
        UCGameSdk.login(false, string.Empty);
    }

    public override void LoginOut()
    {
        // Base state is cleared and the login scene loaded before the SDK logout. The flag is
        // cleared before logout is called, so a repeated LoginOut does not call it twice.
        base.LoginOut();

        // 注销账号
        if (SdkSettings.SdkLoggedIn)
        {
            SdkSettings.SdkLoggedIn = false;
            UCGameSdk.logout();
        }
    }

    public override void Exit()
    {
        UCGameSdk.exitSDK();
    }

    public override void SelectRole(uint roleID, string roleName, uint roleLv)
    {
        base.SelectRole(roleID, roleName, roleLv);

        // This uses the server ID and name stored by SelectGameServer, so that call must come
        // first; otherwise an empty zone name and zone ID 0 are reported.
        UCGameSdk.notifyZone(m_selectServerName, m_selectRoleID.ToString(), m_selectRoleName);

        // 构造需要提交的游戏角色信息，务必确保将CP游戏当前进入的游戏区服信息（包括区服id、区服名
        // 等信息）传入SDK，以便充值到账接口可以准确匹配回调游戏方的区服，避免将玩家的元宝充值在错
        // 误的区服中
        Dictionary<string, object> dataGameRole = new Dictionary<string, object>();
        dataGameRole.Add("roleId", m_selectRoleID);
        dataGameRole.Add("roleName", m_selectRoleName);
        dataGameRole.Add("roleLevel", m_selectRoleLevel);
        dataGameRole.Add("zoneId", m_selectServerID);
        dataGameRole.Add("zoneName", m_selectServerName);
        UCGameSdk.submitExtendData("loginGameRole", JsonCodec.Serialize(dataGameRole));
    }

    protected override void StartSDKPay(StoreChargeInfo storeChargeInfo)
    {
        base.StartSDKPay(storeChargeInfo);

        // singleRmbFen is divided by 100, so 600 becomes 6.0. The server ID passed is
        // SdkSettings.ServerId, not m_selectServerID.
        UCGameSdk.pay(false, storeChargeInfo.singleRmbFen / 100.0f, SdkSettings.ServerId, m_selectRoleID.ToString(), m_selectRoleName, m_selectRoleLevel.ToString(), storeChargeInfo.cpOrderID, SdkSettings.PayExtraData);
    }

    protected override void OnInit(Dictionary<string, object> cbInitRslt)
    {
        base.OnInit(cbInitRslt);

        int ret = (int)(long)cbInitRslt["code"];
        if (ret == SdkErrorCodes.SuccessCode)
        {
            Debug.Log("init succeeded");
            // The float button is created only after a successful init. OnLogin shows it and
            // OnLoginOut destroys it.
            UCGameSdk.createFloatButton();
        }
        else
        {
            Debug.Log(string.Format("Failed initing UC game sdk, code={0}, msg={1}", ret, (string)cbInitRslt["data"]));
        }
    }

    protected override void OnLogin(Dictionary<string, object> cbLoginRslt)
    {
        base.OnLogin(cbLoginRslt);

        int ret = (int)(long)cbLoginRslt["code"];
        if (ret == SdkErrorCodes.SuccessCode)
        {
            // The session ID from the SDK serves as both account and password for LoginSucc, which
            // starts the game-server connection.
            string sid = UCGameSdk.getSid();
            Debug.Log("login succeeded");

            SdkSettings.SdkLoggedIn = true;

            UCGameSdk.showFloatButton(100.0f, 20.0f, true);// 显示悬浮按钮

            LoginSucc(sid, sid);
        }
        else if (ret == SdkErrorCodes.LoginUiExitCode)
        {
            // 用户退出登录界面
            Debug.Log("login UI exit, back to game UI");

            // Closing the login UI or failing to log in reopens SDK login while the SDK is not
            // logged in, so the player is prompted again until login succeeds.
            if (!SdkSettings.SdkLoggedIn)
            {
                LoginIn();
            }
        }
        else
        {
            Debug.Log(string.Format("Failed login, code={0}, msg={1}", ret, (string)cbLoginRslt["data"]));

            if (!SdkSettings.SdkLoggedIn)
            {
                LoginIn();
            }
        }
    }

    protected override void OnLoginOut(Dictionary<string, object> cbLogoutRslt)
    {
        base.OnLoginOut(cbLogoutRslt);

        int ret = (int)(long)cbLogoutRslt["code"];
        if (ret == SdkErrorCodes.SuccessCode)
        {
            // A successful SDK logout clears only the SDK flag and the float button. The base
            // login state is left to LoginOut.
            SdkSettings.SdkLoggedIn = false;

            UCGameSdk.destroyFloatButton();
        }
        else
        {
            Debug.Log(string.Format("unknown error: code={0}, msg={1}", ret, (string)cbLogoutRslt["data"]));
        }
    }

    protected override void OnPay(Dictionary<string, object> cbPayRslt)
    {
        // This matches the base OnPay except that the result code is read from code instead of
        // unity_code, and base.OnPay is not called.
        EndSDKPay();

        int ret = (int)(long)cbPayRslt["code"];
        if (ret == SdkErrorCodes.SuccessCode)
        {
            if (m_curStoreChargeInfo != null)
            {
                SubmitPayResult(m_curStoreChargeInfo.cpOrderID);
            }
        }
    }

    protected override void OnExit(Dictionary<string, object> cbExitRslt)
    {
        int code = (int)(long)cbExitRslt["code"];
        // Only SuccessCode, the user confirming the exit, quits; any other code keeps the game running.
        if (code == SdkErrorCodes.SuccessCode)
        {
            Application.Quit();
        }
    }

    protected void OnUCGameSdkCallback(string data)
    {
        Debug.Log("OnUCGameSdkCallback message: strJson=" + data);
        Dictionary<string, object> dictCB = JsonCodec.Deserialize(data) as Dictionary<string, object>;
        // FloatMenu through GetUCVipInfo and unknown callback types do nothing. JSON that is not
        // an object, or a missing callbackType, fails the same way as in OnCallbackSDK.
        string callbackType = (string)dictCB["callbackType"];
        switch (callbackType)
        {
            case "InitSDK":
                OnInit(dictCB);
                break;
            case "Login":
                OnLogin(dictCB);
                break;
            case "Logout":
                OnLoginOut(dictCB);
                break;
            case "Pay":
                OnPay(dictCB);
                break;
            case "ExitSDK":
                OnExit(dictCB);
                break;
            case "FloatMenu":
                break;
            case "UserCenter":
                break;
            case "EnterUI":
                break;
            case "UPointCharge":
                break;
            case "IsUCVip":
                break;
            case "GetUCVipInfo":
                break;
        }
    }
}
}
