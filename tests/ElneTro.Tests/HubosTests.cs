/*
 * Sends one order ticket through ServiceHUBOS to the server at hubos.Url. The test then reads back
 * what the server received under the license and shop path. The HUBOS_* params set through
 * KioskDatabase supply the URL, credentials, license and shop.
 */
using ElneTro.UI.Component.Hubos;
using ElneTro.UI.Service;
using Newtonsoft.Json.Linq;

namespace ElneTro.Tests;

/// <summary>
/// The order ticket sent to the HUBOS hub, here its stand-in.
/// </summary>
[Collection("Database")]
public class HubosTests
{
	[Fact]
	public void SendTicketDeliversTheTicketToTheHub()
	{
		using var database = new KioskDatabase();
		using var hubos = new StandIn("hubos");
		// ServiceHUBOS reads its URL, login, license and shop from these params.
		database.SetParams(("HUBOS_URL", hubos.Url), ("HUBOS_LOGIN", "kiosk"), ("HUBOS_PASSWORD", "secret"), ("HUBOS_LICENSE", "LIC-1"), ("HUBOS_SHOP", "SHOP-1"));
		var ticket = new Ticket
		{
			Amount = 12.5m,
			Reference = "0042",
			ProductList = new List<Product> { new Product { Reference = "501", Name = "Coca Cola", Quantity = 2, PriceUnit = 6.25m } }
		};

		new ServiceHUBOS().SendTicket(ticket);

		using var client = new HttpClient();
		// HUBOS_LICENSE and HUBOS_SHOP fill the path, so the ticket is found only under LIC-1 and
		// SHOP-1.
		var delivered = JArray.Parse(client.GetStringAsync($"{hubos.Url}/api/v1/licenses/LIC-1/shops/SHOP-1/tickets").Result);
		// Exactly one ticket must arrive: a repeated send would fail Assert.Single.
		var sent = Assert.Single(delivered);
		// The hub receives the ticket's fields under their C# property names.
		Assert.Equal(("0042", 12.5m), ((string)sent["Reference"], (decimal)sent["Amount"]));
		Assert.Equal("Coca Cola", (string)sent["ProductList"][0]["Name"]);
	}
}
