/*
 * Runs the same install, upgrade and read/write checks against each database backend. The abstract
 * DataJobTests holds the tests. Subclasses supply the type key, connection string, script folder,
 * table prefix and database file. Install replays the wizard's order: Init, ImportData, then
 * LoadDemo when asked. Many tests write through one IDataManager and read through a new one from
 * Create, so they check stored rows rather than objects held in memory. Dispose restores the
 * culture, releases pooled SQLite connections and deletes the database file.
 */
using System.Globalization;
using ElneTro.Data;
using ElneTro.Data.DAO;
using Microsoft.Data.Sqlite;

namespace ElneTro.Tests;

/// <summary>
/// The data jobs as the install wizard and the services call them, each on a new database of the
/// backend a subclass names, through DataManagerFactory.
/// </summary>
[Collection("Database")]
public abstract class DataJobTests : IDisposable
{
	/// <summary>
	/// Type key and connection string that Create passes to DataManagerFactory.Create.
	/// </summary>
	protected abstract string Type { get; }
	protected abstract string ConnectionString { get; }
	/// <summary>The backend's folder under Database/, where its scripts are read from.</summary>
	protected abstract string Folder { get; }
	protected abstract string DatabaseFile { get; }

	/// <summary>
	/// Base field initializers run before a subclass constructor body, so this captures the culture
	/// before HFSQLDataJobTests switches it to fr-FR.
	/// </summary>
	private readonly CultureInfo _culture = CultureInfo.CurrentCulture;

	public void Dispose()
	{
		CultureInfo.CurrentCulture = _culture;
		// Pooled connections can keep the file open, which would make the delete below fail.
		SqliteConnection.ClearAllPools();
		File.Delete(DatabaseFile);
	}

	/// <summary>
	/// GetDatabaseVersion reports this default after UpdateVersion, hence the "1.0.0" checks.
	/// </summary>
	private IDataManager Create(string version = "1.0.0") => DataManagerFactory.Create(Type, ConnectionString, version);

	/// <summary>The install wizard's steps.</summary>
	private IDataManager Install(bool demo)
	{
		IDataManager db = Create();
		db.Init();
		db.ImportData();
		if (demo)
		{
			db.LoadDemo();
		}
		return db;
	}

	[Fact]
	public void InitCreatesEveryTable()
	{
		IDataManager db = Create();
		// Init alone creates empty tables, with no seed rows.
		db.Init();

		// One read per table: a missing table throws.
		Assert.Empty(db.Params.Get());
		// On an empty table the single-row reads return null rather than throwing.
		Assert.Null(db.Cart.Get(1));
		Assert.Empty(db.Category.GetAll());
		Assert.Empty(db.Custom.Get());
		Assert.Empty(db.CustomValue.GetByCustomId(1));
		// The results are not checked: the call only has to succeed against an existing table.
		db.Repository.GetDatabaseHistory();
		Assert.Empty(db.Lang.Get());
		db.License.Get();
		Assert.Null(db.Lock.Get("PRODUCT", "1"));
		Assert.Empty(db.Product.GetAll());
		Assert.Empty(db.Product.GetCustomProductList(1));
		Assert.Empty(db.Product.GetLinkedList(1));
		Assert.Empty(db.Menu.GetByProduct(1));
		Assert.Empty(db.Menu.GetMenuProductList(1));
		Assert.Empty(db.Product.GetProductAllergenList(1));
		Assert.Empty(db.Product.GetProductCategoryList(1));
		Assert.Empty(db.Product.GetReplacementList(1));
		Assert.Empty(db.Product.GetSuggestionList(1));
		Assert.Empty(db.GroupedProduct.GetAll());
		// Stamps the manager's ApplicationVersion, given to Create as "1.0.0".
		db.UpdateVersion(false);
		Assert.Equal("1.0.0", db.GetDatabaseVersion());
	}

