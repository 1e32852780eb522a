/*
 * Tests how the kiosk's settings are assembled. Param.LoadData reads the Params table.
 * ServiceParameter.Merge lays config.ini sections over those values and fills LocalConfig's own
 * fields and design list. ServiceParameter.Update saves the settings page to both the table and
 * config.ini. Each test starts from a fresh database, and the ones that write config.ini call
 * Remove in finally. The last test replays an install followed by a start in one process.
 */
using ElneTro.Common;
using ElneTro.UI.Component.CustomLoader;
using ElneTro.UI.Service;
using IniParser;
using IniParser.Model;
using IniParser.Parser;

namespace ElneTro.Tests;

/// <summary>
/// The settings: the Params table read into Param, and config.ini laid over it.
/// </summary>
[Collection("Database")]
public class ParameterTests
{
	[Fact]
	public void ParamLoadsEveryKeyOfASeededDatabase()
	{
		using var database = new KioskDatabase();
		database.SetParams(("SHOP_NAME", "Le Kiosque"));

		// LoadData reads every key it knows; one that the table lacks throws.
		Param param = Param.Instance;
		Assert.Equal("Le Kiosque", param.SHOP_NAME);
		// PRODUCT_BY_PAGE comes from the seeded install data, not from SetParams.
		Assert.Equal("9", param.PRODUCT_BY_PAGE);
		Assert.Equal(database.Db.Params.Get("HUBOS_ORDER_STATE").Value, param.HUBOS_ORDER_STATE);
	}

	[Fact]
	public void MergeLaysConfigIniOverTheDatabaseSettings()
	{
		using var database = new KioskDatabase();
		LocalConfig config = LocalConfig.Instance;
		// Cleared first, so the final assertion sees only the two [design] keys of this ini.
		config.DesignParamList.Clear();
		config.Data = new IniDataParser().Parse(string.Join("\n",
			"[terminal]", "port = 127.0.0.1:9100",
			"[printer]", "type = EPSON", "port = COM7",
			"[hubos]", "terminal = T-42",
			"[cashregister]", "siteId = 12", "pointOfSaleId = 3",
			"[general]", "sharedFolderRoot = /srv/kiosk", "debug = true", "maintenance = 1", "repositoryTimer = 4", "messageOrderSuccess = Merci",
			"[design]", "mode.textColor = #112233", "display.hideCategoryName = 1"));
		Param param = Param.Instance;
		// Read before Merge: [terminal] gives only a port here, so the type must stay as the
		// database had it.
		string terminalType = param.TER_TYPE;

		ServiceParameter.Merge(param);

		Assert.Equal("127.0.0.1:9100", param.TER_PORT);
		Assert.Equal(terminalType, param.TER_TYPE);
		Assert.Equal(("EPSON", "COM7"), (param.PRINTER_TYPE, param.PRINTER_PORT));
		Assert.Equal("T-42", param.HUBOS_TERMINAL);
		// siteId and pointOfSaleId land in CS_BEC and CS_POS.
		Assert.Equal(("12", "3"), (param.CS_BEC, param.CS_POS));
		Assert.Equal("1", param.MAINTENANCE);
		Assert.Equal("/srv/kiosk", config.SharedFolderRoot);
		Assert.True(config.Debug);
		Assert.False(config.BetaMode);
		Assert.Equal(4, config.RepositoryTimer);
		Assert.Equal("Merci", config.MessageOrderSuccess);
		// Dotted design keys become camel case; here textColor is typed Color and hideCategoryName
		// gets an empty type.
		Assert.Equal(new[] { ("modeTextColor", "#112233", "Color"), ("displayHideCategoryName", "1", "") }, config.DesignParamList.Select(p => (p.Key, p.Value, p.Type)));
	}

