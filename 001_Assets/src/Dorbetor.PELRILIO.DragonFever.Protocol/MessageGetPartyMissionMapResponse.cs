/*
 * Carries the get_party_mission_map response: a result code, a time limit, a floor number, a list
 * of map tile entries and a clear count. FromObject fills each scalar only from a boxed double. It
 * builds Tile by passing every table in the tile array to MessagePartyMapInfo.FromObject. ToObject
 * reverses this, writing each tile as its own table inside an ArrayList.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョン地図情報取得メッセージ RESPONSE
    /// </summary>
    public class MessageGetPartyMissionMapResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionMapResponse()
        {
            this.Result = 0;
            this.TimeLimit = 0;
            this.FloorNo = 0;
            // Tile starts as an empty list, so an absent or malformed tile array still leaves a
            // usable, non-null list.
            this.Tile = new System.Collections.Generic.List<MessagePartyMapInfo>();
            this.ClearNum = 0;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="result">レスポンスステータス</param>
        /// <param name="timeLimit">タイムリミット(分)</param>
        /// <param name="floorNo">会話レイヤー番号</param>
        /// <param name="tile">パーティーダンジョンタイル配列</param>
        /// <param name="clearNum">クリア回数</param>
        public MessageGetPartyMissionMapResponse(int result, int timeLimit, int floorNo, System.Collections.Generic.List<MessagePartyMapInfo> tile, int clearNum)
        {
            this.Result = result;
            this.TimeLimit = timeLimit;
            this.FloorNo = floorNo;
            // The tile list is kept by reference. A null argument is stored as is and makes
            // ToObject throw when it enumerates Tile.
            this.Tile = tile;
            this.ClearNum = clearNum;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_map"; }
        }

        /// <summary>
        /// レスポンスステータス
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// タイムリミット(分)
        /// </summary>
        public int TimeLimit { get; set; }

        /// <summary>
        /// 会話レイヤー番号
        /// </summary>
        public int FloorNo { get; set; }

        /// <summary>
        /// パーティーダンジョンタイル配列
        /// </summary>
        public System.Collections.Generic.List<MessagePartyMapInfo> Tile { get; set; }

        /// <summary>
        /// クリア回数
        /// </summary>
        public int ClearNum { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionMapResponse FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPartyMissionMapResponse msg = new MessageGetPartyMissionMapResponse();

            if (rootObject.ContainsKey("result") && (rootObject["result"] is double)) {  msg.Result = (int)(double)rootObject["result"]; }

            // The value is truncated to an int, so 30.0 gives 30 and 29.99 gives 29; no unit
            // conversion is applied here.
            if (rootObject.ContainsKey("time_limit") && (rootObject["time_limit"] is double)) {  msg.TimeLimit = (int)(double)rootObject["time_limit"]; }

            if (rootObject.ContainsKey("floor_no") && (rootObject["floor_no"] is double)) {  msg.FloorNo = (int)(double)rootObject["floor_no"]; }

            // If tile holds something other than an ArrayList, the as cast yields null and the
            // array is ignored instead of raising an error.
            if (rootObject.ContainsKey("tile"))
            {
                System.Collections.ArrayList innerArray = rootObject["tile"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                        // Non-table elements are skipped, so an array of three items with one
                        // number among them produces two tiles, in their original order.
                        System.Collections.Hashtable tb = innerItem as System.Collections.Hashtable;
                        if(tb != null)
                        {
                            msg.Tile.Add(MessagePartyMapInfo.FromObject(tb));
                        }                            
                    }
                }
            }
            
            // clear_num is read independently of the tile array, and a missing key leaves ClearNum
            // at 0.
            if (rootObject.ContainsKey("clear_num") && (rootObject["clear_num"] is double)) {  msg.ClearNum = (int)(double)rootObject["clear_num"]; }
            
            
            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

                // All scalar values are boxed as int rather than double, so FromObject applied
                // directly to this table would leave them at 0.
                hashtable.Add("result", this.Result);
                    hashtable.Add("time_limit", this.TimeLimit);
                    hashtable.Add("floor_no", this.FloorNo);
                            System.Collections.ArrayList array304 = new System.Collections.ArrayList();
                        foreach(object item305 in this.Tile)
                        {
                            // A null entry in Tile would throw here, since ToObject is called on
                            // each element after the cast.
                            array304.Add(((MessagePartyMapInfo)item305).ToObject());
                        }
                    hashtable.Add("tile", array304);
                    hashtable.Add("clear_num", this.ClearNum);
            
            

            return hashtable;
        }
    }
}
