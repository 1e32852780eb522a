/*
 * Checks the kiosk's licence handling against a fresh database. ServiceLicense.Get and IsActive
 * must reject a licence that is missing, past its end date, not yet started, disabled, or bound by
 * config.ini's secure hash to another machine. Active must fail against the hubos stub server and
 * leave the licence table, the secure key and the HUBOS_LICENSE setting empty.
 */
using ElneTro.Common;
using ElneTro.UI.Service;

namespace ElneTro.Tests;

/// <summary>
/// The licence check of the start, and its online activation through the HUBOS stand-in, which
/// always refuses.
/// </summary>
[Collection("Database")]
public class LicenseTests
{
	/// <summary>
	/// Builds a licence that passes every date and state check (started yesterday, ending in 30
	/// days, State 1), then lets the caller break one field, so each case in the loop fails for a
	/// single reason.
	/// </summary>
	private static Data.DAO.License Licence(Action<Data.DAO.License> change = null)
	{
		var licence = new Data.DAO.License { Reference = "LIC-1", State = 1, DateStart = DateTime.Now.AddDays(-1), DateEnd = DateTime.Now.AddDays(30), SecureKey = "", DateLastConnection = DateTime.Now, ActivationFail = 0 };
		change?.Invoke(licence);
		return licence;
	}

	[Fact]
	public void TheCheckRefusesAMissingExpiredDisabledOrForeignLicence()
	{
		using var database = new KioskDatabase();
		database.SetParams(("HUBOS_LICENSE", "LIC-1"));
		// A hash made for another machine.
		LocalConfig.Instance.Data["general"]["secure"] = "0123456789abcdef0123456789abcdef01234567";
		var service = new ServiceLicense();

		// With no licence row stored, Get returns null, and IsActive must answer false for that
		// null.
		Assert.Null(service.Get());
		Assert.False(service.IsActive(service.Get()));
		// The fourth licence is left untouched, so the foreign secure hash set above is its only
		// fault.
		foreach (var licence in new[] { Licence(l => l.DateEnd = DateTime.Now.AddDays(-1)), Licence(l => l.DateStart = DateTime.Now.AddDays(1)), Licence(l => l.State = 0), Licence() })
		{
			// DeleteAll first, so Get reads only the licence of this round.
			database.Db.License.DeleteAll();
			database.Db.License.Create(licence);
			Assert.False(service.IsActive(service.Get()));
		}
	}

	[Fact]
	public void ActivationThroughTheHubIsRefused()
	{
		using var database = new KioskDatabase();
		using var hubos = new StandIn("hubos");
		database.SetParams(("HUBOS_URL", hubos.Url), ("HUBOS_TERMINAL", "T-1"));

		// The refusal comes out as a plain Exception whose message joins the error key and the
		// hub's reason with a pipe.
		var error = Assert.Throws<Exception>(() => new ServiceLicense().Active());

		Assert.Equal("HUBOS_LICENSE_GET_ERROR|TERMINAL_NOT_ACTIVATED", error.Message);
		Assert.Null(database.Db.License.Get());
		Assert.Null(LocalConfig.Instance.Data["general"]["secure"]);
		Assert.Equal("", database.Db.Params.Get("HUBOS_LICENSE").Value);
	}
}
