/*
 * Holds the reply to get_raid_list: a result code, raid records, attack type records and a limit
 * held as a 64-bit integer. FromObject fills a default instance from a parsed Hashtable and builds
 * each nested record through its own FromObject. ToObject writes the same four keys back, with
 * both lists as ArrayLists of Hashtables.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> レイド情報一覧取得 応答 </summary>

	public class MessageGetRaidListResponse : BaseMessage
	{
		/// <summary>
		/// Both lists start empty rather than null, so FromObject can append to them directly.
		/// </summary>
		public MessageGetRaidListResponse()
		{
			Result = 0;
			Raids = new System.Collections.Generic.List<MessageRaidInfo>();
			AttackTypes = new System.Collections.Generic.List<MessageRaidAttackTypeInfo>();
			GetLimit = 0L;
		}

		public MessageGetRaidListResponse(int result, System.Collections.Generic.List<MessageRaidInfo> raids, System.Collections.Generic.List<MessageRaidAttackTypeInfo> attackTypes, long getLimit)
		{
			Result = result;
			Raids = raids;
			AttackTypes = attackTypes;
			GetLimit = getLimit;
		}

		public override string MessageName => "get_raid_list";
		public override int Result { get; set; }

		/// <summary> レイド情報 </summary>

		public System.Collections.Generic.List<MessageRaidInfo> Raids { get; set; }

		/// <summary> レイド属性情報 </summary>

		public System.Collections.Generic.List<MessageRaidAttackTypeInfo> AttackTypes { get; set; }

		/// <summary> 協力プレイ受信上限 </summary>

		public long GetLimit { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetRaidListResponse FromObject(System.Collections.Hashtable rootObject)
		{
			// Keys that are missing or of the wrong type leave the defaults in place; rootObject
			// itself must not be null.
			var obj = new MessageGetRaidListResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
				obj.Result = (int)(double)rootObject["result"];

			// Only the Hashtable elements of an ArrayList become raid records; other elements are
			// skipped and order is kept.
			if (rootObject.ContainsKey("raids"))
			{
				var list = rootObject["raids"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						var child = childValue as System.Collections.Hashtable;
						if (child != null)
							obj.Raids.Add(MessageRaidInfo.FromObject(child));
					}
				}
			}

			if (rootObject.ContainsKey("attack_types"))
			{
				var list = rootObject["attack_types"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						var child = childValue as System.Collections.Hashtable;
						if (child != null)
							obj.AttackTypes.Add(MessageRaidAttackTypeInfo.FromObject(child));
					}
				}
			}

			// The limit is converted from double to long by truncation, so 30.0 becomes 30 and 2.5
			// becomes 2. Because the target is long, whole values beyond the int range are kept.
			if (rootObject.ContainsKey("get_limit") && rootObject["get_limit"] is double)
				obj.GetLimit = (long)(double)rootObject["get_limit"];

			return obj;
		}

		/// <summary>
		/// toハッシュ
		/// </summary>

		public override System.Collections.Hashtable ToObject()
		{
			// Always writes all four keys, with GetLimit boxed as long and both lists rebuilt in
			// their current order.
			var root = new System.Collections.Hashtable();

			root.Add("result", this.Result);
			var list2 = new System.Collections.ArrayList();
			foreach (var child in Raids)
			{
				list2.Add(child.ToObject());
			}
			root.Add("raids", list2);
			var list3 = new System.Collections.ArrayList();
			foreach (var child in AttackTypes)
			{
				list3.Add(child.ToObject());
			}
			root.Add("attack_types", list3);
			root.Add("get_limit", this.GetLimit);

			return root;
		}
	}
}
