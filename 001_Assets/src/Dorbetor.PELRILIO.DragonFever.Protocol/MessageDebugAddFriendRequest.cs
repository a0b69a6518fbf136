using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug_add_friend リクエストクラス.
	/// </summary>
	public class MessageDebugAddFriendRequest : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugAddFriendRequest()
		{
		}
		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "debug_add_friend";
			}
		}
		
		/// <summary>
		/// オブジェクトからのメッセージ生成.
		/// </summary>
		/// <returns>
		/// メッセージ
		/// </returns>
		/// <param name="rootObject">Dictionary構造</param>
		public static MessageDebugAddFriendRequest FromObject(Hashtable rootObject)
		{
			// This message has no fields. rootObject is never read, so any table, even null,
			// yields a fresh empty message.
			MessageDebugAddFriendRequest message = new MessageDebugAddFriendRequest();
			return message;
		}

		/// <summary>
		/// オブジェクトに変換.
		/// </summary>
		/// <returns>
		/// Dictionary構造
		/// </returns>
		public override Hashtable ToObject()
		{
			// This always returns a new, empty table.
			Hashtable rootObject = new Hashtable();
			return rootObject;
		}
	}
}
