/*
 * Serializes a subscription and reads it back, expecting the date and settings to survive
 * unchanged.
 */
using Rendavan.Util;
using Xunit;

public class SerializerTests
{
	[Fact]
	public void RoundTripKeepsValues()
	{
		SystemUpdateSubscription subscription = new SystemUpdateSubscription();
		subscription.CreatedDate = "2026-12-01";
		// The ampersand checks that characters needing XML escaping round-trip intact.
		subscription.settings = new Setting[] { new Setting { Key = "Server", Value = "a & b" } };

		SystemUpdateSubscription copy = Serializer.Deserialize<SystemUpdateSubscription>(Serializer.Serialize(subscription));

		Assert.Equal("2026-12-01", copy.CreatedDate);
		Assert.Equal("Server", Assert.Single(copy.settings).Key);
		Assert.Equal("a & b", copy.settings[0].Value);
	}
}
