using UnityEngine;

[System.Serializable]
/// <summary>
/// Static helper functions are a dime a dozen. I find it useful to keep them all in one place,
/// as this way they don't clutter up the rest of the code and are easier to find.
/// </summary>

public static class Utility
{
		/// <summary>
		/// Scaled game time in seconds, so buff timers follow Time.timeScale.
		/// </summary>
		public static float curTime {
				get {
						return Time.time;
				}
				
		}


}