	[Fact]
	public void ImportDataSeedsTheSettingsAndAllergens()
	{
		IDataManager db = Install(false);

		var settings = db.Params.Get().ToDictionary(p => p.Key, p => p.Value);
		// Keys the settings screens read.
		foreach (var key in new[] { "AUTOSWITCH_PRODUCT", "CONSUMPTION_CHOICE_DEFAULT", "CONSUMPTION_HOT_CHOICE", "LOYALTY_QRCODE", "PRINTER_TEMPLATE_BOTTOM", "PRINTER_TEMPLATE_TOP", "SHARED_FOLDER_ROOT", "PRODUCTS_DESC_REQUIRED", "ADS_ADDRESS" })
		{
			Assert.True(settings.ContainsKey(key), key);
		}
		Assert.Equal("9", settings["PRODUCT_BY_PAGE"]);
		// ImportData seeds 14 allergens. The last one read back is named "Soja".
		Assert.Equal(14, db.Allergen.GetAll().Count);
		Assert.Equal("Soja", db.Allergen.GetAll().Last().Name);
	}

	[Fact]
	public void LoadDemoBuildsTheCatalogueWithItsMenu()
	{
		Install(true);

		// Read as the program does after a restart, so related rows come from the database.
		IDataManager db = Create();
		Assert.Equal(6, db.Category.GetAll().Count);
		Assert.Equal(22, db.Product.GetAll().Count);
		var drinks = db.Category.Get("REF5");
		// Sorted by name because the stored order of category links is not part of the check.
		Assert.Equal(new[] { "Coca Cola", "Oasis", "Perrier" }, drinks.ProductCategory.Select(pc => pc.Product.Name).OrderBy(n => n));

		var menu = db.Product.Get("101");
		Assert.True(menu.IsMenu);
		var steps = db.Menu.GetByProduct(menu.Id);
		Assert.Equal(new[] { "Choisissez votre burger", "Choisissez votre accompagnement", "Choisissez votre boisson" }, steps.Select(m => m.Title));
		// steps[1] is the second step, the side dishes, following the title order checked above.
		var sides = db.Menu.GetMenuProductList(steps[1].Id);
		Assert.Equal(new[] { "Le wrap poulet", "Les frites", "Les nuggets" }, sides.Select(mp => mp.Product.Name).OrderBy(n => n));
		Assert.Equal(2.5M, sides.Single(mp => mp.Product.Reference == "603").PriceExtra);

		var cooking = db.Custom.Get().Single(c => c.Name == "Cuisson");
		Assert.Equal(4, cooking.CustomValueList.Count);
	}

	[Fact]
	public void UpgradeRunsTheScriptsNewerThanTheDatabaseOldestFirstAndStampsTheVersion()
	{
		IDataManager db = Install(false);
		// With no script above 1.0.0 in the folder, the upgrade changes nothing and the version
		// stays "1.0.0".
		db.UpgradeDatabase();
		Assert.Equal("1.0.0", db.GetDatabaseVersion());

		var folder = Path.Combine(AppContext.BaseDirectory, "Database", Folder, "Script", "Update");
		var newer = Path.Combine(folder, "1.5.0.sql");
		// 0.9.0 is older than the installed 1.0.0, so its 'older' row must never be inserted.
		var older = Path.Combine(folder, "0.9.0.sql");
		// Each later script only finds the row the one before it left: 10.0 must follow 2.0.0.
		var later = new[] { Path.Combine(folder, "2.0.0.sql"), Path.Combine(folder, "10.0.sql") };
		// Prefix makes the table name match the backend, for example BorneLang on HFSQL.
		File.WriteAllText(newer, $"INSERT INTO {Prefix}Lang (ISO, EntityType, EntityId, Name, Value) VALUES ('fr', 1, 1, 'Name', 'newer');");
		File.WriteAllText(older, $"INSERT INTO {Prefix}Lang (ISO, EntityType, EntityId, Name, Value) VALUES ('fr', 1, 1, 'Name', 'older');");
		File.WriteAllText(later[0], $"UPDATE {Prefix}Lang SET Value = '2.0.0' WHERE Value = 'newer';");
		File.WriteAllText(later[1], $"UPDATE {Prefix}Lang SET Value = '10.0' WHERE Value = '2.0.0';");
		try
		{
			// A newer program on the same database.
			db = Create("2.0.0");
			// Trace: 1.5.0 inserts 'newer', 2.0.0 turns it into '2.0.0', and 10.0 turns that into
			// '10.0'. Ordered as text, "10.0" would sort before "2.0.0", run first, match nothing
			// and leave '2.0.0'. The 10.0 script runs even though it is above the program's 2.0.0.
			db.UpgradeDatabase();
		}
		finally
		{
			File.Delete(newer);
			File.Delete(older);
			// Deleted in finally so a failed upgrade does not leave scripts for later tests to
			// run.
			Array.ForEach(later, File.Delete);
		}

		Assert.Equal(new[] { "10.0" }, db.Lang.Get().Select(l => l.Value));
		// The stamp is the program's 2.0.0, not the highest script name 10.0, read back through a
		// new manager.
		Assert.Equal("2.0.0", Create("2.0.0").GetDatabaseVersion());
	}

