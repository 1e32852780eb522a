using System.Text;
using System.IO.Compression;
using ElneTro.Common;
using ElneTro.UI.Component.CashRegister;
using ElneTro.UI.Component.CustomLoader;
using ElneTro.UI.Component.ThermalPrinter;
using ElneTro.UI.Component.ThermalPrinter.Utility.Emitters;
using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;
using IniParser.Model;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace ElneTro.Tests;

/// <summary>
/// The order ticket, printed by the serial ESC/POS printers on a pseudo-terminal that config.ini
/// names as the printer's port, after the order went to the VelmetiaII register as the payment
/// worker sends it. The bytes are read as Latin-1, one character per byte.
/// </summary>
[Collection("Database")]
public class ThermalPrinterTests
{
	[Theory]
	[InlineData("EPSON")]
	[InlineData("SAM4S")]
	public void ThePrinterPrintsTheOrder(string model)
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		using var database = new KioskDatabase();
		using var printer = new PseudoTerminal();
		string root = LocalConfig.Instance.SharedFolderRoot;
		string shared = Path.Combine(Path.GetTempPath(), $"shared{Guid.NewGuid():N}");
		// The seeded template prints [img]ticket.bmp, read under the shared folder as the code
		// writes the path.
		string logo = shared + "\\img\\ticket.bmp";
		using (var image = new Image<Rgba32>(16, 2, Color.Black))
		{
			image.SaveAsBmp(logo);
		}
		CashRegisterTests.NewRegister(database);
		database.SetParams(("PRINTER_TEMPLATE", Param.Instance.PRINTER_TEMPLATE.Replace("[shop]", "Brasserie Élise") + "[pl][card][rc][customer][rc]"));
		LocalConfig.Instance.Data = new IniData();
		LocalConfig.Instance.Data["general"]["sharedFolderRoot"] = shared;
		LocalConfig.Instance.Data["printer"]["type"] = model;
		LocalConfig.Instance.Data["printer"]["port"] = printer.SlavePath;
		LocalConfig.Instance.Data["printer"]["speed"] = "9600";
		ServiceParameter.Merge(Param.Instance);

		var option = new Custom { Name = "Garniture", CustomValueList = new List<CustomValue> { new CustomValue { Name = "Purée", Selected = true } } };
		Product menu = CashRegisterTests.Line("MN1", "Menu Maxi", 11m, 1);
		menu.IsMenu = true;
		// The menu holds one drink more than its default: an extra.
		menu.ProductList = new List<Product> { CashRegisterTests.Line("I2", "Frites", 0m, 1), CashRegisterTests.Line("I3", "Coca Cola", 0m, 2) };
		menu.ProductList.ForEach(p => p.MenuDefaultQuantity = 1);
		Product burger = CashRegisterTests.Line("I1", "Burger", 8.5m, 1);
		burger.CustomList = new List<Custom> { option };
		var cart = CashRegisterTests.NewCart(burger, menu);
		cart.ConsumptionChoice = "onspot";
		cart.PaymentInfo = new Dictionary<string, string> { ["CardNumber"] = "4970123456781234" };
		// A customer from the cash register has no loyalty account.
		cart.Customer = new Customer { Firstname = "Jeanne", Lastname = "Martin", Reference = "C7" };

