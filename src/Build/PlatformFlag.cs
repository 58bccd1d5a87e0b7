namespace Build
{
/// <summary>
/// The channel a build runs on; None until a channel adapter sets it.
/// </summary>
public enum PlatformFlag
{
    None,
    Android_uc
}
}
