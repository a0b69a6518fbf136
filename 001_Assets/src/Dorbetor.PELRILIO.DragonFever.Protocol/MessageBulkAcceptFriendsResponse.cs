/*
 * Holds the reply to "bulk_accept_friends": a result code, a list of names and a list of
 * MessageFirstFriendInfo entries. FromObject fills a default instance key by key and keeps 0 and
 * empty lists wherever a key is absent or of the wrong type. It hands each nested entry to
 * MessageFirstFriendInfo.FromObject, and ToObject reverses this by calling ToObject on each entry.
 */
using System.Collections.Generic;
using System.Collections;

// MessageBulkAcceptFriendsResponse
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 仲間申請全承認レスポンス
	//--------------------------------------------------------------
	public class MessageBulkAcceptFriendsResponse : BaseMessage
	{
		/// <summary>
		/// Empty lists let FromObject append without first creating them.
		/// </summary>
		public MessageBulkAcceptFriendsResponse()
		{
			Result = 0;
			Name = new List<string>();
			FirstFriendInfos = new List<MessageFirstFriendInfo>();
		}
		
		/// <summary>
		/// The lists are kept by reference, and ToObject needs both of them to be non-null.
		/// </summary>
		public MessageBulkAcceptFriendsResponse(int result, List<string> name, List<MessageFirstFriendInfo> firstFriendInfos)
		{
			Result = result;
			Name = name;
			FirstFriendInfos = firstFriendInfos;
		}
		
			
		override public string MessageName { get { return "bulk_accept_friends"; } }
		
		override public int Result { get; set; }
		// 登録フレンド情報
		public List<string> Name { get; set; }
		// 初回出会いフレンド情報
		public List<MessageFirstFriendInfo> FirstFriendInfos { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBulkAcceptFriendsResponse FromObject(Hashtable rootObject)
		{
			MessageBulkAcceptFriendsResponse message = new MessageBulkAcceptFriendsResponse();
			
			// Result is read only when it arrives as a double and is truncated to int, so 1.0
			// gives 1.
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}
			if (rootObject.ContainsKey("name"))
			{
				ArrayList array = rootObject["name"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						// Non-string elements are skipped, so Name can hold fewer items than the
						// incoming array.
						if (item is string)
						{
							message.Name.Add((string)item);
						}
					}
				}
			}
			if (rootObject.ContainsKey("first_friend_infos"))
			{
				ArrayList array = rootObject["first_friend_infos"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						Hashtable hashtable = item as Hashtable;
						if (hashtable != null)
						{
							message.FirstFriendInfos.Add(MessageFirstFriendInfo.FromObject(hashtable));
						}
					}
				}
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			 
			rootObject.Add("result", Result);
			rootObject.Add("name", new ArrayList(Name));
			{
				ArrayList array = new ArrayList();
				foreach (var item in FirstFriendInfos)
				{
					array.Add(item.ToObject());
				}
				rootObject.Add("first_friend_infos", array);
			}

			return rootObject;
		}
	}
}
