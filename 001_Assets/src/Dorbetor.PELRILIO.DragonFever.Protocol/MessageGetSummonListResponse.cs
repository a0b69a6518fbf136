/*
 * Holds the reply to get_summon_list: a result code and a list of MessageSummonInfo records.
 * FromObject fills them from a parsed Hashtable and ToObject writes them back, handing each record
 * to MessageSummonInfo's own conversions.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> 召喚リスト情報取得 応答 </summary>

	public class MessageGetSummonListResponse : BaseMessage
	{
		public MessageGetSummonListResponse()
		{
			Result = 0;
			Summons = new System.Collections.Generic.List<MessageSummonInfo>();
		}

		public MessageGetSummonListResponse(int result, System.Collections.Generic.List<MessageSummonInfo> summons)
		{
			Result = result;
			Summons = summons;
		}

		public override string MessageName => "get_summon_list";
		public override int Result { get; set; }

		/// <summary> 召喚リスト </summary>

		public System.Collections.Generic.List<MessageSummonInfo> Summons { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetSummonListResponse FromObject(System.Collections.Hashtable rootObject)
		{
			// A missing key, a summons value that is not an array, or elements that are not
			// Hashtables leave the defaults or are skipped rather than raising an error.
			var obj = new MessageGetSummonListResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
				obj.Result = (int)(double)rootObject["result"];

			if (rootObject.ContainsKey("summons"))
			{
				var list = rootObject["summons"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						var child = childValue as System.Collections.Hashtable;
						if (child != null)
							obj.Summons.Add(MessageSummonInfo.FromObject(child));
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// toハッシュ
		/// </summary>

		public override System.Collections.Hashtable ToObject()
		{
			var root = new System.Collections.Hashtable();

			root.Add("result", this.Result);
			// Summons are written in order into a new ArrayList; an empty list still produces the
			// summons key.
			var list1 = new System.Collections.ArrayList();
			foreach (var child in Summons)
			{
				list1.Add(child.ToObject());
			}
			root.Add("summons", list1);

			return root;
		}
	}
}
