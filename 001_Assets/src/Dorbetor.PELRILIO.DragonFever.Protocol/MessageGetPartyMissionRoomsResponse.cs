/*
 * Holds the get_party_mission_rooms response: a result code and a list of room entries. FromObject
 * fills Rooms by handing every table in the rooms array to MessagePartyRoomInfo.FromObject,
 * skipping anything else. ToObject rebuilds that array from each room's own ToObject.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョンルーム情報取得メッセージ RESPONSE
    /// </summary>
    public class MessageGetPartyMissionRoomsResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionRoomsResponse()
        {
            this.Result = 0;
            // After the default constructor Rooms is not null, so an empty search result and a
            // missing rooms key both end as an empty list.
            this.Rooms = new System.Collections.Generic.List<MessagePartyRoomInfo>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="result">レスポンスステータス</param>
        /// <param name="rooms">ルーム配列</param>
        public MessageGetPartyMissionRoomsResponse(int result, System.Collections.Generic.List<MessagePartyRoomInfo> rooms)
        {
            this.Result = result;
            // The caller's list is kept by reference, and passing null here makes ToObject throw
            // on its foreach.
            this.Rooms = rooms;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_rooms"; }
        }

        /// <summary>
        /// レスポンスステータス
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// ルーム配列
        /// </summary>
        public System.Collections.Generic.List<MessagePartyRoomInfo> Rooms { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionRoomsResponse FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPartyMissionRoomsResponse msg = new MessageGetPartyMissionRoomsResponse();

            if (rootObject.ContainsKey("result") && (rootObject["result"] is double)) {  msg.Result = (int)(double)rootObject["result"]; }

            // The key check only guards the lookup. A present key whose value is not an ArrayList
            // is treated like an absent one.
            if (rootObject.ContainsKey("rooms"))
            {
                System.Collections.ArrayList innerArray = rootObject["rooms"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                        // Rooms keeps the array order of the tables that pass this check, so an
                        // array of a table, a number and a table adds two rooms.
                        System.Collections.Hashtable tb = innerItem as System.Collections.Hashtable;
                        if(tb != null)
                        {
                            msg.Rooms.Add(MessagePartyRoomInfo.FromObject(tb));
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
                            System.Collections.ArrayList array385 = new System.Collections.ArrayList();
                        foreach(object item386 in this.Rooms)
                        {
                            // Each room is converted by its own ToObject. The cast always matches
                            // the list's element type, but a null entry would throw.
                            array385.Add(((MessagePartyRoomInfo)item386).ToObject());
                        }
                    hashtable.Add("rooms", array385);
            
            

            return hashtable;
        }
    }
}
