using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug_add_friend レスポンスクラス.
	/// </summary>
	public class MessageDebugAddFriendResponse : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugAddFriendResponse()
		{
			this.Result = (int)0;
			// The default is non-null so ToObject can call Friend.ToObject(). A null friend passed
			// to the other constructor makes ToObject throw.
			this.Friend = new MessageFriendInfo();
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="result">リザルト</param>
		/// <param name="friend">フレンド情報</param>
		public MessageDebugAddFriendResponse(int result, MessageFriendInfo friend)
		{
			this.Result = result;
			this.Friend = friend;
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
		/// リザルトを取得または設定します.
		/// </summary>
		public override int Result
		{
			get;
			set;
		}

		/// <summary>
		/// フレンド情報を取得または設定します.
		/// </summary>
		public MessageFriendInfo Friend
		{
			get;
			set;
		}

		/// <summary>
		/// オブジェクトからのメッセージ生成.
		/// </summary>
		/// <returns>
		/// メッセージ
		/// </returns>
		/// <param name="rootObject">Dictionary構造</param>
		public static MessageDebugAddFriendResponse FromObject(Hashtable rootObject)
		{
			MessageDebugAddFriendResponse message = new MessageDebugAddFriendResponse();
			if (rootObject.ContainsKey("result") == true && rootObject["result"] is double)
				message.Result = (int)(double)rootObject["result"];
			// If the friend key is missing or its value is not a Hashtable, the empty default from
			// the constructor stays, not null.
			if (rootObject.ContainsKey("friend") == true && rootObject["friend"] is Hashtable)
				message.Friend = MessageFriendInfo.FromObject(rootObject["friend"] as Hashtable);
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
			Hashtable rootObject = new Hashtable();
			rootObject.Add("result", (int)this.Result);
			// The friend is nested as its own table, built by MessageFriendInfo.ToObject.
			rootObject.Add("friend", (Hashtable)this.Friend.ToObject());
			return rootObject;
		}
	}
}
