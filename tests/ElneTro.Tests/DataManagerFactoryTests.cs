/*
 * Checks that DataManagerFactory.Create picks the manager class from the type key and keeps the
 * application version it is given. Any key it does not recognise falls back to the Microsoft
 * manager.
 */
using ElneTro.Data;
using ElneTro.Data.Database.HFSQL;
using ElneTro.Data.Database.MicrosoftDatabase;
using ElneTro.Data.Database.SQLite;

namespace ElneTro.Tests;

[Collection("Database")]
public class DataManagerFactoryTests
{
	[Theory]
	[InlineData("sqlite", "Data Source=:memory:", typeof(DataManagerSQLite))]
	[InlineData("sqlserver", "Data Source=.;Initial Catalog=kiosk", typeof(DataManagerMicrosoft))]
	[InlineData("hfsql", "user|pw|localhost|4900|kiosk", typeof(DataManagerHFSQL))]
	[InlineData("other", "Data Source=.;Initial Catalog=kiosk", typeof(DataManagerMicrosoft))]
	public void CreateChoosesTheBackendOfTheType(string type, string connectionString, Type expected)
	{
		IDataManager manager = DataManagerFactory.Create(type, connectionString, "1.0.0");

		Assert.IsType(expected, manager);
		// The version passed to Create is exposed unchanged as ApplicationVersion.
		Assert.Equal("1.0.0", manager.ApplicationVersion);
	}
}
