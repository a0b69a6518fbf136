using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// create_party_mission_room レスポンスクラス.
	/// </summary>
	public class MessageCreatePartyMissionRoomResponse : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageCreatePartyMissionRoomResponse()
		{
			this.Result = (int)0;
			this.RoomId = (int)0;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="result">リザルト</param>
		/// <param name="roomId">挑戦中ルームID</param>
		public MessageCreatePartyMissionRoomResponse(int result, int roomId)
		{
			this.Result = result;
			this.RoomId = roomId;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				// This is the same name the request class returns, so MessageName alone does not
				// tell request from response.
				return "create_party_mission_room";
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
		/// 挑戦中ルームIDを取得または設定します.
		/// </summary>
		public int RoomId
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
		public static MessageCreatePartyMissionRoomResponse FromObject(Hashtable rootObject)
		{
			MessageCreatePartyMissionRoomResponse message = new MessageCreatePartyMissionRoomResponse();
			// A missing or non-numeric result leaves 0. The table cannot then tell it apart from a
			// reply that carried 0.
			if (rootObject.ContainsKey("result") == true && rootObject["result"] is double)
				message.Result = (int)(double)rootObject["result"];
			if (rootObject.ContainsKey("room_id") == true && rootObject["room_id"] is double)
				message.RoomId = (int)(double)rootObject["room_id"];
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
			// Both are boxed as int. FromObject reads only double, so this table does not parse
			// back through it unchanged.
			rootObject.Add("room_id", (int)this.RoomId);
			return rootObject;
		}
	}
}
