/*
 * Data manager contract: connection, version and demo settings, one settable query accessor per
 * entity, and database lifecycle calls. The SQLite Category, Params, Product and Repository
 * classes each take a DatabaseContext and implement their matching accessor interface.
 */
using ElneTro.Data.Query;

namespace ElneTro.Data
{
	/// <summary>
	/// The data manager contract: one accessor per entity and the lifecycle of the database.
	/// </summary>
	public interface IDataManager
	{
		string ApplicationVersion { get; set; }
		string ConnectionString { get; set; }
		bool DataDemo { get; set; }
		IParams Params { get; set; }
		ICart Cart { get; set; }
		ICategory Category { get; set; }
		IProduct Product { get; set; }
		ICustom Custom { get; set; }
		ICustomValue CustomValue { get; set; }
		ILang Lang { get; set; }
		ILicense License { get; set; }
		ILock Lock { get; set; }
		IMenu Menu { get; set; }
		IMenuProduct MenuProduct { get; set; }
		IAllergen Allergen { get; set; }
		/// <summary>
		/// The SQLite Repository reads rows changed after a given time and clears every catalogue
		/// table in one save.
		/// </summary>
		IRepository Repository { get; set; }
		IGroupedProduct GroupedProduct { get; set; }

		void Init();
		bool CreateDatabase();
		string GetDatabaseVersion();
		void UpdateVersion(bool isNew);
		void UpgradeDatabase();
		bool DatabaseExist();
		void ImportData();
		void LoadDemo();
		void CheckIntegrity();
	}
}
