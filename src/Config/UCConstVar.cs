/*
 * Constants for SDK callbacks: SdkCallbackNames holds the event indices and the callback type
 * strings, and SdkErrorCodes holds the result codes compared against the "code" entry of decoded
 * callback dictionaries. The strings and the codes are kept here for the whole platform layer, but
 * the routing switch in PlatformImpl writes its own literals instead of using these constants.
 */
namespace Config {
// SDK回调类型常量
public class SdkCallbackNames {
    /// <summary>
    /// Indices start over at zero in each group (init/login/logout, pay/exit, float menu/user
    /// center/enter UI), so a value names an event only together with its group.
    /// </summary>
    public const int InitEventIndex   = 0;
    public const int LoginEventIndex  = 1;
    public const int LogoutEventIndex = 2;

    public const int PayEventIndex  = 0;
    public const int ExitEventIndex = 1;

    public const int FloatMenuEventIndex  = 0;
    public const int UserCenterEventIndex = 1;
    public const int EnterUiEventIndex    = 2;

    /// <summary>
    /// These strings equal the callbackType values switched on in PlatformImpl.OnUCGameSdkCallback,
    /// which repeats them as literals, so editing a constant here does not change how callbacks are
    /// routed.
    /// </summary>
    public const string InitSdkEventName       = "InitSDK";
    public const string LoginEventName         = "Login";
    public const string LogoutEventName        = "Logout";
    public const string FloatMenuEventName     = "FloatMenu";
    public const string UserCenterEventName    = "UserCenter";
    public const string EnterUiEventName       = "EnterUI";
    public const string PayEventName           = "Pay";
    public const string UPointChargeEventName  = "UPointCharge";
    public const string IsUcVipEventName       = "IsUCVip";
    public const string GetUcVipInfoEventName  = "GetUCVipInfo";
    public const string ExitSdkEventName       = "ExitSDK";
}

// SDK回调结果编码
public class SdkErrorCodes {
    /// <summary>
    /// Zero is success and every failure is negative. Only SuccessCode and LoginUiExitCode are
    /// compared in the code shown.
    /// </summary>
    public const int SuccessCode        = 0;
    public const int CancelledCode      = -2;
    public const int ParamErrorCode     = -10;
    public const int NetworkErrorCode   = -11;
    public const int SystemErrorCode    = -12;
    public const int UnknownErrorCode   = -100;
    public const int OrderFailedCode    = -200;
    public const int OrderDuplicateCode = -201;
    public const int OrderInvalidCode   = -201;
    public const int OrderTimeoutCode   = -202;
    public const int LoginFailedCode    = -203;
    public const int AccountBannedCode  = -300;
    public const int ServerBusyCode     = -400;
    public const int ServerClosedCode   = -401;
    public const int SdkErrorCode       = -500;
    /// <summary>
    /// The login callback reports this when the login UI is closed without logging in, and
    /// PlatformImpl.OnLogin then reopens SDK login while SdkSettings.SdkLoggedIn is false.
    /// </summary>
    public const int LoginUiExitCode    = -600;
    public const int SessionErrorCode   = -700;
    public const int SessionExpiredCode = -701;
    public const int ExitRejectedCode   = -702;
    public const int RoleErrorCode      = -800;
    public const int RoleNotFoundCode   = -801;
    public const int UnknownRoleCode    = -900;
}
}
