/*
 * Holds the get_party_mission_room_detail response: result and status codes, the leader's game ID
 * and a list of member entries. FromObject keeps the constructor defaults for any key that is
 * missing or of the wrong type. It builds Members from each table in the members array via
 * MessageHelperInfo.FromObject. ToObject writes all four keys, turning each member back into a
 * table.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョンルーム詳細情報取得メッセージ RESPONSE
    /// </summary>
    public class MessageGetPartyMissionRoomDetailResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionRoomDetailResponse()
        {
            this.Result = 0;
            this.Status = 0;
            this.LeaderGameId = 0;
            // Members starts empty, so a response without a members array still yields an empty,
            // non-null list.
            this.Members = new System.Collections.Generic.List<MessageHelperInfo>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="result">レスポンスステータス</param>
        /// <param name="status">ステータス</param>
        /// <param name="leaderGameId">リーダーゲームID</param>
        /// <param name="members">参戦者リスト</param>
        public MessageGetPartyMissionRoomDetailResponse(int result, int status, long leaderGameId, System.Collections.Generic.List<MessageHelperInfo> members)
        {
            this.Result = result;
            this.Status = status;
            this.LeaderGameId = leaderGameId;
            this.Members = members;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_room_detail"; }
        }

        /// <summary>
        /// レスポンスステータス
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// ステータス
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// リーダーゲームID
        /// </summary>
        public long LeaderGameId { get; set; }

        /// <summary>
        /// 参戦者リスト
        /// </summary>
        public System.Collections.Generic.List<MessageHelperInfo> Members { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionRoomDetailResponse FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPartyMissionRoomDetailResponse msg = new MessageGetPartyMissionRoomDetailResponse();

            if (rootObject.ContainsKey("result") && (rootObject["result"] is double)) {  msg.Result = (int)(double)rootObject["result"]; }

            if (rootObject.ContainsKey("status") && (rootObject["status"] is double)) {  msg.Status = (int)(double)rootObject["status"]; }

            // The ID arrives as a double and is truncated to long. A double holds every integer
            // exactly only up to 2^53 (9007199254740992), so larger IDs are already rounded before
            // this cast.
            if (rootObject.ContainsKey("leader_game_id") && (rootObject["leader_game_id"] is double)) {  msg.LeaderGameId = (long)(double)rootObject["leader_game_id"]; }

            // Each member table is passed to MessageHelperInfo.FromObject in array order. An
            // absent or non-array value leaves Members empty.
            if (rootObject.ContainsKey("members"))
            {
                System.Collections.ArrayList innerArray = rootObject["members"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                        // Elements that are not tables are dropped without error, so the member
                        // count can be less than the array length.
                        System.Collections.Hashtable tb = innerItem as System.Collections.Hashtable;
                        if(tb != null)
                        {
                            msg.Members.Add(MessageHelperInfo.FromObject(tb));
                        }                            
                    }
                }
            }
            
            
            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

                hashtable.Add("result", this.Result);
                    hashtable.Add("status", this.Status);
                    // LeaderGameId is added as a boxed long, not a double, so FromObject would not
                    // accept it from this table directly.
                    hashtable.Add("leader_game_id", this.LeaderGameId);
                            System.Collections.ArrayList array502 = new System.Collections.ArrayList();
                        foreach(object item503 in this.Members)
                        {
                            // A null member in the list would throw here when its ToObject is
                            // called.
                            array502.Add(((MessageHelperInfo)item503).ToObject());
                        }
                    hashtable.Add("members", array502);
            
            

            return hashtable;
        }
    }
}
