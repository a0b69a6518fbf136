/*
 * Request for get_sns_state that has no fields: FromObject discards its input and ToObject returns
 * an empty Hashtable, leaving MessageName as the only content.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> SNS連携状態取得 リクエスト </summary>

	public class MessageGetSnsStateRequest : BaseMessage
	{
		public MessageGetSnsStateRequest()
		{
		}

		public override string MessageName => "get_sns_state";
		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetSnsStateRequest FromObject(System.Collections.Hashtable rootObject)
		{
			var obj = new MessageGetSnsStateRequest();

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
