/*
 * The machine-local settings file config.ini under UserFolderRoot, read once on first use and
 * kept in Data; an absent file reads as empty settings until the install writes it.
 */
using IniParser;
using IniParser.Model;
using System;
using System.Collections.Generic;
using System.IO;

namespace ElneTro.Common
{
	public sealed class LocalConfig
	{
		private static readonly Lazy<LocalConfig> _instance = new Lazy<LocalConfig>(() => new LocalConfig());

		public static LocalConfig Instance { get { return _instance.Value; } }

		private LocalConfig()
		{
			UserFolderRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "lorberia", "borne");
			Directory.CreateDirectory(UserFolderRoot);
			Data = File.Exists(FilePath) ? new FileIniDataParser().ReadFile(FilePath) : new IniData();
		}

		private string FilePath { get { return UserFolderRoot + "\\config.ini"; } }

		public IniData Data { get; set; }

		public string UserFolderRoot { get; }

		/// <summary>
		/// The machine values below are set from the [general] section by ServiceParameter.Merge.
		/// </summary>
		public string SharedFolderRoot { get; set; }

		public bool Debug { get; set; }

		public bool BetaMode { get; set; }

		public string MessageOrderSuccess { get; set; }

		public decimal? RepositoryTimer { get; set; }

		/// <summary>
		/// The SQL Server database name and host, set by the EF6 DatabaseConfiguration.
		/// </summary>
		public string DbName { get; set; }

		public string DbHost { get; set; }

		/// <summary>
		/// The [design] colours, filled once by ServiceParameter.Merge.
		/// </summary>
		public List<Parameter> DesignParamList { get; } = new List<Parameter>();

		/// <summary>
		/// Sets one value and saves the whole file.
		/// </summary>
		public void Write(string section, string key, string value)
		{
			Data[section][key] = value;
			Directory.CreateDirectory(UserFolderRoot);
			new FileIniDataParser().WriteFile(FilePath, Data);
		}

		/// <summary>
		/// Deletes config.ini; the settings read as empty until the install writes it again.
		/// </summary>
		public void Remove()
		{
			File.Delete(FilePath);
			Data = new IniData();
		}
	}
}
