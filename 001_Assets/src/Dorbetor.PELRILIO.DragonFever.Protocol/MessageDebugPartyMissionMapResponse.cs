/*
 * Converts the debug_party_mission_map response, a result code plus a flat list of integer tiles,
 * to and from a Hashtable.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// debug_party_mission_map レスポンスクラス.
	/// </summary>
	public class MessageDebugPartyMissionMapResponse : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageDebugPartyMissionMapResponse()
		{
			this.Result = (int)0;
			// Empty list, so FromObject can add tiles and ToObject can copy it without a null
			// check.
			this.Tiles = new List<int>();
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="result">リザルト</param>
		/// <param name="tiles">出力対象とするタイル</param>
		public MessageDebugPartyMissionMapResponse(int result, List<int> tiles)
		{
			this.Result = result;
			this.Tiles = tiles;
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
		/// リザルトを取得または設定します.
		/// </summary>
		public override int Result
		{
			get;
			set;
		}

		/// <summary>
		/// 出力対象とするタイルを取得または設定します.
		/// </summary>
		public List<int> Tiles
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
		public static MessageDebugPartyMissionMapResponse FromObject(Hashtable rootObject)
		{
			MessageDebugPartyMissionMapResponse message = new MessageDebugPartyMissionMapResponse();
			if (rootObject.ContainsKey("result") == true && rootObject["result"] is double)
				message.Result = (int)(double)rootObject["result"];
			if (rootObject.ContainsKey("tiles") == true) {
				ArrayList tileList = rootObject["tiles"] as ArrayList;
				if (tileList != null) {
					foreach (var item in tileList) {
						// Only doubles are kept, each truncated to int, so [3.0, "4", 5.7] becomes
						// [3, 5]; dropped entries shift the positions of the ones after them.
						if (item is double) {
							message.Tiles.Add((int)(double)item);
						}
					}
				}
			}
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
			// The ArrayList constructor copies the elements as boxed ints, so later changes to
			// Tiles do not reach the returned table; a null Tiles list makes it throw.
			rootObject.Add("tiles", (ArrayList)new ArrayList(this.Tiles));
			return rootObject;
		}
	}
}
