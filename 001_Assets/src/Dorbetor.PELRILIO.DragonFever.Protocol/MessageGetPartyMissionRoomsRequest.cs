/*
 * Carries the latitude, longitude and search type for the get_party_mission_rooms request.
 * Latitude and longitude travel as strings, while the search type is a number. FromObject reads
 * each value only when its key holds the matching type, and ToObject writes all three.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョンルーム情報取得メッセージ REQUEST
    /// </summary>
    public class MessageGetPartyMissionRoomsRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionRoomsRequest()
        {
            // Coordinates default to empty strings, not zero, and keep that value if FromObject
            // finds them missing or not a string.
            this.Lat = string.Empty;
            this.Lon = string.Empty;
            this.SearchType = 0;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="lat">緯度</param>
        /// <param name="lon">経度</param>
        /// <param name="searchType">ルーム検索区分</param>
        public MessageGetPartyMissionRoomsRequest(string lat, string lon, int searchType)
        {
            this.Lat = lat;
            this.Lon = lon;
            this.SearchType = searchType;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_rooms"; }
        }

        /// <summary>
        /// 緯度
        /// </summary>
        public string Lat { get; set; }

        /// <summary>
        /// 経度
        /// </summary>
        public string Lon { get; set; }

        /// <summary>
        /// ルーム検索区分
        /// </summary>
        public int SearchType { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionRoomsRequest FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPartyMissionRoomsRequest msg = new MessageGetPartyMissionRoomsRequest();

            // A coordinate sent as a number, such as the double 35.6, fails the string check and
            // leaves Lat empty; no conversion between number and text is made.
            if (rootObject.ContainsKey("lat") && (rootObject["lat"] is string)) {  msg.Lat = (string)rootObject["lat"]; }

            if (rootObject.ContainsKey("lon") && (rootObject["lon"] is string)) {  msg.Lon = (string)rootObject["lon"]; }

            // search_type is truncated from double to int, so 1.0 gives 1. Any other type leaves
            // it at 0.
            if (rootObject.ContainsKey("search_type") && (rootObject["search_type"] is double)) {  msg.SearchType = (int)(double)rootObject["search_type"]; }
            
            
            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

                // Lat and Lon are written as the strings held, unchanged, and a null coordinate is
                // stored as a null value.
                hashtable.Add("lat", this.Lat);
                    hashtable.Add("lon", this.Lon);
                    hashtable.Add("search_type", this.SearchType);
            
            

            return hashtable;
        }
    }
}
