/*
 * Maps the create_party_mission_room request between its properties and a Hashtable with the keys
 * "lat", "lon" and "search_type", in both directions.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// create_party_mission_room リクエストクラス.
	/// </summary>
	public class MessageCreatePartyMissionRoomRequest : BaseMessage
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MessageCreatePartyMissionRoomRequest()
		{
			// Coordinates are kept as strings, so they default to empty rather than 0, and
			// FromObject accepts them only when the value is a string.
			this.Lat = (string)string.Empty;
			this.Lon = (string)string.Empty;
			this.SearchType = (int)0;
		}

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="lat">緯度</param>
		/// <param name="lon">経度</param>
		/// <param name="searchType">検索タイプ</param>
		public MessageCreatePartyMissionRoomRequest(string lat, string lon, int searchType)
		{
			this.Lat = lat;
			this.Lon = lon;
			this.SearchType = searchType;
		}

		/// <summary>
		/// メッセージの名前空間を取得します.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "create_party_mission_room";
			}
		}

		/// <summary>
		/// 緯度を取得または設定します.
		/// </summary>
		public string Lat
		{
			get;
			set;
		}

		/// <summary>
		/// 経度を取得または設定します.
		/// </summary>
		public string Lon
		{
			get;
			set;
		}

		/// <summary>
		/// 検索タイプを取得または設定します.
		/// </summary>
		public int SearchType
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
		public static MessageCreatePartyMissionRoomRequest FromObject(Hashtable rootObject)
		{
			MessageCreatePartyMissionRoomRequest message = new MessageCreatePartyMissionRoomRequest();
			if (rootObject.ContainsKey("lat") == true && rootObject["lat"] is string)
				message.Lat = (string)rootObject["lat"];
			if (rootObject.ContainsKey("lon") == true && rootObject["lon"] is string)
				message.Lon = (string)rootObject["lon"];
			// Lat and Lon are copied as text, but search_type must be a boxed double; a string
			// such as "1" is ignored, leaving SearchType at 0.
			if (rootObject.ContainsKey("search_type") == true && rootObject["search_type"] is double)
				message.SearchType = (int)(double)rootObject["search_type"];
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
			// Coordinates are neither formatted nor checked here; whatever text Lat and Lon hold,
			// null included, is written as is.
			rootObject.Add("lat", (string)this.Lat);
			rootObject.Add("lon", (string)this.Lon);
			rootObject.Add("search_type", (int)this.SearchType);
			return rootObject;
		}
	}
}
