using ElneTro.Common;
using ElneTro.Data;
using IniParser.Model;
using Microsoft.Data.Sqlite;

namespace ElneTro.Tests;

/// <summary>
/// A new SQLite (or, through the runtime stand-in, HFSQL) database made by the data layer's own
/// install steps (Init, ImportData and, for the demo catalogue, LoadDemo) and set as the program's
/// database, on a machine whose config.ini is empty. The program's singletons (DataManagerFactory,
/// LocalConfig, Param) follow it, so the tests that use it run in the "Database" collection, one
/// at a time.
/// </summary>
public sealed class KioskDatabase : IDisposable
{
	private readonly string _name = $"kiosk{Guid.NewGuid():N}";
	private readonly string _file;

	public KioskDatabase(bool demo = false, bool hfsql = false)
	{
		_file = hfsql ? Path.Combine(Path.GetTempPath(), "hfsql-standin", $"localhost-{_name}.db") : Path.Combine(Path.GetTempPath(), $"{_name}.db");
		IDataManager db = hfsql ? DataManagerFactory.Create("hfsql", $"user|pw|localhost|4900|{_name}", "1.0.0") : DataManagerFactory.Create("sqlite", $"Data Source={_file}", "1.0.0");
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
