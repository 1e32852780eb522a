using WL;

namespace ElneTro.Tests;

/// <summary>
/// The wrappers of 001_WL and 002_WL, through the runtime stand-in.
/// </summary>
[Collection("Database")]
public class WrapperTests
{
	[Fact]
	public void MemberSetOnAWrapperIsReadBack()
	{
		var socket = new c0_Velmetia_SocketUSer { m_sLogin = "kiosk", m_nPOrtSocketComVelmetia = 8080 };
		var other = new c0_Velmetia_SocketUSer { m_sLogin = "other" };

		Assert.Equal("kiosk", socket.m_sLogin);
		Assert.Equal(8080, socket.m_nPOrtSocketComVelmetia);
		Assert.Equal("other", other.m_sLogin);
	}

	[Fact]
	public void MethodCallWritesByRefArgumentsBack()
	{
		string login = "user", password = "pw", host = "localhost", database = $"wrapper{Guid.NewGuid():N}";
		int port = 4900;

		Assert.True(new cHyperfileManager().Net_connecterBase(ref login, ref password, ref host, ref database, ref port));
		Assert.Equal(4900, port);
		Assert.StartsWith("wrapper", database);
	}
}
