/*
 * Exercises the Qoodos and Adelya loyalty clients against their stub servers. Each test seeds a
 * fresh database, sets the LOYALTY_* parameters, and points config.ini's [loyalty] url at the
 * server before LoyaltyFactory builds the client. The Qoodos tests first register a franchise over
 * HTTP, then create a customer, look it up, send tickets and list shops. The Adelya tests create a
 * member and send a ticket. Carts come from CashRegisterTests' helpers.
 */
using System.Text;
using ElneTro.Common;
using ElneTro.UI.Component.Loyalty;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using IniParser.Parser;

namespace ElneTro.Tests;

/// <summary>
/// Customers, points and shops of the loyalty services, here their stand-ins, which config.ini
/// [loyalty] url points the classes at.
/// </summary>
[Collection("Database")]
public class LoyaltyTests
{
	private static void PointAt(string url)
	{
		// Replaces all of config.ini's data, so any section set earlier is dropped.
		LocalConfig.Instance.Data = new IniDataParser().Parse($"[loyalty]\nurl = {url}");
	}

	/// <summary>
	/// A Qoodos franchise, as its back office registers it: the kiosk's application, its manager,
	/// one shop with two kiosks, and a reward worth 10 points.
	/// </summary>
	private static StandIn Qoodos(KioskDatabase database)
	{
		// The server must be running before the POST below creates the franchise that the
		// LOYALTY_* settings log into; LOYALTY_ENTITY K1 picks the first kiosk of shop S1.
		var qoodos = new StandIn("qoodos");
		using var client = new HttpClient();
		string franchise = """
			{"manager": "manager@shop.fr", "password": "pw", "client_id": "kiosk-app", "client_secret": "s3cret",
			 "shops": [{"id": "S1", "name": "Centre", "devices": [{"id": "K1", "name": "Borne 1"}, {"id": "K2", "name": "Borne 2"}]}],
			 "rewards": [{"id": "R1", "title": "Café offert", "points": 10, "value": 2, "type": "gift"}]}
			""";
		client.PostAsync($"{qoodos.Url}/franchises", new StringContent(franchise, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
		database.SetParams(("LOYALTY_REF", "QOODOS"), ("LOYALTY_LOGIN", "manager@shop.fr"), ("LOYALTY_PASSWORD", "pw"), ("LOYALTY_CLIENT", "kiosk-app"), ("LOYALTY_SECRET", "s3cret"), ("LOYALTY_ENTITY", "K1"));
		// The base URL is given with a trailing slash, unlike Adelya's full endpoint path.
		PointAt(qoodos.Url + "/");
		return qoodos;
	}

	[Fact]
	public void QoodosFindsTheCustomerAndCountsThePointsOfItsTickets()
	{
		using var database = new KioskDatabase();
		using var qoodos = Qoodos(database);
		ILoyalty loyalty = LoyaltyFactory.Get(LoyaltyFactory.Name.QOODOS);
		try
		{
			// The card reference the service assigns is reused for every later lookup, and the
			// mixed-case email is read back lower-cased.
			string card = loyalty.AddCustomer(new Customer { Email = "Anna@Example.com", Firstname = "Anna", Lastname = "Durand", Phone = "0600000000" }).Reference;
			// The kiosk lower-cases the scanned code.
			Customer customer = loyalty.GetCustomer(card.ToLower());
			Assert.Equal(("Anna", "anna@example.com", card, 0m), (customer.Firstname, customer.Email, customer.Reference, customer.Fidelity.Balance));
			// Exactly one voucher is listed: State 0 at a balance of 0, and State 1 once the
			// balance reaches 19 below.
			Assert.Equal(0, Assert.Single(customer.Fidelity.VoucherList).State);
			Assert.Null(loyalty.GetCustomer("QD0000000000"));

			// A card payment earns one point per whole euro; the reward then becomes available.
			var cart = CashRegisterTests.NewCart(CashRegisterTests.Line("I1", "Burger", 9.5m, 2));
			cart.Customer = customer;
			cart.PaymentType = "cc";
			// Two burgers at 9.5 make 19 euros, so 19 points, and the returned balance is the new
			// total.
			Assert.Equal(19m, loyalty.SendTicket(cart, cart.LoyaltyUsed).Balance);
			customer = loyalty.GetCustomer(card);
			Voucher coffee = Assert.Single(customer.Fidelity.VoucherList);
			Assert.Equal((19m, "Café offert", 1), (customer.Fidelity.Balance, coffee.Name, coffee.State));

			// Redeeming the reward alone spends its points.
			coffee.IsSelected = true;
			cart.Customer = customer;
			cart.PaymentType = "cash";
			// Sent with the coffee selected and no used-loyalty argument, the ticket spends 10 of
			// the 19 points, leaving 9, and Amount 2 is the reward's value from the franchise.
			Fidelity fidelity = loyalty.SendTicket(cart);
			Assert.Equal((9m, 2m), (fidelity.Balance, fidelity.Amount));
		}
		finally
		{
			// Repository.Instance is shared by the whole process, so it is disposed even when an
			// assertion fails.
			Repository.Instance.Dispose();
		}
	}

	[Fact]
	public void QoodosListsTheShopsKiosksOfTheManager()
	{
		using var database = new KioskDatabase();
		using var qoodos = Qoodos(database);

		// GetShop takes the manager's login and yields one entry per kiosk, named as shop / kiosk.
		var shops = LoyaltyFactory.Get("QOODOS").GetShop("manager@shop.fr");

		Assert.Equal(new[] { ("K1", "Centre / Borne 1"), ("K2", "Centre / Borne 2") }, shops.Select(s => (s.Id, s.Name)));
	}

	[Fact]
	public void AdelyaFindsTheMemberAndCountsThePointsOfItsTickets()
	{
		using var database = new KioskDatabase();
		using var adelya = new StandIn("adelya");
		// Adelya gets only a login, a password and a secret; no client or entity is set.
		database.SetParams(("LOYALTY_REF", "ADELYA"), ("LOYALTY_LOGIN", "kiosk"), ("LOYALTY_PASSWORD", "pw"), ("LOYALTY_SECRET", "api-key"));
		PointAt(adelya.Url + "/apiv1/webapi.do");
		ILoyalty loyalty = LoyaltyFactory.Get(LoyaltyFactory.Name.ADELYA);

		Customer created = loyalty.AddCustomer(new Customer
		{
			Civility = "MME", Firstname = "Anna", Lastname = "Durand", Email = "anna@example.com", Mobile = "0600000000",
			Birthday = new DateTime(1990, 5, 1), AddressList = new List<Address> { new Address { City = "Lyon", Zipcode = "69001" } }
		});
		Customer customer = loyalty.GetCustomer(created.Reference);
		// The birthday is checked on the created member, while name, city and balance come from
		// the fresh lookup.
		Assert.Equal(("Durand", "Lyon", new DateTime(1990, 5, 1), 0m), (customer.Lastname, customer.AddressList.Single().City, created.Birthday, customer.Fidelity.Balance));
		Assert.Null(loyalty.GetCustomer("0000"));

		var cart = CashRegisterTests.NewCart(CashRegisterTests.Line("I1", "Burger", 9.5m, 2));
		cart.Customer = customer;
		cart.PaymentType = "cc";
		cart.Reference = "B-001";

		// 19 euros paid by card give 19 points, and a new lookup shows the same balance, so the
		// points were kept by the server.
		Assert.Equal(19m, loyalty.SendTicket(cart).Balance);
		Assert.Equal(19m, loyalty.GetCustomer(created.Reference).Fidelity.Balance);
	}

	[Fact]
	public void AdelyaKeepsThePlusSignOfANewMembersEmail()
	{
		using var database = new KioskDatabase();
		using var adelya = new StandIn("adelya");
		database.SetParams(("LOYALTY_REF", "ADELYA"), ("LOYALTY_LOGIN", "kiosk"), ("LOYALTY_PASSWORD", "pw"), ("LOYALTY_SECRET", "api-key"));
		PointAt(adelya.Url + "/apiv1/webapi.do");

		Customer created = LoyaltyFactory.Get(LoyaltyFactory.Name.ADELYA).AddCustomer(new Customer
		{
			Lastname = "Durand", Email = "anna+kiosk@example.com", Birthday = new DateTime(1990, 5, 1), AddressList = new List<Address> { new Address { City = "Lyon" } }
		});

		// The plus sign must survive the trip to the service and back in the created member's
		// email.
		Assert.Equal("anna+kiosk@example.com", created.Email);
	}
}
