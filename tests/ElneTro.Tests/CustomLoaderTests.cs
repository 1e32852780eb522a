/*
 * Tests the custom loaders: fetching an external library archive over HTTP from the URL in
 * LocalConfig's [general] extlibUrl, unpacking it into ExtLib and copying it to the working
 * directory, and writing install settings and design values. The constructor and Dispose both call
 * Clean, so every test starts and ends without the extlib folder or the copy. Dispose also empties
 * LocalConfig. The download tests point the config at updates.Url and then read back /requests to
 * check which paths the code asked for. They compare installed bytes with the matching entry of
 * the served zip. The settings tests write through a KioskDatabase and read its params back.
 */
using System.IO.Compression;
using ElneTro.Common;
using ElneTro.UI.Component.CustomLoader;
using ElneTro.UI.Service;
using IniParser.Model;
using IniParser.Parser;
using Newtonsoft.Json.Linq;

namespace ElneTro.Tests;

/// <summary>
/// The custom loaders: the external libraries LoaderGALVONEX fetches from its update server (here
/// its stand-in, which config.ini [general] extlibUrl points at), the design values the loaders hand
/// over, and the settings the install writes through them.
/// </summary>
[Collection("Database")]
public class CustomLoaderTests : IDisposable
{
	/// <summary>
	/// Machine-wide folder the archive is unpacked into. Clean deletes it with its subfolders.
	/// </summary>
	private static readonly string ExtLib = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "lorberia", "borne", "extlib");
	/// <summary>
	/// Matches the zip entry name ServedLibrary reads, so the two byte arrays can be compared
	/// directly.
	/// </summary>
	private static readonly string Library = Path.Combine(ExtLib, "VelmetiaII", "KII_bib_Borne_QuickOPen.dll");
	/// <summary>InitExtLib's copy, named as the code joins it (with a backslash).</summary>
	private static readonly string Copy = Directory.GetCurrentDirectory() + "\\KII_bib_Borne_QuickOPen.dll";

	/// <summary>
	/// Removes leftovers of an earlier run, so the first download sees nothing installed.
	/// </summary>
	public CustomLoaderTests() => Clean();

	public void Dispose()
	{
		Clean();
		// Replacing the data drops the extlibUrl set by PointUpdatesAt, so it cannot reach later
		// tests in the collection.
		LocalConfig.Instance.Data = new IniData();
	}

	private static void Clean()
	{
		if (Directory.Exists(ExtLib))
		{
			Directory.Delete(ExtLib, true);
		}
		// File.Delete does nothing when the file is missing, so no existence check is needed.
		File.Delete(Copy);
	}

	/// <summary>
	/// Replaces all of LocalConfig's data with this one-key section, so no other key is left set.
	/// </summary>
	private static void PointUpdatesAt(string url) => LocalConfig.Instance.Data = new IniDataParser().Parse($"[general]\nextlibUrl = {url}");

	private static string[] Requests(StandIn updates)
	{
		using var client = new HttpClient();
		// The server answers with a JSON array of request paths, oldest first. The tests compare
		// whole arrays, so both count and order matter.
		return JArray.Parse(client.GetStringAsync($"{updates.Url}/requests").Result).Select(r => (string)r).ToArray();
	}

	private static byte[] ServedLibrary(StandIn updates)
	{
		using var client = new HttpClient();
		// Each test calls Requests before this, so the checked list only holds requests made by
		// the code under test.
		using var archive = new ZipArchive(new MemoryStream(client.GetByteArrayAsync($"{updates.Url}/KEZIABORNE/extlib.zip").Result));
		using var stream = new MemoryStream();
		// GetEntry returns null for a missing entry, so a renamed entry fails here with a
		// NullReferenceException.
		archive.GetEntry("VelmetiaII/KII_bib_Borne_QuickOPen.dll").Open().CopyTo(stream);
		return stream.ToArray();
	}

	[Fact]
	public void DownloadExtLibFetchesUnpacksAndCopiesTheLibraries()
	{
		using var updates = new StandIn("extlib");
		// The trailing slash matters: file names are appended to this base, giving
		// /KEZIABORNE/extlib.zip.
		PointUpdatesAt($"{updates.Url}/KEZIABORNE/");

		ServiceTools.DownloadExtLib();

		// Nothing installed yet: the archive is fetched without asking the version.
		Assert.Equal(new[] { "/KEZIABORNE/extlib.zip" }, Requests(updates));
		byte[] served = ServedLibrary(updates);
		Assert.Equal(served, File.ReadAllBytes(Library));
		Assert.Equal(served, File.ReadAllBytes(Copy));
		// The temporary archive must be gone after unpacking. Only the unpacked files remain.
		Assert.False(File.Exists(Path.Combine(ExtLib, "jdctmp.zip")));
	}

	[Fact]
	public void LoadLibraryDownloadsOnlyWhenTheServerHasAnotherVersion()
	{
		using var updates = new StandIn("extlib");
		PointUpdatesAt($"{updates.Url}/KEZIABORNE/");
		// Clean removed the folder, so it is recreated before the installed library is planted.
		Directory.CreateDirectory(Path.GetDirectoryName(Library));
		// The stand-in's release is 1.0.0.0, the file version of the UI assembly too.
		File.Copy(typeof(LoaderDefault).Assembly.Location, Library);
		// The "KEZIAII" loader checks the server's version file before deciding to download.
		ICustomLoader loader = CustomLoaderFactory.Get("KEZIAII");

		loader.LoadLibrary();

		Assert.Equal(CustomLoaderState.Downloaded, loader.State);
		// Matching versions: only the version file is asked for, and the archive is not fetched.
		Assert.Equal(new[] { "/KEZIABORNE/VersionKIIBorne.xml" }, Requests(updates));

		// Overwrites the library with the xunit assert assembly, giving it a different file
		// version, so the next call also downloads.
		File.Copy(typeof(Assert).Assembly.Location, Library, true);
		loader.LoadLibrary();

		Assert.Equal(CustomLoaderState.Downloaded, loader.State);
		// Requests accumulate across both calls: two version checks, then one archive fetch.
		Assert.Equal(new[] { "/KEZIABORNE/VersionKIIBorne.xml", "/KEZIABORNE/VersionKIIBorne.xml", "/KEZIABORNE/extlib.zip" }, Requests(updates));
		Assert.Equal(ServedLibrary(updates), File.ReadAllBytes(Library));
	}

	[Fact]
	public void LoadLibraryIsCanceledWhenTheUpdateServerCannotBeFound()
	{
		// Names under the reserved .invalid domain never resolve, so the request fails before
		// reaching any server.
		PointUpdatesAt("http://updates.invalid/KEZIABORNE/");
		ICustomLoader loader = CustomLoaderFactory.Get("POPINA");

		loader.LoadLibrary();

		Assert.Equal(CustomLoaderState.Canceled, loader.State);
		// A canceled load leaves nothing on disk, not even an empty folder.
		Assert.False(Directory.Exists(ExtLib));
	}

	[Fact]
	public void OverrideDataWritesTheInstallSettings()
	{
		using var database = new KioskDatabase();
		Param param = Param.Instance;

		// Get(null) returns the default loader. The current templates are passed back so
		// OverrideData rewrites them with the new name and address.
		CustomLoaderFactory.Get(null).OverrideData(param, new List<Parameter>
		{
			new Parameter { Key = "SHOP_NAME", Value = "Le Kiosque" },
			new Parameter { Key = "WEBSITE_ADDRESS", Value = "kiosque.example" },
			new Parameter { Key = "PRINTER_TEMPLATE", Value = param.PRINTER_TEMPLATE },
			new Parameter { Key = "PRINTER_TEMPLATE_ERROR", Value = param.PRINTER_TEMPLATE_ERROR },
			new Parameter { Key = "CS_POS", Value = "3" },
			new Parameter { Key = "CS_HOST", Value = "caisse" }
		});

		var stored = database.Db.Params.Get().ToDictionary(p => p.Key, p => p.Value);
		Assert.Equal(("Le Kiosque", "kiosque.example", "3", "caisse"), (stored["SHOP_NAME"], stored["WEBSITE_ADDRESS"], stored["CS_POS"], stored["CS_HOST"]));
		// The shop name goes into the template's heading markup, and the [website] placeholder is
		// replaced by the address.
		Assert.Contains("[h1]Le Kiosque[rc]", stored["PRINTER_TEMPLATE"]);
		Assert.Contains("kiosque.example", stored["PRINTER_TEMPLATE"]);
		Assert.DoesNotContain("[website]", stored["PRINTER_TEMPLATE"]);
		Assert.Contains("[h1]Le Kiosque[rc]", stored["PRINTER_TEMPLATE_ERROR"]);
		// The Param singleton is updated in memory to the same values the database holds.
		Assert.Equal(("Le Kiosque", "kiosque.example", stored["PRINTER_TEMPLATE"]), (param.SHOP_NAME, param.WEBSITE_ADDRESS, param.PRINTER_TEMPLATE));
	}

	[Fact]
	public void DesignHandsOverTheColoursOfTheSettings()
	{
		using var database = new KioskDatabase();
		// DESIGN holds a JSON list of Key/Value/Type entries. A Type may be empty.
		database.SetParams(("DESIGN", "[{\"Key\":\"modeTextColor\",\"Value\":\"#112233\",\"Type\":\"Color\"},{\"Key\":\"displayHideCategoryName\",\"Value\":\"1\",\"Type\":\"\"}]"), ("DARK_MODE", "1"));

		// The "POPINA" loader returns DESIGN's entries unchanged and in stored order.
		Assert.Equal(new[] { ("modeTextColor", "#112233", "Color"), ("displayHideCategoryName", "1", "") }, CustomLoaderFactory.Get("POPINA").Design().Select(p => (p.Key, p.Value, p.Type)));
		// The default loader's list follows DARK_MODE.
		Assert.Equal("White", CustomLoaderFactory.Get(null).Design().Single(p => p.Key == "categoryTitleColor").Value);
		database.SetParams(("DARK_MODE", "0"));
		// A fresh loader after DARK_MODE changes to 0 gives Black instead of White.
		Assert.Equal("Black", CustomLoaderFactory.Get(null).Design().Single(p => p.Key == "categoryTitleColor").Value);
	}
}
