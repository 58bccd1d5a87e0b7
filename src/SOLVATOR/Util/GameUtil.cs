using System.Collections.Generic;
using UnityEngine;

namespace SOLVATOR
{
	public static class GameUtil
	{
		private static readonly System.Random s_random = new System.Random();

		/// <summary>
		/// An input's check of each typed character: letters (Chinese ones too) and digits are
		/// kept, anything else is refused (0).
		/// </summary>
		public static char validateNameChar(string text, int charIndex, char addedChar)
		{
			return char.IsLetterOrDigit(addedChar) ? addedChar : '\0';
		}

		/// <summary>
		/// Whether every character of the name is one a name may hold.
		/// </summary>
		public static bool isValidName(string name)
		{
			for (int i = 0; i < name.Length; i++)
			{
				if (validateNameChar(name, i, name[i]) == '\0')
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A surname and a given name for the sex (0 male, 1 female), from NameInfoTab.
		/// </summary>
		public static string randomName(int sex)
		{
			List<string> surnames = new List<string>();
			List<string> names = new List<string>();
			foreach (NameInfoTab row in MonoSingleton<ResTableMng>.Instance.getTable<NameInfoTab>().Values)
			{
				if (row.surname.Length > 0)
				{
					surnames.Add(row.surname);
				}
				string name = sex == 1 ? row.femaleName : row.maleName;
				if (name.Length > 0)
				{
					names.Add(name);
				}
			}
			return surnames[s_random.Next(surnames.Count)] + names[s_random.Next(names.Count)];
		}

		/// <summary>
		/// The component of the first object of that name below parent, at any depth.
		/// </summary>
		public static T findChild<T>(Transform parent, string name) where T : Component
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				T found = child.name == name ? child.GetComponent<T>() : findChild<T>(child, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
