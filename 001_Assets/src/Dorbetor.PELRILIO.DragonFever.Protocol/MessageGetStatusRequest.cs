/*
 * Request for get_status with no fields: FromObject ignores the Hashtable it gets and ToObject
 * returns an empty one, so MessageName alone identifies the call.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> ステータス取得 リクエスト </summary>

	public class MessageGetStatusRequest : BaseMessage
	{
		public MessageGetStatusRequest()
		{
		}

		public override string MessageName => "get_status";
		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetStatusRequest FromObject(System.Collections.Hashtable rootObject)
		{
			var obj = new MessageGetStatusRequest();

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
