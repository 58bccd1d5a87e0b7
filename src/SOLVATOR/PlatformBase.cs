/*
 * Base behaviour for a platform integration: it holds login, server, role and payment state,
 * checks login against a time limit, and drives a payment round trip between the game server and a
 * platform SDK. Pay requests an order with a StoreCharge message. The server's reply reaches
 * onPostNetMsg and starts StartSDKPay. The SDK's JSON result is routed by OnCallbackSDK, or by a
 * subclass's own router, to OnPay, which sends StoreChargeOK on success. The StoreChargeOK reply
 * then closes the flow. Subclasses override the virtual hooks to call the real SDK.
 */
using System.Collections.Generic;
using UnityEngine;
using Build;
using Config;
using GameNet.Protocol;
using GameStructs;
using SOLVATOR.LuaFunc;

namespace SOLVATOR
{
/// <summary>
/// Read through PlatformMng.LoginShowType, which falls back to eManualEnter when platform login is
/// not in use.
/// </summary>
public enum PlatformLoginShowType
{
    /// <summary>
    /// 手动进入游戏
    /// </summary>
    eManualEnter,

    /// <summary>
    /// 自动进入游戏
    /// </summary>
    eAutoEnter
}

/// <summary>
/// Awake registers onPostNetMsg with NetMng, so a subclass that overrides Awake must call
/// base.Awake to receive the order replies.
/// </summary>
public abstract class PlatformBase : MonoBehaviour
{
    #region 基础变量
    /// <summary>
    /// 是否访问登陆界面
    /// </summary>
    public bool m_isAccessLogin;

    /// <summary>
    /// 登陆账号
    /// </summary>
    public string m_loginAccount = string.Empty;

    /// <summary>
    /// 登陆密码
    /// </summary>
    public string m_loginPassword = string.Empty;

    /// <summary>
    /// 登录验证有效时间
    /// </summary>
    public float m_loginValidTime = 60.0f;

    /// <summary>
    /// 选择的游戏服务器ID
    /// </summary>
    public uint m_selectServerID;

    /// <summary>
    /// 选择的游戏服务器名
    /// </summary>
    public string m_selectServerName = string.Empty;

    /// <summary>
    /// 选择的角色ID
    /// </summary>
    public uint m_selectRoleID;

    /// <summary>
    /// 选择的角色名
    /// </summary>
    public string m_selectRoleName = string.Empty;

    /// <summary>
    /// 选择的角色等级
    /// </summary>
    public uint m_selectRoleLevel;

    /// <summary>
    /// web更新主机remote
    /// </summary>
    public string[] m_webUpdateHostRemotes;

    /// <summary>
    /// 登陆界面显示方式
    /// </summary>
    public PlatformLoginShowType m_loginShowType;
    #endregion

    #region 渠道包资源相关
    /// <summary>
    /// 根目录名
    /// </summary>
    public string m_pathRootFolder = string.Empty;

    /// <summary>
    /// 基础资源配置表
    /// </summary>
    public string m_baseResCfg = string.Empty;

    /// <summary>
    /// 数据目录名
    /// </summary>
    public string m_dataRootFolder = string.Empty;
    #endregion

    #region 渠道通用变量
    /// <summary>
    /// 是否登陆成功
    /// </summary>
    protected bool m_isLogined;

    /// <summary>
    /// 最近登陆成功时间
    /// </summary>
    protected float m_lastLoginSuccTime = -999.0f;

    /// <summary>
    /// 最近请求订单ID的时间
    /// </summary>
    protected float m_lastRequestOrderIDTime = -999.0f;
    #endregion

    #region 支付相关
    /// <summary>
    /// 是否正在交易中
    /// </summary>
    protected bool m_isDoingPay;

    /// <summary>
    /// 当前充值信息
    /// </summary>
    protected StoreChargeInfo m_curStoreChargeInfo;
    #endregion

    /// <summary>
    /// 是否已成功登陆
    /// </summary>
    public bool IsLogined
    {
        get {
            // Login counts only within m_loginValidTime seconds of the last LoginSucc. With
            // success at 100 s and the default of 60, this is true at 159.9 s and false from 160 s
            // on.
            return m_isLogined && (Time.realtimeSinceStartup - m_lastLoginSuccTime) < m_loginValidTime;
        }
    }

    protected virtual void Awake()
    {
        // 监听网络事件
        NetMng.Instance.regeditListener(onPostNetMsg);
    }

    protected virtual void Start()
    {
        
    }

