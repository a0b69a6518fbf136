using System.Threading;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using Xunit;

public class MessageCacheDataTests
{
	[Fact]
	public void CachedResponseIsFreshUntilMarkedExpired()
	{
		TestPlayer.Start();
		string key = "test-" + System.Guid.NewGuid().ToString("N");
		Assert.True(MessageCacheData.Expired(key));

		var status = new MessageGetStatusResponse();
		MessageCacheData.Add(key, status);
		Assert.False(MessageCacheData.Expired(key));
		Assert.Same(status, MessageCacheData.Get<MessageGetStatusResponse>(key));

		// 期限切れにしても中身は残る(次に取り直すまで使える)
		MessageCacheData.SetExpired(key);
		Thread.Sleep(2);
		Assert.True(MessageCacheData.Expired(key));
		Assert.Same(status, MessageCacheData.Get<MessageGetStatusResponse>(key));
	}
}
