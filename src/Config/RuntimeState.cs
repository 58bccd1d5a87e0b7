using Build;
using UnityEngine;

namespace Config
{
/// <summary>
/// State of the running game.
/// </summary>
public static class RuntimeState
{
    /// <summary>
    /// The channel the game runs on, set by the channel adapter.
    /// </summary>
    public static PlatformFlag platformFlagCur;

    /// <summary>
    /// Game time in seconds.
    /// </summary>
    public static float fTime
    {
        get { return Time.time; }
    }

    /// <summary>
    /// Whether each coordinate of a and b differs by less than precision.
    /// </summary>
    public static bool isEqual(Vector3 a, Vector3 b, float precision)
    {
        return System.Math.Abs(a.x - b.x) < precision && System.Math.Abs(a.y - b.y) < precision && System.Math.Abs(a.z - b.z) < precision;
    }

    /// <summary>
    /// Opens a web page.
    /// </summary>
    public static void Goto(string url)
    {
        Application.OpenURL(url);
    }
}
}
