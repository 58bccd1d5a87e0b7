using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The game's tables, each read once from Resources/Data/&lt;type name&gt;.txt: one row a line,
	/// values split by ',', '#' starting a comment line. The columns fill the type's public fields
	/// in the order they are declared; column 0 is the row's id.
	/// </summary>
	public class ResTableMng : MonoSingleton<ResTableMng>
	{
		private readonly Dictionary<Type, IDictionary> m_tables = new Dictionary<Type, IDictionary>();

		/// <summary>
		/// The sign-in rewards are read by the sign-in screen itself, when the tables load.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			TextAsset signIn = Resources.Load("Data/SignInTab") as TextAsset;
			UITownSignIn.loadRewardViews(signIn == null ? null : new StringReader(signIn.text));
		}

		public Dictionary<int, T> getTable<T>() where T : new()
		{
			IDictionary table;
			if (!m_tables.TryGetValue(typeof(T), out table))
			{
				table = loadTable<T>();
				m_tables[typeof(T)] = table;
			}
			return (Dictionary<int, T>)table;
		}

		/// <summary>
		/// The row of that id; null when there is none.
		/// </summary>
		public T getInfo<T>(int id) where T : new()
		{
			T info;
			tryGetInfo(id, out info);
			return info;
		}

		public bool tryGetInfo<T>(int id, out T info) where T : new()
		{
			return getTable<T>().TryGetValue(id, out info);
		}

		public bool hasKey<T>(int id) where T : new()
		{
			return getTable<T>().ContainsKey(id);
		}

		private static Dictionary<int, T> loadTable<T>() where T : new()
		{
			Dictionary<int, T> table = new Dictionary<int, T>();
			TextAsset asset = Resources.Load("Data/" + typeof(T).Name) as TextAsset;
			if (asset == null)
			{
				Debug.LogError("no table " + typeof(T).Name);
				return table;
			}
			FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken).ToArray();
			StringReader reader = new StringReader(asset.text);
			string line;
			for (int lineNo = 1; (line = reader.ReadLine()) != null; lineNo++)
			{
				if (line.Trim().Length == 0 || line[0] == '#')
				{
					continue;
				}
				try
				{
					string[] cols = line.Split(',');
					T row = new T();
					for (int i = 0; i < fields.Length && i < cols.Length; i++)
					{
						fields[i].SetValue(row, parse(cols[i].Trim(), fields[i].FieldType));
					}
					table.Add(int.Parse(cols[0]), row);
				}
				catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
				{
					Debug.LogError(string.Format("table {0} has a wrong line({1}): {2}", typeof(T).Name, lineNo, line));
				}
			}
			return table;
		}

		private static object parse(string value, Type type)
		{
			if (type == typeof(string))
			{
				return value;
			}
			if (type == typeof(int[]))
			{
				return Util.parseIntList(value, ';');
			}
			if (type == typeof(CommonFlagData))
			{
				return CommonFlagData.parseItem(value);
			}
			if (type == typeof(List<CommonFlagData>))
			{
				return value.Split(';').Select(CommonFlagData.parseItem).ToList();
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, value);
			}
			return Convert.ChangeType(value.Length == 0 ? "0" : value, type, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
