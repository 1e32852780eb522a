/*
 * Builds the storage backend named by a database type string. Create saves the type, connection
 * string and application version in static fields, and Instance builds a new manager from those
 * saved values each time it is read, so Create must be called first.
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

		public static IDataManager Instance { get { return Factory(); } }

		public static IDataManager Create(string databaseType, string connectionString, string applicationVersion)
		{
			_databaseType = databaseType;
			_connectionString = connectionString;
			_applicationVersion = applicationVersion;
			return Factory();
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
