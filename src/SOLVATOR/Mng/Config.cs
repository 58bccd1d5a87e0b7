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
	/// The player's settings, kept in config.json under Application.persistentDataPath: the
	/// servers entered, music, sounds, graphics quality, bloom and how many players the town shows.
	/// Each apply* takes effect at once and, with save, is written at once.
	/// </summary>
	public class Config : MonoSingleton<Config>
	{
		private class ConfigData
		{
			/// <summary>
			/// Newest first.
			/// </summary>
			public List<HistoryServerCfg> historyServers = new List<HistoryServerCfg>();

			public bool bg = true;

			public bool se = true;

			public int quality = 2;

			public bool bloom;

			public int showRoleCount = 10;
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
			applyBG(m_data.bg, false);
			applySE(m_data.se, false);
			applyGraphicQuality(m_data.quality, false);
			applyImageEffectBloom(m_data.bloom, false);
			applyShowRoleCount(m_data.showRoleCount, false);
		}

		private void applied(bool save)
		{
			if (save)
			{
				writeConfig();
			}
		}

		public void applyBG(bool enable, bool save)
		{
			m_data.bg = MonoSingleton<AudioMng>.Instance.EnableBG = enable;
			applied(save);
		}

		public void applySE(bool enable, bool save)
		{
			m_data.se = MonoSingleton<AudioMng>.Instance.EnableSE = enable;
			applied(save);
		}

		public void applyGraphicQuality(int level, bool save)
		{
			QualitySettings.SetQualityLevel(level);
			m_data.quality = level;
			applied(save);
		}

		public void applyImageEffectBloom(bool enable, bool save)
		{
			m_data.bloom = MonoSingleton<SceneCamera>.Instance.ImageEffectBloomEnable = enable;
			applied(save);
		}

		/// <summary>
		/// Kept within 0 and the town's maximum.
		/// </summary>
		public void applyShowRoleCount(int count, bool save)
		{
			m_data.showRoleCount = MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCount = Mathf.Clamp(count, 0, MonoSingleton<LocalMng>.Instance.m_townAoiMaxRoleCountMax);
			applied(save);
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
