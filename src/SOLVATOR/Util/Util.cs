using System;
using UnityEngine;

namespace SOLVATOR.D
{
	/// <summary>
	/// Value helpers.
	/// </summary>
	public static class V
	{
		/// <summary>
		/// True on the frame the server clock's second changes.
		/// </summary>
		public static bool bld;

		/// <summary>
		/// True on the frame the server clock's minute changes.
		/// </summary>
		public static bool bli;

		public static int f(string value)
		{
			return int.Parse(value);
		}

		/// <summary>
		/// The share of cur in max, kept in 0..1; 0 when max is 0.
		/// </summary>
		public static float A(float cur, float max)
		{
			return max == 0f ? 0f : Mathf.Clamp01(cur / max);
		}

		/// <summary>
		/// The numbers in a list such as "1;2;3".
		/// </summary>
		public static int[] A(string list, char separator)
		{
			return Array.ConvertAll(list.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries), f);
		}

		/// <summary>
		/// The component of a child found by name (or path).
		/// </summary>
		public static T A<T>(Transform parent, string name) where T : Component
		{
			Transform child = parent.Find(name);
			return child == null ? null : child.GetComponent<T>();
		}
	}

	/// <summary>
	/// Log helpers: A writes a warning, B an error, each under its channel.
	/// </summary>
	public static class H
	{
		public static void A(G channel, string message)
		{
			Debug.LogWarning(string.Format("[{0}] {1}", channel, message));
		}

		public static void B(f channel, string message)
		{
			Debug.LogError(string.Format("[{0}] {1}", channel, message));
		}
	}

	public enum G
	{
		B
	}

	public enum f
	{
		c
	}

	/// <summary>
	/// Chat.
	/// </summary>
	public static class q
	{
		/// <summary>
		/// The chat channels.
		/// </summary>
		public enum wf
		{
			eWorld,
			eGuild,
			ePrivate
		}
	}

	/// <summary>
	/// Time constants.
	/// </summary>
	public static class m
	{
		/// <summary>
		/// The ticks of 1970-01-01, where the server's clock starts.
		/// </summary>
		public const long aye = 621355968000000000L;
	}
}