    /// <summary>
    /// 重置对象
    /// </summary>
    public virtual void Clear()
    {
        m_isLogined = false;
        m_loginAccount = string.Empty;
        m_loginPassword = string.Empty;
        m_selectServerID = 0;
        m_selectServerName = string.Empty;
        m_selectRoleID = 0;
        m_selectRoleName = string.Empty;
        m_selectRoleLevel = 0;

        // The value -999 puts both stamps far in the past, so after a reset neither the login
        // window nor the one-second pay filter is active. m_loginValidTime, m_isAccessLogin, the
        // host list and the folder fields are not reset.
        m_lastLoginSuccTime = -999.0f;
        m_isDoingPay = false;
        m_lastRequestOrderIDTime = -999.0f;
        m_curStoreChargeInfo = null;
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public virtual void Exit()
    {
        Application.Quit();
    }

    #region 帐号相关
    /// <summary>
    /// 登陆
    /// </summary>
    public virtual void LoginIn()
    {

    }

    /// <summary>
    /// 登陆成功
    /// </summary>
    /// <param name="account"></param>
    protected virtual void LoginSucc(string account, string password)
    {
        m_loginAccount = account;
        m_loginPassword = password;
        m_isLogined = true;
        m_lastLoginSuccTime = Time.realtimeSinceStartup;

        // The connection goes through PlatformMng, which waits until the login UI is shown and
        // then triggers its login entry.
        ConnectGameServer();
    }

    /// <summary>
    /// 登出
    /// </summary>
    public virtual void LoginOut()
    {
        Clear();

        // State is cleared before the login scene is loaded. PlatformImpl.LoginOut calls this
        // first and only then logs the SDK out.
        SceneMng.Instance.returnLoginScene();
    }
    #endregion

    #region 游戏服务器相关
    /// <summary>
    /// 连接游戏服务器验证
    /// </summary>
    public virtual void ConnectGameServer()
    {
        PlatformMng.Instance.ConnectGameServer();
    }

    /// <summary>
    /// 选择游戏服务器
    /// </summary>
    public virtual void SelectGameServer(uint serverID, string serverName)
    {
        m_selectServerID = serverID;
        m_selectServerName = serverName;
    }
    #endregion

    #region 角色相关
    /// <summary>
    /// 创建角色
    /// </summary>
    public virtual void CreateRole(uint roleID, string roleName)
    {
        m_selectRoleID = roleID;
        m_selectRoleName = roleName;
        // A new role starts at level 1. SelectRole and RoleLevelUp overwrite the same three
        // fields.
        m_selectRoleLevel = 1;
    }

    /// <summary>
    /// 选择角色
    /// </summary>
    public virtual void SelectRole(uint roleID, string roleName, uint roleLv)
    {
        m_selectRoleID = roleID;
        m_selectRoleName = roleName;
        m_selectRoleLevel = roleLv;
    }

    /// <summary>
    /// 处理登录成功
    /// </summary>
    public virtual void ProcessLoginSucc()
    {

    }

    /// <summary>
    /// 角色升级
    /// </summary>
    public virtual void RoleLevelUp(uint roleID, string roleName, uint roleLv)
    {
        m_selectRoleID = roleID;
        m_selectRoleName = roleName;
        m_selectRoleLevel = roleLv;
    }
    #endregion

    #region 游戏中心相关
    /// <summary>
    /// 进入应用链接
    /// </summary>
    public virtual void GotoAppLink()
    {

    }

    /// <summary>
    /// 游戏中心
    /// </summary>
    public virtual void More()
    {

    }
    #endregion

    #region 账号安全相关
    /// <summary>
    /// 领取新手账号安全礼包
    /// </summary>
    public virtual bool GetAccountCode()
    {
        return false;
    }
    #endregion

    #region 支付相关
    /// <summary>
    /// 进入支付界面
    /// </summary>
    public virtual void EnterPayPanel()
    {

    }

    /// <summary>
    /// 充值
    /// </summary>
    public virtual void Pay(int storeID)
    {
        // 过滤1秒内的连续支付操作
        if ((RuntimeState.fTime - m_lastRequestOrderIDTime) < 1.0f)
        {
            return;
        }
        // Example: a Pay at fTime 10.0 sends and stores 10.0, another at 10.5 returns above, and
        // one at 11.0 sends again. The -999 start value lets the first call through.
        m_lastRequestOrderIDTime = RuntimeState.fTime;

        // 请求充值订单信息
        StoreChargeInfo msg = new StoreChargeInfo();
        msg.storeID = storeID;
        // Only the timestamp changes here. The order reply is handled in onPostNetMsg, which calls
        // StartSDKPay.
        NetMng.Instance.SendProto(CmdEnum.StoreCharge, msg);
    }

    /// <summary>
    /// 开始进入交易流程
    /// </summary>
    protected virtual void StartSDKPay(StoreChargeInfo storeChargeInfo)
    {
        // While m_isDoingPay is true, onPostNetMsg drops further StoreCharge replies. EndSDKPay
        // clears it, either from the SDK pay callback or from the StoreChargeOK reply.
        m_isDoingPay = true;
        m_curStoreChargeInfo = storeChargeInfo;
    }

    /// <summary>
    /// 结束交易流程
    /// </summary>
    protected virtual void EndSDKPay()
    {
        m_isDoingPay = false;
    }

    /// <summary>
    /// 支付完成，提交服务器回调信息
    /// </summary>
    protected virtual void SubmitPayResult(string cbInfo)
    {
        StoreChargeInfo msg = new StoreChargeInfo();
        // This requires m_curStoreChargeInfo, set by StartSDKPay, and both OnPay versions check it
        // for null before calling. The order's storeID and cpOrderID are copied into a new
        // message, with cbInfo as payResult.
        msg.storeID = m_curStoreChargeInfo.storeID;
        msg.cpOrderID = m_curStoreChargeInfo.cpOrderID;
        msg.payResult = cbInfo;
        NetMng.Instance.SendProto(CmdEnum.StoreChargeOK, msg);
    }
    #endregion

    #region 平台回调
    protected virtual void OnLog(string error)
    {
        Debug.Log(error);
    }

    protected virtual void OnLogWarning(string error)
    {
        Debug.LogWarning(error);
    }

    protected virtual void OnLogError(string error)
    {
        Debug.LogError(error);
    }

    /// <summary>
    /// 平台统一回调接口
    /// </summary>
    /// <param name="data">回调数据</param>
    protected virtual void OnCallbackSDK(string data)
    {
        Debug.Log($"OnCallbackSDK: {data}");
        // The JSON must decode to an object with a string unity_key. Any other JSON makes dictCB
        // null, a missing key throws, and unknown keys fall through the switch without effect.
        Dictionary<string, object> dictCB = JsonCodec.Deserialize(data) as Dictionary<string, object>;
        string strUnityKey = (string)dictCB["unity_key"];
        switch (strUnityKey)
        {
            case "init":
                OnInit(dictCB);
                break;
            case "login":
                OnLogin(dictCB);
                break;
            case "loginOut":
                OnLoginOut(dictCB);
                break;
            case "pay":
                OnPay(dictCB);
                break;
            case "exit":
                OnExit(dictCB);
                break;
            case "changeAccount":
                OnChangeAccount(dictCB);
                break;
            case "sessionInvalid":
                OnSessionInvalid(dictCB);
                break;
        }
    }

    protected virtual void OnInit(Dictionary<string, object> cbInitRslt)
    {

    }

    protected virtual void OnLogin(Dictionary<string, object> cbLoginRslt)
    {

    }

    protected virtual void OnLoginOut(Dictionary<string, object> cbLogoutRslt)
    {

    }

    protected virtual void OnPay(Dictionary<string, object> cbPayRslt)
    {
        // The pay flag is cleared before the code is checked, so a failed or cancelled payment
        // also frees the way for the next order.
        EndSDKPay();

        // The cast expects unity_code boxed as a long, and a value boxed as any other type throws
        // InvalidCastException.
        int code = (int)(long)cbPayRslt["unity_code"];
        if (code == SdkErrorCodes.SuccessCode)
        {
            if (m_curStoreChargeInfo != null)
            {
                // The order ID itself is sent as the pay result.
                SubmitPayResult(m_curStoreChargeInfo.cpOrderID);
            }
        }
    }

    protected virtual void OnExit(Dictionary<string, object> cbExitRslt)
    {
        // The base quits on every exit callback, whatever it contains, while PlatformImpl quits
        // only on success.
        Application.Quit();
    }

    protected virtual void OnChangeAccount(Dictionary<string, object> cbChangeAccountRslt)
    {
        // A changed account and an invalid session follow the same path as LoginOut: state is
        // reset, then the login scene is loaded.
        Clear();

        SceneMng.Instance.returnLoginScene();
    }

    protected virtual void OnSessionInvalid(Dictionary<string, object> cbSessionInvalidRslt)
    {
        Clear();

        SceneMng.Instance.returnLoginScene();
    }
    #endregion

    protected virtual void Update()
    {

    }

    /// <summary>
    /// 网络消息
    /// </summary>
    /// <param name="msg">消息内容</param>
    public virtual void onPostNetMsg(CMessage msg)
    {
        if (msg.m_protoBody.cmd == CmdEnum.StoreCharge)
        {
            StoreChargeInfo rslt = (StoreChargeInfo)msg.GetProtoObj(typeof(StoreChargeInfo));
            if (rslt == null)
                return;

            if (m_isDoingPay)
            {
                // A second order reply that arrives while a payment is open is dropped with a red
                // top tip, and the first order stays in m_curStoreChargeInfo.
                IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]上一个充值操作未完成", 28);
                Debug.Log($"StoreCharge: skip {rslt.storeID} {rslt.cpOrderID}");
                return;
            }

            Debug.Log($"StoreCharge: ok {rslt.storeID} {rslt.cpOrderID}");
            StartSDKPay(rslt);
        }
        else if (msg.m_protoBody.cmd == CmdEnum.StoreChargeOK)
        {
            // The reply body is not read, and the stored order is used only for logging. A null
            // order, meaning no payment was started or Clear ran, ends handling here.
            StoreChargeInfo rslt = m_curStoreChargeInfo;
            if (rslt == null)
                return;

            // 如果没有等到SDK回调，表示支付失败. 如果已经收到回调，表示正常结束
            if (m_isDoingPay)
            {
                Debug.Log($"StoreChargeOK: sdk failed callback {rslt.storeID} {rslt.cpOrderID}");
                EndSDKPay();
            }
            else
            {
                Debug.Log($"StoreChargeOK: sdk succ callback done {rslt.storeID} {rslt.cpOrderID}");
            }
        }
    }
}
}
