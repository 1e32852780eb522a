/*
 * Builds the storage backend named by a database type string. Create saves the type, connection
 * string and application version in static fields and keeps the manager it builds, and Instance
 * hands back that same manager, so every service shares one manager and its context. Create must
 * be called first; read before it, Instance builds one manager from the unset values.
 */
using ElneTro.Data.Database.HFSQL;
using ElneTro.Data.Database.MicrosoftDatabase;
using ElneTro.Data.Database.SQLite;

namespace ElneTro.Data
{
	public static class DataManagerFactory
	{
		private static string _databaseType;
		private static string _connectionString;
		private static string _applicationVersion;
		private static IDataManager _instance;

		public static IDataManager Instance { get { return _instance ??= Factory(); } }

		public static IDataManager Create(string databaseType, string connectionString, string applicationVersion)
		{
			_databaseType = databaseType;
			_connectionString = connectionString;
			_applicationVersion = applicationVersion;
			return _instance = Factory();
		}
		private static IDataManager Factory()
		{
			// Matching is exact and case-sensitive; any unlisted value, null included, falls back
			// to the Microsoft backend.
			switch (_databaseType)
			{
				case "localdb":
				case "sqlserver":
					return new DataManagerMicrosoft(_connectionString, _applicationVersion);
				case "sqlite":
					return new DataManagerSQLite(_connectionString, _applicationVersion);
				case "hfsql":
					return new DataManagerHFSQL(_connectionString, _applicationVersion);
				default:
					return new DataManagerMicrosoft(_connectionString, _applicationVersion);
			}
		}
	}
}
