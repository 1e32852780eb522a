/*
 * Connects cHyperfileManager with ref parameters to a fresh, uniquely named database, runs a SQL
 * query and expects the result as JSON, where 6 * 7 comes back as the string 42.
 */
using WL;

namespace ElneTro.Tests;

/// <summary>
/// The wrappers of K2_HyperfileManager and ObdaRia, through the runtime stand-in.
/// </summary>
[Collection("Database")]
public class WrapperTests
{
	[Fact]
	public void MethodCallAnswersWhatTheRuntimeComputesFromItsInput()
	{
		string login = "user", password = "pw", host = "localhost", database = $"wrapper{Guid.NewGuid():N}", sql = "SELECT 6 * 7 AS n";
		int port = 4900;
		var manager = new cHyperfileManager();
		manager.Net_connecterBase(ref login, ref password, ref host, ref database, ref port);

		string json = manager.NET_HExécuteRequêteSQL_retourJson(ref sql);

		Assert.Contains("\"n\":\"42\"", json);
	}
}
