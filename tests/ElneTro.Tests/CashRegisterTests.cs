/*
 * Runs orders, customers and the catalogue through the cash registers that CashRegisterFactory
 * returns for a type key, against a fresh kiosk database whose parameters point each register at a
 * local endpoint. For KEZIAII, each test sets a unique host, so the register writes to its own
 * SQLite file under the temp folder, and RegisterOrders reads the orders back from that file.
 * LEO250 is checked through the files its Send leaves in an FTP folder. POPINA is checked through
 * the orders its HTTPS endpoint on port 9301 gives back. Tests that send a KEZIAII order dispose
 * Repository.Instance afterwards, and the Popina import removes LocalConfig.Instance.
 */
using System.Collections.ObjectModel;
using System.Text;
using ElneTro.Common;
using ElneTro.UI.Component.CashRegister;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json.Linq;

namespace ElneTro.Tests;

/// <summary>
/// The orders, customers and catalogue that go between the kiosk and its cash register, here the
/// registers' stand-ins: the runtime's for VelmetiaII, Debian's FTP server for LEO250, the API's
/// for Popina.
/// </summary>
[Collection("Database")]
public class CashRegisterTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test.
	/// </summary>
	public CashRegisterTests()
	{
		// Registers the code-page encodings, which .NET does not offer by default, before any
		// register code asks for one.
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
	}

	/// <summary>
	/// Starts from the cart that CartTests builds without its WPF resources, then replaces its
	/// empty line list with the given products.
	/// </summary>
	internal static Cart NewCart(params Product[] products)
	{
		var cart = CartTests.NewCart();
		cart.ProductList = new ObservableCollection<Product>(products);
		return cart;
	}

	/// <summary>
	/// Gives every line category CAT, a 5.5 % takeaway tax, and a 10 % on-site tax unless tax says
	/// otherwise. A tax of 0 gives a Tax object whose rate is zero.
	/// </summary>
	internal static Product Line(string reference, string name, decimal price, int quantity, double tax = 0.1) => new Product
	{
		Reference = reference,
		Name = name,
		Price = price,
		Quantity = quantity,
		CategoryReference = "CAT",
		Tax = new Tax { Rate = tax },
		TakeAwayTax = new Tax { Rate = 0.055 }
	};

	/// <summary>
	/// The orders the VelmetiaII register stand-in keeps in its database for this host.
	/// </summary>
	private static List<JObject> RegisterOrders(string host)
	{
		// Pooling=False closes the file when the connection is disposed, so a pooled handle does
		// not keep the database file open after the read.
		using var connection = new SqliteConnection($"Data Source={Path.Combine(Path.GetTempPath(), "velmetia-standin", host + "-kezia.db")};Pooling=False");
		connection.Open();
		using var command = connection.CreateCommand();
		// ORDER BY Id returns the orders in the order they were stored.
		command.CommandText = "SELECT Json FROM Commande ORDER BY Id";
		using var reader = command.ExecuteReader();
		var orders = new List<JObject>();
		while (reader.Read())
		{
			// Each row holds an order as JSON text, so its fields are read by the names the
			// register wrote.
			orders.Add(JObject.Parse(reader.GetString(0)));
		}
		return orders;
	}

	internal static string NewRegister(KioskDatabase database)
	{
		// A new host for each call gives every test its own database file, so orders from earlier
		// runs cannot show up in RegisterOrders.
		string host = "register" + Guid.NewGuid().ToString("N");
		database.SetParams(("CS_TYPE", "KEZIAII"), ("CS_HOST", host), ("CS_DB", "kezia"), ("CS_LOGIN", "kiosk"), ("CS_PASSWORD", "pw"), ("CS_POS", "3"), ("CS_BEC", "12"));
		return host;
	}

	[Fact]
	public void VelmetiaIIRegistersAPaidOrderAndNumbersTheCart()
	{
		using var database = new KioskDatabase();
		string host = NewRegister(database);
		var cart = NewCart(Line("I1", "Crème brûlée", 4.5m, 2));
		cart.ConsumptionChoice = "takeaway";
		cart.TrestleNumber = "12";

		try
		{
			// Tax and quantity are checked on the register's side: 2 × 4.5 gives 9.0, sent as the
			// amount paid. The takeaway choice becomes EMPORTE, and trestle 12 becomes SP12 in
			// both the table and customer-code fields.
			string barcode = CashRegisterFactory.Get("KEZIAII").Send(cart, true);

			var order = Assert.Single(RegisterOrders(host));
			Assert.Equal(("3", "12", "EMPORTE", "9.0", "SP12", "SP12"), ((string)order["velmetia_commande_identifiantposteprisecommande"], (string)order["velmetia_commande_identifiantsitekezia"], (string)order["velmetia_commande_nomclientlivraison"], (string)order["velmetia_commande_montantaccompteverse"], (string)order["Velmetia_Commande_Table"], (string)order["velmetia_commande_codeclient"]));
			var line = order["lignesDocument"]["1"];
			// The label arrives upper-cased with its accents removed, and the 0.1 rate is sent as
			// the percentage "10".
			Assert.Equal((2, "4.5", "CREME BRULEE", "10", 100), ((int)line["qte"], (string)line["ttc"], (string)line["libelle"], (string)line["taxrate"], (int)line["ordracc"]));
			Assert.Equal(("980000000001", "9800000000010", "B-001"), (barcode, cart.BarCode, cart.Reference));
		}
		finally
		{
			// Send fills the catalogue cache, and disposing it here lets the next test's
			// Repository.Instance read its own database.
			Repository.Instance.Dispose();
		}
	}

	[Fact]
	public void VelmetiaIIChargesTheExtraOfAMenuWithoutTaxRate()
	{
		using var database = new KioskDatabase();
		string host = NewRegister(database);
		// A menu with no tax rate of its own, and a cola taxed at 20 % at 0.50 extra.
		Product menu = Line("MN1", "Menu Burger", 12.9m, 1, 0);
		menu.IsMenu = true;
		menu.ProductList = new List<Product> { Line("I1", "Burger", 0m, 1), Line("I3", "Cola", 0m, 1, 0.2) };
		menu.ProductList[1].PriceExtraTotal = 0.5m;
		var cart = NewCart(menu);
		cart.ConsumptionChoice = "onspot";

		try
		{
			CashRegisterFactory.Get("KEZIAII").Send(cart, true);

			// The one line carries the menu price plus the cola's extra: 12.9 + 0.5 = 13.4.
			Assert.Equal("13.4", (string)Assert.Single(RegisterOrders(host))["lignesDocument"]["1"]["ttc"]);
		}
		finally
		{
			Repository.Instance.Dispose();
		}
	}

	[Fact]
	public void VelmetiaIILoadsTheCustomerTheRegisterHolds()
	{
		using var database = new KioskDatabase();
		NewRegister(database);
		ICashRegister register = CashRegisterFactory.Get("KEZIAII");
		var cart = NewCart(Line("I1", "Burger", 9.5m, 1));
		cart.ConsumptionChoice = "onspot";
		cart.Customer = new Customer { Reference = "999900000000042", Lastname = "Martin", Email = "Martin@example.com" };
		try
		{
			// Sending with false still passes the cart's customer to the register, and that
			// customer is then read back below.
			register.Send(cart, false);
		}
		finally
		{
			Repository.Instance.Dispose();
		}

		Customer customer = register.LoadCustomer("999900000000042");

		// The first customer in a fresh register gets Id 1, and the email comes back lower-cased.
		Assert.Equal((1, "999900000000042", "Martin", "martin@example.com"), (customer.Id, customer.Reference, customer.Lastname, customer.Email));
		Assert.Empty(customer.AddressList);
		// A reference the register does not hold gives null rather than an exception.
		Assert.Null(register.LoadCustomer("999900000000043"));
	}

	[Fact]
	public void Leo250UploadsTheFourTicketFilesByFtp()
	{
		using var database = new KioskDatabase();
		string folder = Directory.CreateTempSubdirectory("leo250").FullName;
		using var ftp = StandIn.Ftp(folder);
		// CS_TAX_20 and CS_TAX_10 map the 0.2 and 0.1 rates to T1 and T2, and CS_SELLER 7 appears
		// in every ticket line.
		database.SetParams(("CS_HOST", $"ftp://127.0.0.1:{ftp.Port}/"), ("CS_LOGIN", "user"), ("CS_PASSWORD", "pw"), ("TER_NUMBER", "2"), ("CS_SELLER", "7"),
			("CS_TAX_20", "T1"), ("CS_TAX_10", "T2"), ("CS_TAX_7", "T3"), ("CS_TAX_5", "T4"), ("CS_PAYMENT_CARD", "CB"), ("CS_PAYMENT_DIF", "DIF"));
		// Two menus, each with its fries removed and a cola at 0.50 extra.
		Product menu = Line("MN1", "Menu Burger", 12.9m, 2);
		menu.IsMenu = true;
		menu.ProductList = new List<Product> { Line("I1", "Burger", 0m, 1), Line("I2", "Frites", 0m, 0), Line("I3", "Cola", 0m, 1, 0.2) };
		menu.ProductList[2].PriceExtra = menu.ProductList[2].PriceExtraTotal = 0.5m;
		var cart = NewCart(menu, Line("I2", "Frites", 3.5m, 2));
		cart.Id = 1234567;

		try
		{
			// Send returns the ticket number, which also suffixes each uploaded file's name.
			Assert.Equal("154567", CashRegisterFactory.Get("LEO250").Send(cart, true));

			string Read(string name) => File.ReadAllText(Path.Combine(folder, name + "_154567"));
			// The components of the two menus are multiplied by the menu quantity: 2 burgers, and
			// 2 colas at 0.5 for 1.0. The fries with quantity 0 leave no line. Menu lines have
			// totals 12.9 × 2 = 25.8 and 3.5 × 2 = 7.0.
			Assert.Equal(new[]
			{
				"2\tMENU BURGER\t\t12.9\t25.8\tMN1\tT2\tCAT\t0\t7\t0\t\t0\t-1~MN1",
				"2\tBURGER\tMenu\t0\t0\tI1\tT2\tCAT\t0\t7\t0\t\t0\tI1~2",
				"2\tCOLA\tMenu\t0.5\t1.0\tI3\tT1\tCAT\t0\t7\t0\t\t0\tI3~1",
				"2\tFRITES\t\t3.5\t7.0\tI2\tT2\tCAT\t0\t7\t0\t\t0\t-1~I2",
			}, Read("PET").Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
			// The payment total 33.8 is 25.8 + 1.0 + 7.0, sent under the card code given by
			// CS_PAYMENT_CARD.
			Assert.Equal(("1\t7\t0\t1", "1", "CB\tBORNE\t33.8\t7"), (Read("EX").Trim(), Read("EP").Trim(), Read("ER").Trim()));
		}
		finally
		{
			// Only the folder is removed here, because the FTP server is disposed by its using
			// declaration.
			Directory.Delete(folder, true);
		}
	}

	/// <summary>
	/// The Popina class calls https://{CS_API_URL}:9301/.
	/// </summary>
	private static StandIn Popina(KioskDatabase database)
	{
		// Port 9301 is the one the class calls. Each test gets a new CS_POS Guid, and PRINTER_PORT
		// is set to PR1 so the printer port the order carries can be checked.
		var popina = new StandIn("popina", 9301);
		database.SetParams(("CS_TYPE", "POPINA"), ("CS_API_URL", "127.0.0.1"), ("CS_API_LOGIN", "kiosk"), ("CS_API_PASSWORD", "pw"), ("CS_POS", Guid.NewGuid().ToString()), ("PRINTER_PORT", "PR1"));
		return popina;
	}

	[Fact]
	public void PopinaImportsItsCatalogueIntoTheDatabase()
	{
		using var database = new KioskDatabase();
		using var popina = Popina(database);
		// After this line the parameter reads COM1, and the assertion at the end finds PR1 again
		// once the import has run.
		database.SetParams(("PRINTER_PORT", "COM1"));

		try
		{
			CashRegisterFactory.Get("POPINA").Import();
		}
		finally
		{
			// Removing the local configuration keeps what the import wrote out of later tests.
			LocalConfig.Instance.Remove();
		}

		// The tree is keyed by category name. A category without children maps to null, as Menus
		// does below.
		var categories = new ServiceCategory().GetTree().ToDictionary(c => c.Name, c => c.CategoryChildList?.Select(child => child.Name).ToArray());
		Assert.Equal(new[] { "Burgers" }, categories["Plats"]);
		Assert.Equal(new[] { "Sodas" }, categories["Boissons"]);
		Assert.Equal(new[] { "Nos favoris" }, categories["Sélections"]);
		Assert.Null(categories["Menus"]);

		var products = new ServiceProduct();
		var burger = products.Get(products.Get().Single(p => p.Reference == "I1").Id);
		// The imported burger carries its price, both tax rates and an active state of 1.
		Assert.Equal((9.5m, 0.1, 0.055, 1), (burger.Price, burger.Tax.Rate, burger.TakeAwayTax.Rate, burger.Data.State));
		Assert.Equal(new[] { "Burgers", "Nos favoris" }, burger.CategoryList.Select(c => c.Name).Order());
		var cooking = Assert.Single(new ServiceCustom().Get());
		Assert.Equal(("Cuisson", true, CustomType.Unique), (cooking.Name, cooking.IsRequired, cooking.Type));
		// The options are sorted by name because the import gives no order.
		Assert.Equal(new[] { ("Bien cuit", 0.5m), ("Saignant", 0m) }, cooking.CustomValueList.Select(v => (v.Name, v.PriceExtra.Value)).OrderBy(v => v.Name));
		Assert.Equal(new[] { "Cuisson" }, burger.CustomList.Select(c => c.Name));

		var menu = products.Get().Single(p => p.Reference == "MN1");
		Assert.Equal((true, 12.9m), (menu.IsMenu, menu.Price));
		// Each menu step holds one product, and the steps are sorted by title for comparison.
		Assert.Equal(new[] { ("Boisson", "Cola"), ("Plat", "Burger") }, new ServiceMenu().Get(menu.Id).OrderBy(m => m.Title).Select(m => (m.Title, m.ProductList.Single().Name)));
		Assert.Equal(new[] { "Burger", "Frites" }, products.GetByCategory(database.Db.Category.GetAll().Single(c => c.Name == "Burgers").Id).Select(p => p.Name).Order());
		Assert.Equal("PR1", database.Db.Params.Get("PRINTER_PORT").Value);
	}

	[Fact]
	public void PopinaTakesAPaidOrder()
	{
		using var database = new KioskDatabase();
		using var popina = Popina(database);
		Product menu = Line("MN1", "Menu Burger", 12.9m, 1);
		menu.IsMenu = true;
		Product cola = Line("I3", "Cola", 0m, 1);
		cola.PriceExtraTotal = 0.5m;
		menu.ProductList = new List<Product> { Line("I1", "Burger", 0m, 1), cola };
		var cart = NewCart(Line("I2", "Frites", 3.5m, 2), menu);
		cart.ConsumptionChoice = "onspot";
		cart.TrestleNumber = "7";
		cart.PaymentInfo["TransactionTicket"] = "CB 20.40 EUR";

		// The endpoint answers "ok", which Send passes back.
		Assert.Equal("ok", CashRegisterFactory.Get("POPINA").Send(cart, true));

		// The callback accepts whatever certificate the local HTTPS endpoint presents, so the test
		// can read back the orders it received.
		using var client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (_, _, _, _) => true });
		var order = (JObject)Assert.Single(JArray.Parse(client.GetStringAsync("https://127.0.0.1:9301/orders").Result));
		Assert.Equal(("kiosk", 1, "7", "PR1"), ((string)order["login"], (int)order["type"], (string)order["trestleNumber"], (string)order["printerPort"]));
		Assert.Equal(("I2", 2), ((string)order["order"]["products"][0]["reference"], (int)order["order"]["products"][0]["quantity"]));
		// The menu's announced price includes the cola's extra: 12.9 + 0.5 = 13.4.
		Assert.Equal(("MN1", 13.4m), ((string)order["order"]["menus"][0]["reference"], (decimal)order["order"]["menus"][0]["announcedPrice"]));
		Assert.Equal(new[] { "I1", "I3" }, order["order"]["menus"][0]["steps"].Select(s => (string)s["reference"]));
		// The payment amount is the whole cart, 2 × 3.5 + 13.4 = 20.4, and the card ticket text is
		// sent as the payment certificate.
		Assert.Equal((20.4m, "CB 20.40 EUR"), ((decimal)order["payment"]["amount"], (string)order["payment"]["paymentCertificate"]));
	}
}
