using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;

namespace ElneTro.Tests;

/// <summary>
/// The order as the payment stores it, and the stock it uses up; the cart's lines and totals as
/// the kiosk window builds them: merging, consumption choice, loyalty discounts and vouchers.
/// </summary>
[Collection("Database")]
public class CartTests
{
	/// <summary>
	/// Cart's constructor takes the window's WPF resources, which cannot be loaded here: the cart
	/// is made without it, with the lists the constructor makes.
	/// </summary>
	internal static Cart NewCart()
	{
		var cart = (Cart)RuntimeHelpers.GetUninitializedObject(typeof(Cart));
		cart.ProductList = new ObservableCollection<Product>();
		cart.ParamList = new List<ElneTro.Common.Parameter>();
		cart.PaymentInfo = new Dictionary<string, string>();
		return cart;
	}

	[Fact]
	public void AnOrderIsStoredAndUsesUpTheStock()
	{
		using var database = new KioskDatabase(demo: true);
		var products = new ServiceProduct();
		foreach (string reference in new[] { "201", "303", "501" })
		{
			products.UpdateStock(reference, StockAction.Replace, 3);
		}
		Product Line(string reference, int quantity)
		{
			var dao = database.Db.Product.Get(reference);
			return new Product { Id = dao.Id, Name = dao.Name, Price = dao.Price, Quantity = quantity, IsMenu = dao.IsMenu };
		}
		var cart = NewCart();
		cart.ConsumptionChoice = "takeaway";
		cart.PaymentType = "CB";
		var service = new ServiceCart();

		// The order is stored when the payment starts, then completed when it ends.
		service.Add(cart);
		Assert.True(cart.Id > 0);
		Product menu = Line("101", 1);
		menu.ProductList = new List<Product> { Line("303", 1), Line("501", 1) };
		cart.ProductList.Add(menu);
		cart.ProductList.Add(Line("201", 2));
		cart.BarCode = "0042";
		cart.PaymentInfo["card"] = "VISA";
		service.Update(cart, 1);
		service.UpdateStock(cart);

		var stored = database.Db.Cart.Get(cart.Id);
		Assert.Equal((1, "0042", "takeaway", "CB"), (stored.State, stored.Reference, stored.ConsumptionType, stored.PaymentType));
		Assert.Contains("VISA", stored.PaymentInfo);
		Assert.Equal(new int?[] { 1, 2, 2, null }, new[] { "201", "303", "501", "101" }.Select(r => database.Db.Product.Get(r).Stock));

		// The cart reads the stock back before checking it: the two salads are one more than is left.
		cart.StockUpdate();
		Assert.Equal(new[] { "La salade basque" }, cart.StockControl().Select(p => p.Name));
	}

	/// <summary>
	/// The lines are added after the consumption choice; the order takes its rate when stored.
	/// Storing the lines' JSON then reaches WPF types (ProductData's images), which cannot load here.
	/// </summary>
	[Fact]
	public void EachLineGoesOutWithTheTaxOfTheConsumptionChoice()
	{
		var cart = NewCart();
		var line = Line("A", 3m);
		line.Tax = new Tax { Rate = 0.1 };
		line.TakeAwayTax = new Tax { Rate = 0.055 };
		cart.AddProduct(line);
		foreach (var (choice, rate) in new[] { ("takeaway", 0.055m), ("onspot", 0.1m) })
		{
			cart.ConsumptionChoice = choice;
			Assert.Throws<FileNotFoundException>(() => new ServiceCart().Add(cart));
			Assert.Equal(rate, line.TaxValue);
		}
	}

	[Fact]
	public void AnOrderStoredOnHfsqlIsCompletedByItsId()
	{
		using var database = new KioskDatabase(hfsql: true);
		var cart = NewCart();
		cart.BarCode = "0042";
		cart.PaymentInfo["card"] = "VISA \\ \"1\"";
		var service = new ServiceCart();

		service.Add(cart);
		service.Update(cart, 1);

		var stored = database.Db.Cart.Get(cart.Id);
		Assert.Equal((1, "0042"), (stored.State, stored.Reference));
		Assert.Equal(cart.PaymentInfo, Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(stored.PaymentInfo));
	}

	private static Product Line(string reference, decimal price, int quantity = 1) =>
		new Product { Id = reference.GetHashCode(), Reference = reference, Name = reference, Price = price, Quantity = quantity };

	/// <summary>
	/// A cart of lines A (10.00) and B (20.00) for a customer with the given fidelity rate and vouchers.
	/// </summary>
	private static Cart CustomerCart(decimal? rate, params Voucher[] vouchers)
	{
		var cart = NewCart();
		cart.ProductList.Add(Line("A", 10m));
		cart.ProductList.Add(Line("B", 20m));
		cart.Customer = new Customer
		{
			Fidelity = new Fidelity { Discount = rate == null ? null : new Discount { Value = rate.Value }, VoucherList = new ObservableCollection<Voucher>(vouchers) }
		};
		return cart;
	}

