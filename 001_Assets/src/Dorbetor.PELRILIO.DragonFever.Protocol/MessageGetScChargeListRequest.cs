/*
 * Request for get_sc_charge_list that has no fields: FromObject ignores the Hashtable it gets, and
 * ToObject returns an empty one, so MessageName alone identifies the call.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> 課金クリスタル数情報取得 リクエスト </summary>

	public class MessageGetScChargeListRequest : BaseMessage
	{
		public MessageGetScChargeListRequest()
		{
		}

		public override string MessageName => "get_sc_charge_list";
		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetScChargeListRequest FromObject(System.Collections.Hashtable rootObject)
		{
			var obj = new MessageGetScChargeListRequest();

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
