/*
 * Request for get_raid_list that carries no fields: FromObject ignores its input and returns a new
 * instance, and ToObject returns an empty Hashtable, so MessageName alone identifies the call.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> レイド情報一覧取得 リクエスト </summary>

	public class MessageGetRaidListRequest : BaseMessage
	{
		public MessageGetRaidListRequest()
		{
		}

		public override string MessageName => "get_raid_list";
		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetRaidListRequest FromObject(System.Collections.Hashtable rootObject)
		{
			var obj = new MessageGetRaidListRequest();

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
