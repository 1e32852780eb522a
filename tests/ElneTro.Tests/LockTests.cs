using ElneTro.UI.Service;
using ElneTro.UI.ViewModel;

namespace ElneTro.Tests;

/// <summary>
/// The lock that keeps a scanned loyalty card from being used twice at once.
/// </summary>
[Collection("Database")]
public class LockTests
{
	[Fact]
	public void ACardStaysLockedUntilUnlockedOrExpired()
	{
		using var database = new KioskDatabase();

		ServiceLock.Add(LockType.Card, "CARD-1");
		ServiceLock.Add(LockType.Card, "CARD-2", 0);
		Assert.True(ServiceLock.IsLock(LockType.Card, "CARD-1"));
		Assert.False(ServiceLock.IsLock(LockType.Card, "CARD-3"));

		ServiceLock.Unlock(LockType.Card, "CARD-1");
		Assert.False(ServiceLock.IsLock(LockType.Card, "CARD-1"));

		// A lock past its lifetime is released, and its row removed, when it is checked.
		Assert.False(ServiceLock.IsLock(LockType.Card, "CARD-2"));
		Assert.Null(database.Db.Lock.Get("Card", "CARD-2"));
	}
}
