/*
 * Static settings that PlatformImpl reads to initialise and call the SDK. GameKey is filled from
 * SecretProvider.Rd() when the type initialises, and SdkLoggedIn records whether the SDK login
 * callback reported success.
 */
using App.Text;
namespace Config
{
public static class SdkSettings
{
    public static int CpId = 0;
    public static int GameId = 0;
    public static int ServerId;
    public static string GameKey = SecretProvider.Rd();
    public static bool DebugMode = true;

    public static int LogLevel = 2;

    public static int Orientation = 1;

    public static int LoginUiSwitch = 1;

    public static bool ShowFloatButtonOnStart;

    public static bool EnableExitPrompt;

    public static bool SpareFlag;
    public static int SpareValue;

    public static string PayExtraData = string.Empty;

    public static bool SdkLoggedIn;
}
}
