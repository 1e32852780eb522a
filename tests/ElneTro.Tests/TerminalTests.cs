/*
 * Runs a card payment through each supported terminal as the payment worker would. config.ini's
 * [terminal] type and port are merged into Param, and TerminalFactory builds the terminal named by
 * TER_TYPE. Each test sends a 12.50 cart that must complete with a transaction id and a ticket,
 * then a 1500 cart that is aborted.
 */
using ElneTro.Common;
using ElneTro.UI.Component.Terminal;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using IniParser.Parser;

namespace ElneTro.Tests;

/// <summary>
/// A card payment at the terminal of the settings, taken as the payment worker takes it: the
/// terminal named by TER_TYPE, which config.ini [terminal] points at a stand-in on this machine.
/// </summary>
[Collection("Database")]
public class TerminalTests
{
	private static ITerminal Terminal(string type, string port)
	{
		// Replaces all of config.ini with just the [terminal] section, then merges it, so the
		// factory reads the type given here.
		LocalConfig.Instance.Data = new IniDataParser().Parse($"[terminal]\ntype = {type}\nport = {port}");
		ServiceParameter.Merge(Param.Instance);
		return TerminalFactory.Get(Param.Instance.TER_TYPE);
	}

	private static Cart NewCart(decimal price)
	{
		var cart = CashRegisterTests.NewCart(new Product { Name = "Menu", Price = price, Quantity = 1 });
		// A fixed id and reference give the ticket a known order line, COMMANDE B-042.
		cart.Id = 7;
		cart.Reference = "B-042";
		return cart;
	}

	[Fact]
	public void NeptingTakesAPaymentAndRefusesAnAmountOverItsCeiling()
	{
		using var database = new KioskDatabase();
		// Nepting is reached at the fixed port 10000, and this test starts no StandIn for it.
		ITerminal terminal = Terminal("NEPTING", "127.0.0.1:10000");

		terminal.SendAmount(NewCart(12.50m));
		Assert.Equal(TransactionStatus.Completed, terminal.TransactionStatus);
		// The transaction id must be 14 digits followed by a 1.
		Assert.Matches(@"^\d{14}1$", terminal.TransactionId);
		// Amounts print with a decimal comma: 12.50 becomes 12,50.
		Assert.Contains("MONTANT 12,50 EUR", terminal.TransactionTicket);
		Assert.Contains("TRANSACTION " + terminal.TransactionId, terminal.TransactionTicket);

		terminal.SendAmount(NewCart(1500m));
		Assert.Equal(TransactionStatus.Aborted, terminal.TransactionStatus);
		Assert.Equal("MONTANT TROP ELEVE", terminal.TransactionTicket);
	}

	[Fact]
	public void YavinTakesAPaymentAndRefusesAnAmountOverItsCeiling()
	{
		using var database = new KioskDatabase();
		using var yavin = new StandIn("yavin");
		ITerminal terminal = Terminal("YAVIN", $"127.0.0.1:{yavin.Port}");

		terminal.SendAmount(NewCart(12.50m));
		Assert.Equal(TransactionStatus.Completed, terminal.TransactionStatus);
		Assert.False(string.IsNullOrEmpty(terminal.TransactionId));
		Assert.False(string.IsNullOrEmpty(terminal.CardNumber));
		Assert.Contains("MONTANT 12,50 EUR\nCOMMANDE B-042\nTRANSACTION " + terminal.TransactionId, terminal.TransactionTicket);

		terminal.SendAmount(NewCart(1500m));
		Assert.Equal(TransactionStatus.Aborted, terminal.TransactionStatus);
		// Unlike Nepting's refusal, Yavin's aborted ticket still shows the amount, 1500,00.
		Assert.Contains("MONTANT 1500,00 EUR", terminal.TransactionTicket);
	}
}
