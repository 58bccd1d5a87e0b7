using System;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// Value helpers, and the server clock's changes on this frame.
	/// </summary>
	public static class Util
	{
		/// <summary>
		/// True on the frame the server clock's second changes.
		/// </summary>
		public static bool secondChanged;

		/// <summary>
		/// True on the frame the server clock's minute changes.
		/// </summary>
		public static bool minuteChanged;

		/// <summary>
		/// The share of cur in max, kept in 0..1; 0 when max is 0.
		/// </summary>
		public static float progress(float cur, float max)
		{
			return max == 0f ? 0f : Mathf.Clamp01(cur / max);
		}

		/// <summary>
		/// The numbers in a list such as "1;2;3".
		/// </summary>
		public static int[] parseIntList(string list, char separator)
		{
			return Array.ConvertAll(list.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
		}
	}

	/// <summary>
	/// Log helpers: warning and error, each under its channel.
	/// </summary>
	public static class GameLog
	{
		public static void warning(LogChannel channel, string message)
		{
			Debug.LogWarning(string.Format("[{0}] {1}", channel, message));
		}

		public static void error(LogChannel channel, string message)
		{
			Debug.LogError(string.Format("[{0}] {1}", channel, message));
		}
	}

	/// <summary>
	/// What a log line is about.
	/// </summary>
	public enum LogChannel
	{
		Table
	}
}