	[Fact]
	public void LinesMergeByProductOptionsAndMenu()
	{
		var cart = NewCart();
		cart.AddProduct(Line("A", 2m));
		cart.AddProduct(Line("A", 2m));
		var withOption = Line("A", 2m);
		withOption.CustomList = new List<Custom> { new Custom { CustomValueList = new List<CustomValue> { new CustomValue { Name = "Sans sel", Selected = true } } } };
		cart.AddProduct(withOption);
		Assert.Equal(new[] { 2, 1 }, cart.ProductList.Select(p => p.Quantity));

		// Each menu is a line of its own; its extras count once per menu.
		Product Menu()
		{
			var menu = Line("M", 8m);
			menu.IsMenu = true;
			menu.ProductList = new List<Product> { new Product { Name = "Frites", Quantity = 1, PriceExtraTotal = 0.5m } };
			return menu;
		}
		cart.AddMenu(Menu());
		cart.AddMenu(Menu());
		Assert.Equal(4, cart.ItemCount);
		Assert.Equal(2 * 2m + 2m + 2 * 8.5m, cart.Amount);

		// Removing takes one unit off a line, and the line away with its last unit.
		cart.RemoveProduct(cart.ProductList[0]);
		cart.RemoveProduct(cart.ProductList[1]);
		Assert.Equal(new[] { ("A", 1), ("M", 1), ("M", 1) }, cart.ProductList.Select(p => (p.Reference, p.Quantity)));
	}

	[Fact]
	public void TakeawayPricesApplyOnceTakeawayIsChosen()
	{
		var cart = NewCart();
		var line = Line("A", 9.5m, 2);
		line.TakeAwayPrice = 8.9m;
		cart.ProductList.Add(line);
		try
		{
			FrontParam.ConsumptionChoice = "onspot";
			Assert.Equal(19m, cart.Amount);
			FrontParam.ConsumptionChoice = "takeaway";
			Assert.Equal(17.8m, cart.Amount);
			Assert.Equal("17,80 €", cart.AmountFormat);
		}
		finally
		{
			FrontParam.ConsumptionChoice = null;
		}
	}

	[Fact]
	public void TheFidelityRateCoversTheGlobalDiscountProductsOrTheWholeCart()
	{
		var cart = CustomerCart(10m);
		Assert.Equal(27m, cart.Amount);
		Assert.Equal(new[] { 1m, 2m }, cart.ProductList.Select(p => p.Discount));

		cart.ParamList.Add(new ElneTro.Common.Parameter { Key = "LOYALTY_GLOBALDISCOUNT_PRODUCTS", Value = "A" });
		Assert.Equal(29m, cart.Amount);
		Assert.Equal(new[] { 1m, 0m }, cart.ProductList.Select(p => p.Discount));

		// The pool the customer uses comes off after every discount.
		cart.LoyaltyUsed = 5m;
		Assert.Equal(24m, cart.Amount);
	}

	[Fact]
	public void AMoneyVoucherIsSharedByTheLinesAndNeverMakesTheTotalNegative()
	{
		var voucher = new Voucher { ValueType = "money", Discount = 5m, IsSelected = true };
		var cart = CustomerCart(null, voucher);
		Assert.Equal(25m, cart.Amount);
		Assert.Equal(new[] { 1.67m, 3.33m }, cart.ProductList.Select(p => p.Discount));
		Assert.Equal(new[] { voucher }, cart.Customer.UsedVoucherList);

		voucher.Discount = 40m;
		Assert.Equal(0m, cart.Amount);
		Assert.Equal(new[] { 10m, 20m }, cart.ProductList.Select(p => p.Discount));
	}

	/// <summary>
	/// With the fidelity rate and a voucher, the lines' amounts add up to the total; a deselected
	/// voucher leaves no cart discount behind.
	/// </summary>
	[Fact]
	public void TheLinesAddUpToTheTotalWithTheRateAndAVoucher()
	{
		var voucher = new Voucher { ValueType = "money", Discount = 5m, IsSelected = true };
		var cart = CustomerCart(10m, voucher);
		Assert.Equal(22.5m, cart.Amount);
		Assert.Equal(new[] { 4.5m, 18m }, cart.ProductList.Select(p => p.Amount));

		// A free-item voucher on A: the rate then covers A alone.
		voucher.Discount = 0m;
		voucher.ProductList = new List<Product> { Line("A", 10m) };
		Assert.Equal(20m, cart.Amount);
		Assert.Equal(new[] { 0m, 20m }, cart.ProductList.Select(p => p.Amount));

		// A customer without a rate deselects the voucher.
		cart.Customer.Fidelity.Discount = null;
		voucher.IsSelected = false;
		Assert.Equal((30m, 0m), (cart.Amount, cart.Discount));
	}

	[Fact]
	public void AFreeItemVoucherMakesOneUnitOfItsProductFree()
	{
		var voucher = new Voucher { ValueType = "money", Discount = 0m, IsSelected = true, ProductList = new List<Product> { Line("A", 10m) } };
		var cart = CustomerCart(null, voucher);
		Assert.True(cart.FreeItem());
		Assert.Equal(20m, cart.Amount);
		Assert.Equal("GRATUIT", cart.ProductList[0].DiscountFormat);

		// With two units on the line, one of them is free.
		cart.ProductList[0].Quantity = 2;
		Assert.Equal(30m, cart.Amount);
		Assert.Equal("-10,00 €", cart.ProductList[0].DiscountFormat);

		// A voucher that takes a sum off its product takes it once per line.
		voucher.Discount = 3m;
		Assert.Equal(37m, cart.Amount);
	}

	[Fact]
	public void APercentageVoucherReplacesTheFidelityRate()
	{
		var cart = CustomerCart(10m, new Voucher { ValueType = "percentage", Discount = 20m, IsSelected = true });
		Assert.Equal(24m, cart.Amount);
		Assert.Equal("-20,00 %", cart.DiscountFormat);

		// An unselected voucher leaves the fidelity rate.
		cart.Customer.Fidelity.VoucherList[0].IsSelected = false;
		Assert.Equal(27m, cart.Amount);
	}
}
