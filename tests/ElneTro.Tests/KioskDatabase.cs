using ElneTro.Common;
using ElneTro.Data;
using IniParser.Model;
using Microsoft.Data.Sqlite;

namespace ElneTro.Tests;

/// <summary>
/// A new SQLite database made by the data layer's own install steps (Init, ImportData and, for
/// the demo catalogue, LoadDemo) and set as the program's database, on a machine whose config.ini
/// is empty. The program's singletons (DataManagerFactory, LocalConfig, Param) follow it, so the
/// tests that use it run in the "Database" collection, one at a time.
/// </summary>
public sealed class KioskDatabase : IDisposable
{
	private readonly string _file = Path.Combine(Path.GetTempPath(), $"kiosk{Guid.NewGuid():N}.db");

	public KioskDatabase(bool demo = false)
	{
		IDataManager db = DataManagerFactory.Create("sqlite", $"Data Source={_file}", "1.0.0");
		db.Init();
		db.ImportData();
		if (demo)
		{
			db.LoadDemo();
		}
		LocalConfig.Instance.Data = new IniData();
		Param.Instance.LoadData();
	}

	public IDataManager Db => DataManagerFactory.Instance;

	/// <summary>
	/// Stores settings in the Params table, then reloads Param.
	/// </summary>
	public void SetParams(params (string Key, string Value)[] values)
	{
		foreach (var (key, value) in values)
		{
			var row = Db.Params.Get(key);
			row.Value = value;
			Db.Params.Update(row);
		}
		Param.Instance.LoadData();
	}

	public void Dispose()
	{
		SqliteConnection.ClearAllPools();
		File.Delete(_file);
	}
}
