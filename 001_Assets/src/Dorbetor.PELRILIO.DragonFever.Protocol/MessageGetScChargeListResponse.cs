/*
 * Holds the reply to get_sc_charge_list: a result code and a list of MessageScChargeInfo records,
 * read from and written to a Hashtable under result and sc_charge_infos. Each record is converted
 * by its own FromObject and ToObject.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> 課金クリスタル数情報取得 応答 </summary>

	public class MessageGetScChargeListResponse : BaseMessage
	{
		public MessageGetScChargeListResponse()
		{
			Result = 0;
			ScChargeInfos = new System.Collections.Generic.List<MessageScChargeInfo>();
		}

		public MessageGetScChargeListResponse(int result, System.Collections.Generic.List<MessageScChargeInfo> scChargeInfos)
		{
			Result = result;
			ScChargeInfos = scChargeInfos;
		}

		public override string MessageName => "get_sc_charge_list";
		public override int Result { get; set; }

		/// <summary> 課金クリスタル数配列 </summary>

		public System.Collections.Generic.List<MessageScChargeInfo> ScChargeInfos { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetScChargeListResponse FromObject(System.Collections.Hashtable rootObject)
		{
			// Starts from the defaults, so input without sc_charge_infos, or with a non-array
			// value there, yields an empty list and a zero result.
			var obj = new MessageGetScChargeListResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
				obj.Result = (int)(double)rootObject["result"];

			if (rootObject.ContainsKey("sc_charge_infos"))
			{
				var list = rootObject["sc_charge_infos"] as System.Collections.ArrayList;
				if (list != null)
				{
					foreach (var childValue in list)
					{
						// Entries that are not Hashtables are dropped one by one rather than
						// failing the whole parse.
						var child = childValue as System.Collections.Hashtable;
						if (child != null)
							obj.ScChargeInfos.Add(MessageScChargeInfo.FromObject(child));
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
			// Records are written in list order as Hashtables inside a new ArrayList, and the key
			// is written even when the list is empty.
			var list1 = new System.Collections.ArrayList();
			foreach (var child in ScChargeInfos)
			{
				list1.Add(child.ToObject());
			}
			root.Add("sc_charge_infos", list1);

			return root;
		}
	}
}
