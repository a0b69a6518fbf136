namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> 召喚リスト情報取得 リクエスト </summary>

	public class MessageGetSummonListRequest : BaseMessage
	{
		public MessageGetSummonListRequest()
		{
		}

		public override string MessageName => "get_summon_list";
		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetSummonListRequest FromObject(System.Collections.Hashtable rootObject)
		{
			// This request has no fields. The input table is ignored, and ToObject always returns
			// an empty table.
			var obj = new MessageGetSummonListRequest();

			return obj;
		}

		/// <summary>
		/// toハッシュ
		/// </summary>

		public override System.Collections.Hashtable ToObject()
		{
			var root = new System.Collections.Hashtable();

			return root;
		}
	}
}
