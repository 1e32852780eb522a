using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;

namespace ElneTro.Tests;

/// <summary>
/// The order as the payment stores it, and the stock it uses up.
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
}