	/// <summary>What the backend's table names begin with.</summary>
	protected virtual string Prefix => "";

	[Fact]
	public void EditThroughOneAccessIsSavedThroughAnother()
	{
		Install(true);

		var product = DataManagerFactory.Instance.Product.Get("201");
		product.Name = "Salade du chef";
		product.Price = 7.5M;
		DataManagerFactory.Instance.Product.Update(product);

		// A new manager reads what the database holds.
		var stored = Create().Product.Get("201");
		Assert.Equal("Salade du chef", stored.Name);
		Assert.Equal(7.5M, stored.Price);
	}

	[Fact]
	public void CartIsSavedReadAndUpdated()
	{
		IDataManager db = Install(false);

		// The apostrophe and accented letter check that the content survives quoting and encoding
		// unchanged.
		db.Cart.Add(new Cart { CreatedAt = DateTime.Now, ConsumptionType = "SurPlace", Amount = 12.5M, PaymentType = "CB", CartContent = "[{\"Name\":\"L'entrée\"}]", State = 0 });
		// First row in a freshly installed cart table, so its id is 1.
		var cart = db.Cart.Get(1);
		Assert.Equal(12.5M, cart.Amount);
		Assert.Equal("[{\"Name\":\"L'entrée\"}]", cart.CartContent);

		cart.State = 2;
		cart.Reference = "T-42";
		db.Cart.Update(cart);
		cart = Create().Cart.Get(1);
		Assert.Equal(2, cart.State);
		Assert.Equal("T-42", cart.Reference);
	}

	[Fact]
	public void LockIsCreatedFoundAndDeleted()
	{
		IDataManager db = Install(false);

		db.Lock.Create(new Lock { CreatedAt = DateTime.Now, Key = "PRODUCT", Value = "12", LifeTime = 900 });
		var found = db.Lock.Get("PRODUCT", "12");
		Assert.Equal(900, found.LifeTime);
		// Same key with another value finds no lock.
		Assert.Null(db.Lock.Get("PRODUCT", "13"));

		db.Lock.Delete("PRODUCT", "12");
		Assert.Null(db.Lock.Get("PRODUCT", "12"));
	}

	[Fact]
	public void LicenceRowIsCreatedUpdatedAndRemoved()
	{
		IDataManager db = Install(false);
		var start = new DateTime(2024, 3, 2, 14, 5, 9);

		db.License.Create(new License { Reference = "LIC-1", State = 1, DateStart = start, DateEnd = start.AddYears(1), SecureKey = "abc", DateLastConnection = start, ActivationFail = 0 });
		var licence = db.License.Get("LIC-1");
		Assert.Equal(start.AddYears(1), licence.DateEnd);

		licence.ActivationFail = 1;
		db.License.Update(licence);
		// Get() without a reference returns the stored licence row.
		Assert.Equal(1, Create().License.Get().ActivationFail);

		// A failed activation removes the licence.
		db.License.UpdateState(licence);
		// The ?. passes whether Get returns null or an object with no reference.
		Assert.Null(Create().License.Get("LIC-1")?.Reference);
	}

	[Fact]
	public void DeleteDatabaseEmptiesTheCatalogue()
	{
		IDataManager db = Install(true);

		db.Repository.DeleteDatabase();

		db = Create();
		Assert.Empty(db.Category.GetAll());
		Assert.Empty(db.Product.GetAll());
		Assert.Empty(db.Custom.Get());
		Assert.Empty(db.Menu.GetMenuProductList(1));
		// The seeded allergens survive DeleteDatabase. Only catalogue rows are removed.
		Assert.Equal(14, db.Allergen.GetAll().Count);
	}