		try
		{
			cart.Reference ??= CashRegisterFactory.Get(Param.Instance.CS_TYPE).Send(cart, true);
			ThermalPrinterFactory.Get(Param.Instance.PRINTER_TYPE).Print(cart);
			string ticket = Encoding.Latin1.GetString(printer.Read());

			Assert.StartsWith("\x1B\x61\x01\x1D\x76\x30\x00\x02\x00\x02\x00\xFF\xFF\xFF\xFF", ticket);
			Assert.Contains("\x1B\x61\x01\x1B\x21\x28" + Encoding.Latin1.GetString(Encoding.GetEncoding("IBM865").GetBytes("Brasserie Élise")) + "\n\x1B\x21\x00", ticket);
			Assert.Contains("\x1B\x61\x01\x1B\x21\x28*** SUR PLACE ***\n\x1B\x21\x00", ticket);
			Assert.Contains("\x1B\x61\x00" + Encoding.Latin1.GetString(Encoding.GetEncoding("IBM865").GetBytes("1x Burger, PURÉE")) + "\x1B\x64\x01", ticket);
			Assert.Contains($"{8.5m,9:N2} ", ticket);
			Assert.Contains("1x Menu Maxi\x1B\x64\x01", ticket);
			Assert.Contains("      Frites\x1B\x64\x01", ticket);
			Assert.Contains("      Coca Cola\x1B\x64\x01\x1B\x61\x00      -> 1x Coca Cola\x1B\x64\x01", ticket);
			Assert.Contains($"\x1B\x21\x28{19.5m:#0.00} Euros\n", ticket);
			Assert.Contains("\x1D\x68\xFF\x1D\x77\x06\x1D\x6B\x49\x0F{B9800000000010", ticket);
			Assert.Contains("\x1D\x28\x6B\x0C\x00\x31\x50\x30[website]\x1D\x28\x6B\x03\x00\x31\x51\x30", ticket);
			Assert.Contains("************1234", ticket);
			Assert.Contains("Jeanne Martin", ticket);
			Assert.EndsWith("- ticket de commande uniquement -\n\x1B\x64\x03\x1D\x56\x00", ticket);

			ThermalPrinterFactory.Get(Param.Instance.PRINTER_TYPE).PrintError(cart);
			string error = Encoding.Latin1.GetString(printer.Read());
			Assert.Contains("* COMMANDE ANNULEE *\n", error);
			Assert.EndsWith("\x1B\x64\x03\x1D\x56\x00", error);

			Assert.True(ThermalPrinterFactory.Get(Param.Instance.PRINTER_TYPE).Test());
			Assert.Equal("\x1B\x64\x0A\x1B\x61\x01\x1D\x21\x15- Ticket de test -\n\x1B\x21\x00\x1B\x64\x0A\x1D\x56\x00", Encoding.Latin1.GetString(printer.Read()));
		}
		finally
		{
			Repository.Instance.Dispose();
			LocalConfig.Instance.SharedFolderRoot = root;
			File.Delete(logo);
		}
	}

	/// <summary>
	/// A booking order whose contact step was not shown (no delivery schedule) has no name or
	/// phone: the register takes it and its ticket prints under the booking header.
	/// </summary>
	[Fact]
	public void ABookingOrderWithoutContactIsRegisteredAndPrinted()
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		using var database = new KioskDatabase();
		using var printer = new PseudoTerminal();
		CashRegisterTests.NewRegister(database);
		database.SetParams(("PRINTER_TEMPLATE", "[cart]"));
		LocalConfig.Instance.Data["printer"]["type"] = "EPSON";
		LocalConfig.Instance.Data["printer"]["port"] = printer.SlavePath;
		LocalConfig.Instance.Data["printer"]["speed"] = "9600";
		ServiceParameter.Merge(Param.Instance);
		var cart = CashRegisterTests.NewCart(CashRegisterTests.Line("I1", "Burger", 8.5m, 1));
		cart.ConsumptionChoice = "booking";
		try
		{
			cart.Reference = CashRegisterFactory.Get(Param.Instance.CS_TYPE).Send(cart, true);
			ThermalPrinterFactory.Get(Param.Instance.PRINTER_TYPE).Print(cart);
			Assert.Contains("*** PRE-COMMANDE ***", Encoding.Latin1.GetString(printer.Read()));
		}
		finally
		{
			Repository.Instance.Dispose();
		}
	}

	/// <summary>
	/// The seeded templates open with [img]ticket.bmp: each template archive, unpacked into the
	/// shared folder, holds that image in a form the printers' emitter loads.
	/// </summary>
	[Fact]
	public void TheTemplatesHoldTheTicketImage()
	{
		using var database = new KioskDatabase();
		foreach (string register in new[] { null, "KEZIAII" })
		{
			string shared = Directory.CreateTempSubdirectory("shared").FullName;
			ZipFile.ExtractToDirectory(Path.Combine(AppContext.BaseDirectory, "Template", CustomLoaderFactory.Get(register).TemplateName + ".zip"), shared);
			foreach (string template in new[] { Param.Instance.PRINTER_TEMPLATE, Param.Instance.PRINTER_TEMPLATE_ERROR })
			{
				string image = template.Split("[rc]")[0].Replace("[img]", "");
				Assert.Equal(new byte[] { 0x1D, 0x76, 0x30 }, new DefaultPrinter().PrintImage(File.ReadAllBytes(Path.Combine(shared, "img", image)), true, true, -1, 1).Take(3));
			}
			Directory.Delete(shared, true);
		}
	}

	[Fact]
	public void AnUnknownPrinterIsRefused()
	{
		Assert.Equal("THERMAL_PRINTER_NOT_SUPPORTED", Assert.Throws<NotImplementedException>(() => ThermalPrinterFactory.Get("ZEBRA")).Message);
	}
}