	[Fact]
	public void TheSettingsPageSavesToTheDatabaseAndConfigIni()
	{
		using var database = new KioskDatabase();
		LocalConfig config = LocalConfig.Instance;
		// The install has written config.ini, with the printer, register and HUBOS ids it chose.
		config.Write("printer", "type", "SAM4S");
		config.Write("cashregister", "siteId", "S-100");
		config.Write("cashregister", "pointOfSaleId", "P-1");
		config.Write("hubos", "terminal", "T-1");
		// config.Remove runs even on failure, undoing these writes for the tests that follow.
		try
		{
			var service = new ServiceParameter();
			ParamManagement settings = service.GetAllManagement();
			// The page shows the printer type that config.ini holds.
			Assert.Equal("SAM4S", settings.PRINTER_TYPE);
			settings.PRINTER_TYPE = "EPSON";
			// The page holds TER_NUMBER as an int and the flags as bools, while Param holds them
			// as the strings 3 and 1.
			settings.TER_NUMBER = 3;
			settings.TRESTLE_MANAGEMENT = true;
			settings.STOCK = true;
			settings.SHOP_NAME = "Chez Paul";
			(settings.CS_BEC, settings.CS_POS, settings.HUBOS_TERMINAL) = ("S-200", "P-2", "T-2");

			// As the page saves: Update, then Param reloaded and config.ini laid over it.
			service.Update(settings);
			Param param = Param.Instance;
			param.LoadData();
			ServiceParameter.Merge(param);

			Assert.Equal(("EPSON", "3", "1", "1", "Chez Paul"), (param.PRINTER_TYPE, param.TER_NUMBER, param.TRESTLE_MANAGEMENT, param.STOCK, param.SHOP_NAME));
			Assert.Equal(("S-200", "P-2", "T-2"), (param.CS_BEC, param.CS_POS, param.HUBOS_TERMINAL));
			Assert.Equal(("1", "Chez Paul"), (database.Db.Params.Get("STOCK").Value, database.Db.Params.Get("SHOP_NAME").Value));
			// The file is read back directly to show that Update also wrote the terminal number
			// and trestle flag to config.ini.
			IniData file = new FileIniDataParser().ReadFile(config.UserFolderRoot + "\\config.ini");
			Assert.Equal(("EPSON", "3", "1"), (file["printer"]["type"], file["terminal"]["number"], file["general"]["trestle"]));
			// A second GetAllManagement must see the saved EPSON.
			Assert.Equal("EPSON", service.GetAllManagement().PRINTER_TYPE);
		}
		finally
		{
			config.Remove();
		}
	}

	[Fact]
	public void TheSettingsPageSavesWhenTheRegisterApiIsUnset()
	{
		using var database = new KioskDatabase();
		LocalConfig config = LocalConfig.Instance;
		config.Write("printer", "type", "EPSON");
		// The three register API settings are nulled, and Update must still save the shop name.
		database.SetParams(("CS_API_URL", null), ("CS_API_LOGIN", null), ("CS_API_PASSWORD", null));
		try
		{
			var service = new ServiceParameter();
			ParamManagement settings = service.GetAllManagement();
			settings.SHOP_NAME = "Chez Paul";

			service.Update(settings);

			Assert.Equal("Chez Paul", database.Db.Params.Get("SHOP_NAME").Value);
		}
		finally
		{
			config.Remove();
		}
	}

	[Fact]
	public void TheStartAfterTheInstallReadsTheSettingsTheInstallStored()
	{
		using var database = new KioskDatabase();
		// The install, with no terminal chosen: settings loaded and merged, then its values stored.
		Param param = Param.Instance;
		ServiceParameter.Merge(param);
		// CustomLoaderFactory.Get(null) is the loader used when no register is chosen;
		// OverrideData stores PAYMENT_TPE_DISABLED = 1 over the merged Param.
		CustomLoaderFactory.Get(null).OverrideData(param, new List<Parameter> { new Parameter { Key = "PAYMENT_TPE_DISABLED", Value = "1" } });

		// The start's settings step (App.Start_DoWork, a WPF type), in the same process.
		param.LoadData();
		ServiceParameter.Merge(param);

		// The stored 1 must survive both the reload and the merge.
		Assert.Equal("1", param.PAYMENT_TPE_DISABLED);
	}
}
