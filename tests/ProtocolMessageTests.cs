using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using Dorbetor.PELRILIO.Util;
using Xunit;

public class ProtocolMessageTests
{
	// A message goes out as ToObject -> NewJSON.JsonEncode and comes back as JsonDecode -> FromObject.
	[Fact]
	public void MessagesKeepTheirFieldsThroughJson()
	{
		TestPlayer.Start();
		var request = new MessageServiceRequest("uu\"id\\\n名前", 100000000001L, 20116, 2);
		var sent = MessageServiceRequest.FromObject((Hashtable)NewJSON.JsonDecode(NewJSON.JsonEncode(request.ToObject())));
		Assert.Equal(request.Uuid, sent.Uuid);
		Assert.Equal(100000000001L, sent.UserIdentifier);
		Assert.Equal(20116, sent.ClientVersion);

		var friends = new List<MessageFriendInfo>
		{
			new MessageFriendInfo(100000000002L, "Friend A", 20, 3, 0, 0, 1405036800, new MessageMonsterInfo(11, 7, 15, 2000, 2, 500, 0, 0, 1404950400), new List<MessageMonsterInfo>(), new List<long> { 11, 12 }),
			new MessageFriendInfo(100000000003L, "Friend \"B\"\t", 8, 3, 1, 0, 1404950400, new MessageMonsterInfo(21, 5014, 10, 900, 1, 300, 0, 0, 1404950400), new List<MessageMonsterInfo>(), new List<long>()),
		};
		var response = new MessageGetFriendListResponse(0, 30, friends, new List<MessageFirstFriendInfo>());
		var decoded = NewJSON.JsonDecode(NewJSON.JsonEncode(response.ToObject())) as Hashtable;
		var received = BaseMessage.ResponseFromObject("get_friend_list", decoded) as MessageGetFriendListResponse;
		Assert.Equal(30, received.MaxFriendNum);
		Assert.Equal(2, received.Friends.Count);
		Assert.Equal("Friend \"B\"\t", received.Friends[1].Name);
		Assert.Equal(100000000002L, received.Friends[0].UserIdentifier);
		Assert.Equal(5014, received.Friends[1].Monster.MonsterId);
		Assert.Equal(new List<long> { 11, 12 }, received.Friends[0].Formations);
	}
}
