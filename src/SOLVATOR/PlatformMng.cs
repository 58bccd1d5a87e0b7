/*
 * Singleton front for the platform layer. Awake attaches a PlatformImpl to the same GameObject,
 * and the game calls these methods, which forward to it only when IsThirdPlatform or
 * IsThirdPlatformLogin holds; otherwise they do nothing, return a fallback or show a game-side
 * message box. The three flags nest: IsThirdPlatform needs a non-editor run and a platform object,
 * IsThirdPlatformLogin adds m_isAccessLogin, and IsLoginedThirdPlatform adds the platform's
 * time-limited IsLogined. Message box answers come back by method name to the private callbacks
 * here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace SOLVATOR
{
public class PlatformMng : MonoSingleton<PlatformMng>
{
    /// <summary>
    /// 当前渠道接口
    /// </summary>
    public PlatformBase m_curPlatform;

    /// <summary>
    /// 是否第三方渠道接口
    /// </summary>
    public bool IsThirdPlatform {
        get {
            // 作为渠道必须非编辑器版本，且存在渠道接口
            if (Application.isEditor) {
                return false;
            }
            if (m_curPlatform == null) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 是否第三方渠道登陆接口
    /// </summary>
    public bool IsThirdPlatformLogin
    {
        get {
            return IsThirdPlatform && m_curPlatform.m_isAccessLogin;
        }
    }

    /// <summary>
    /// 是否第三方渠道已登陆
    /// </summary>
    public bool IsLoginedThirdPlatform
    {
        get {
            return IsThirdPlatformLogin && m_curPlatform.IsLogined;
        }
    }

    /// <summary>
    /// 渠道登陆账号
    /// </summary>
    public string LoginAccount
    {
        get {
            if (IsThirdPlatformLogin) {
                return m_curPlatform.m_loginAccount;
            } else {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// 渠道登陆密码
    /// </summary>
    public string LoginPassword
    {
        get {
            if (IsThirdPlatformLogin) {
                return m_curPlatform.m_loginPassword;
            } else {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// 渠道web更新主机remote
    /// </summary>
    public string[] WebUpdateHostRemotes
    {
        get {
            if (IsThirdPlatform) {
                // Outside a platform build this returns null, not an empty array.
                return m_curPlatform.m_webUpdateHostRemotes;
            } else {
                return null;
            }
        }
    }

    /// <summary>
    /// 渠道根目录名
    /// </summary>
    public string PathRootFolder
    {
        get {
            if (IsThirdPlatform) {
                // PlatformImpl does not assign m_pathRootFolder, so this returns its empty
                // default.
                return m_curPlatform.m_pathRootFolder;
            } else {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// 渠道基础资源配置表
    /// </summary>
    public string BaseResCfg
    {
        get {
            if (IsThirdPlatform) {
                return m_curPlatform.m_baseResCfg;
            } else {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// 渠道数据目录名
    /// </summary>
    public string DataRootFolder
    {
        get {
            if (IsThirdPlatform) {
                return m_curPlatform.m_dataRootFolder;
            } else {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// 登陆界面显示方式
    /// </summary>
    public PlatformLoginShowType LoginShowType
    {
        get {
            if (IsThirdPlatformLogin) {
                return m_curPlatform.m_loginShowType;
            } else {
                return PlatformLoginShowType.eManualEnter;
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // After Awake m_curPlatform is set, so IsThirdPlatform then depends on
        // Application.isEditor unless the component is removed.
        m_curPlatform = gameObject.AddComponent<PlatformImpl>();
    }

    /// <summary>
    /// 重置所有状态
    /// </summary>
    public override void Clear()
    {
        // Platform state is reset only outside the editor, where IsThirdPlatform is true.
        base.Clear();

        if (IsThirdPlatform)
        {
            m_curPlatform.Clear();
        }
    }

    /// <summary>
    /// 显示更新版本信息提示
    /// </summary>
    /// <param name="versionUrl"></param>
    /// <param name="mandatoryFlag"></param>
    public void ShowUpdateVersionUrl(string versionUrl, bool mandatoryFlag)
    {
        UIMsgbox.option.reset();
        if (mandatoryFlag) {
            UIMsgbox.option.style = UIMsgbox.Style.ONE_OK_BTN;
            UIMsgbox.option.strContent = "游戏版本过低，请更新";
        } else {
            UIMsgbox.option.style = UIMsgbox.Style.CANCEL_OK_BTN;
            UIMsgbox.option.strContent = "发现新版本，是否更新？";
        }
        // The box counts down from 10 seconds, and its answer is delivered to callBackUpdateUrl by
        // name, with the URL and the flag packed in that order as callbackParam.
        UIMsgbox.option.fCountdown = 10.0f;
        UIMsgbox.option.callbackObj = gameObject;
        UIMsgbox.option.callbackFun = "callBackUpdateUrl";
        UIMsgbox.option.callbackParam = new object[] { versionUrl, mandatoryFlag };
        UIMsgbox.option.contentLineWidth = 600;
        UIMsgbox.option.hideWhenLoading = false;
        IBaseUI<UIMsgbox>.simpleShow();
    }

    private void callBackUpdateUrl(UIMsgbox.Ret ret)
    {
        // Indices 0 and 1 must match the array built in ShowUpdateVersionUrl.
        string versionUrl = (string)((object[])ret.callBackParam)[0];
        bool mandatoryFlag = (bool)((object[])ret.callBackParam)[1];

        if (ret.bOK) {
            if (!string.IsNullOrEmpty(versionUrl)) {
                RuntimeState.Goto(versionUrl);
            } else {
                // With no URL, the platform's app link is opened instead, which does nothing
                // outside a platform build.
                GotoAppLink();
            }
        }

        // A mandatory update quits whether or not the player chose OK.
        if (mandatoryFlag) {
            Main.Instance.quit();
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Exit()
    {
        if (IsThirdPlatform)
        {
            // On a platform build the SDK handles the exit prompt, and PlatformImpl quits from its
            // exit callback. Elsewhere the game asks with its own box.
            m_curPlatform.Exit();
        }
        else
        {
            // 弹框确认操作
            UIMsgbox.option.reset();
            UIMsgbox.option.style = UIMsgbox.Style.CANCEL_OK_BTN;
            UIMsgbox.option.strContent = "是否退出游戏？";
            UIMsgbox.option.callbackObj = gameObject;
            UIMsgbox.option.callbackFun = "callbackExit";
            UIMsgbox.option.contentLineWidth = 600;
            UIMsgbox.option.hideWhenLoading = false;
            IBaseUI<UIMsgbox>.simpleShow();
        }
    }

    private void callbackExit(UIMsgbox.Ret ret)
    {
        if (ret.bOK) {
            Main.Instance.quit();
        }
    }

    #region 帐号相关
    /// <summary>
    /// 进入操作界面
    /// </summary>
    public void LoginIn()
    {
        // Without platform login this does nothing.
        if (IsThirdPlatformLogin)
        {
            m_curPlatform.LoginIn();
        }
    }

    /// <summary>
    /// 注销帐号
    /// </summary>
    public void LoginOut()
    {
        if (IsThirdPlatformLogin)
        {
            m_curPlatform.LoginOut();
        }
        else
        {
            // Without platform login no state is cleared, and only the login scene is loaded.
            SceneMng.Instance.returnLoginScene();
        }
    }
    #endregion

    #region 游戏服务器相关
    /// <summary>
    /// 连接游戏服务器验证
    /// </summary>
    public void ConnectGameServer()
    {
        // Stopping first keeps a single waiting coroutine if this is called again. Both calls use
        // the string name because StopCoroutine by name stops only coroutines that were started by
        // name.
        StopCoroutine("WaitForConnectGameServer");
        StartCoroutine("WaitForConnectGameServer");
    }

    IEnumerator WaitForConnectGameServer()
    {
        while (true)
        {
            // This polls once per frame until the login UI is shown, then triggers its login
            // entry. If the UI never shows, the loop keeps running.
            if (IBaseUI<UILogin>.isSimpleShow())
            {
                IBaseUI<UILogin>.Instance.onLoginEnter();
                break;
            }

            yield return 0;
        }

        yield return 0;
    }

    /// <summary>
    /// 选择游戏服务器
    /// </summary>
    public void SelectGameServer(uint serverID, string serverName)
    {
        // Server and role calls update platform state only outside the editor, and in the editor
        // they are ignored.
        if (IsThirdPlatform)
        {
            m_curPlatform.SelectGameServer(serverID, serverName);
        }
    }
    #endregion

    #region 角色相关
    /// <summary>
    /// 创建角色
    /// </summary>
    public void CreateRole(uint roleID, string roleName)
    {
        if (IsThirdPlatform) {
            m_curPlatform.CreateRole(roleID, roleName);
        }
    }

    /// <summary>
    /// 选择角色
    /// </summary>
    public void SelectRole(uint roleID, string roleName, uint roleLv)
    {
        if (IsThirdPlatform) {
            m_curPlatform.SelectRole(roleID, roleName, roleLv);
        }
    }

    /// <summary>
    /// 处理登录成功
    /// </summary>
    public void ProcessLoginSucc()
    {
        if (IsThirdPlatform) {
            m_curPlatform.ProcessLoginSucc();
        }
    }

    /// <summary>
    /// 角色升级
    /// </summary>
    /// <param name="roleLv"></param>
    public void RoleLevelUp(uint roleID, string roleName, uint roleLv)
    {
        if (IsThirdPlatform) {
            m_curPlatform.RoleLevelUp(roleID, roleName, roleLv);
        }
    }
    #endregion

    #region 游戏中心相关
    /// <summary>
    /// 进入应用链接
    /// </summary>
    public void GotoAppLink()
    {
        if (IsThirdPlatform)
        {
            m_curPlatform.GotoAppLink();
        }
    }

    /// <summary>
    /// 游戏中心
    /// </summary>
    public void More()
    {
        if (IsThirdPlatform)
        {
            m_curPlatform.More();
        }
    }
    #endregion

    #region 账号安全相关
    /// <summary>
    /// 领取新手账号安全礼包
    /// </summary>
    public bool GetAccountCode()
    {
        // Outside a platform build this returns false, and PlatformBase also returns false unless
        // a subclass overrides it.
        if (IsThirdPlatform)
        {
            return m_curPlatform.GetAccountCode();
        }

        return false;
    }
    #endregion

    #region 支付相关
    /// <summary>
    /// 进入支付界面
    /// </summary>
    public void EnterPayPanel()
    {
        if (IsThirdPlatform)
        {
            m_curPlatform.EnterPayPanel();
        }
    }

    /// <summary>
    /// 充值
    /// </summary>
    public void Pay(int storeID)
    {
        if (IsThirdPlatform)
        {
            // Only platform builds request orders, and PlatformBase.Pay also drops repeats within
            // one second.
            m_curPlatform.Pay(storeID);
        }
    }
    #endregion
}
}
