using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug_party_mission_map リクエストクラス.
	/// </summary>
	public class MessageDebugPartyMissionMapRequest : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugPartyMissionMapRequest()
		{
		}
		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "debug_party_mission_map";
			}
		}
		
		/// <summary>
		/// オブジェクトからのメッセージ生成.
		/// </summary>
		/// <returns>
		/// メッセージ
		/// </returns>
		/// <param name="rootObject">Dictionary構造</param>
		public static MessageDebugPartyMissionMapRequest FromObject(Hashtable rootObject)
		{
			// There are no fields to read. rootObject is not touched, so any table, even null, is
			// accepted.
			MessageDebugPartyMissionMapRequest message = new MessageDebugPartyMissionMapRequest();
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
			// The request body is always an empty table.
			Hashtable rootObject = new Hashtable();
			return rootObject;
		}
	}
}