	[Theory]
	[InlineData(0, "", new[] { "602", "603", "601" })]
	[InlineData(1, "", new[] { "603", "601", "602" })]
	[InlineData(2, "", new[] { "602", "603", "601" })]
	[InlineData(3, "", new[] { "601", "603", "602" })]
	[InlineData(1, "nugg", new[] { "602" })]
	public void GetAllByCategorySortsAndSearches(int orderId, string search, string[] expected)
	{
		IDataManager db = Install(true);
		var snacks = db.Category.Get("REF6");
		var prices = new Dictionary<string, decimal> { ["601"] = 12M, ["602"] = 1M, ["603"] = 9.5M };
		// Iterates a copy of the links while the products are updated.
		foreach (var pc in snacks.ProductCategory.ToList())
		{
			var product = db.Product.Get(pc.ProductId);
			// Prices 12, 1 and 9.5 make the price orders differ from reference order. Order 2
			// gives 602, 603, 601 (1, 9.5, 12), and order 3 reverses it.
			product.Price = prices[product.Reference];
			db.Product.Update(product);
		}

		var result = db.Product.GetAllByCategory(snacks.Id, orderId, search).Select(p => p.Reference).ToArray();

		// Order 0 defines no sequence, so both sides are sorted and only the members are compared.
		if (orderId == 0)
		{
			Array.Sort(result);
			Array.Sort(expected);
		}
		Assert.Equal(expected, result);
	}

	[Fact]
	public void SearchWithoutCategoryLooksAtNameAndReference()
	{
		IDataManager db = Install(true);

		// Category 0 searches every category. The second call matches "502" by reference, not
		// name.
		Assert.Equal(new[] { "Les frites" }, db.Product.GetAllByCategory(0, 1, "frites").Select(p => p.Name));
		Assert.Equal(new[] { "Oasis" }, db.Product.GetAllByCategory(0, 1, "502").Select(p => p.Name));
	}
}

public class SQLiteDataJobTests : DataJobTests
{
	/// <summary>
	/// A fresh GUID per test instance gives every test its own file in the temp folder.
	/// </summary>
	private readonly string _file = Path.Combine(Path.GetTempPath(), $"kiosk{Guid.NewGuid():N}.db");

	protected override string Type => "sqlite";
	protected override string ConnectionString => $"Data Source={_file}";
	protected override string Folder => "SQLite";
	protected override string DatabaseFile => _file;

	/// <summary>A database that cannot be created stops the start's database step.</summary>
	[Fact]
	public void InitFailsWhenTheDatabaseCannotBeCreated()
	{
		// Uses _file as a folder that does not exist, so the database file inside it cannot be
		// created.
		IDataManager db = DataManagerFactory.Create(Type, $"Data Source={Path.Combine(_file, "kiosk.db")}", "1.0.0");
		Assert.Throws<ElneTro.Data.Error.DatabaseCreationException>(db.Init);
	}
}

/// <summary>
/// The HFSQL backend through the runtime stand-in, in the kiosk's French culture, in which a
/// decimal prints as 5,5.
/// </summary>
public class HFSQLDataJobTests : DataJobTests
{
	private readonly string _name = $"kiosk{Guid.NewGuid():N}";

	public HFSQLDataJobTests()
	{
		// Set before each test. The base Dispose restores the culture that was captured first.
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
	}

	protected override string Type => "hfsql";
	/// <summary>
	/// Pipe-separated fields: user, password, host, port, database name.
	/// </summary>
	protected override string ConnectionString => $"user|pw|localhost|4900|{_name}";
	protected override string Folder => "HFSQL";
	protected override string Prefix => "Borne";
	/// <summary>
	/// The database file is named after the host and database name in ConnectionString.
	/// </summary>
	protected override string DatabaseFile => Path.Combine(Path.GetTempPath(), "hfsql-standin", $"localhost-{_name}.db");
}
