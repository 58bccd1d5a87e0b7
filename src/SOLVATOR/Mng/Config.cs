using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A server an account entered.
	/// </summary>
	public class HistoryServerCfg
	{
		public string account;

		public ServerInfo serverInfo;
	}

	/// <summary>
	/// The player's settings, kept in config.json under Application.persistentDataPath.
	/// </summary>
	public class Config : MonoSingleton<Config>
	{
		private class ConfigData
		{
			/// <summary>
			/// Newest first.
			/// </summary>
			public List<HistoryServerCfg> historyServers = new List<HistoryServerCfg>();
		}

		private static readonly JsonSerializerOptions s_jsonOptions = new JsonSerializerOptions { IncludeFields = true };

		private ConfigData m_data;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "config.json"); }
		}

		protected override void Awake()
		{
			base.Awake();
			m_data = File.Exists(FilePath) ? JsonSerializer.Deserialize<ConfigData>(File.ReadAllText(FilePath), s_jsonOptions) : new ConfigData();
		}

		public void writeConfig()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(m_data, s_jsonOptions));
		}

		/// <summary>
		/// The servers the account entered, the most recent first, or the oldest first.
		/// </summary>
		public List<HistoryServerCfg> getHistoryServerCfgList(string account, bool newestFirst)
		{
			List<HistoryServerCfg> list = m_data.historyServers.FindAll(cfg => cfg.account == account);
			if (!newestFirst)
			{
				list.Reverse();
			}
			return list;
		}

		/// <summary>
		/// Records that the account entered the server, as its most recent one.
		/// </summary>
		public void addHistoryServer(string account, ServerInfo serverInfo)
		{
			m_data.historyServers.RemoveAll(cfg => cfg.account == account && cfg.serverInfo.serverID == serverInfo.serverID);
			m_data.historyServers.Insert(0, new HistoryServerCfg { account = account, serverInfo = serverInfo });
			writeConfig();
		}
	}
}
