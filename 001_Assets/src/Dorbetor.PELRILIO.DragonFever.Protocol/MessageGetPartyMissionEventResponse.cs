/*
 * Holds the get_party_mission_event response: a result code, the event name and a stamina amount.
 * FromObject overwrites each default only when the key holds the expected type, and ToObject
 * writes all three keys back.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョンイベント情報取得メッセージ RESPONSE
    /// </summary>
    public class MessageGetPartyMissionEventResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionEventResponse()
        {
            // These defaults of 0 and an empty string remain whenever FromObject finds a key
            // missing or of the wrong type.
            this.Result = 0;
            this.EventName = string.Empty;
            this.Stamina = 0;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="result">レスポンスステータス</param>
        /// <param name="eventName">パーティーダンジョンイベント名</param>
        /// <param name="stamina">必要なスタミナ数</param>
        public MessageGetPartyMissionEventResponse(int result, string eventName, int stamina)
        {
            this.Result = result;
            this.EventName = eventName;
            this.Stamina = stamina;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_event"; }
        }

        /// <summary>
        /// レスポンスステータス
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// パーティーダンジョンイベント名
        /// </summary>
        public string EventName { get; set; }

        /// <summary>
        /// 必要なスタミナ数
        /// </summary>
        public int Stamina { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionEventResponse FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPartyMissionEventResponse msg = new MessageGetPartyMissionEventResponse();

            // The result value must be a boxed double. An int value or a numeric string is ignored
            // and leaves Result at 0, and a fractional value is truncated, so 1.5 becomes 1.
            if (rootObject.ContainsKey("result") && (rootObject["result"] is double)) {  msg.Result = (int)(double)rootObject["result"]; }

            // A null event_name fails the string check, so EventName stays empty rather than
            // becoming null.
            if (rootObject.ContainsKey("event_name") && (rootObject["event_name"] is string)) {  msg.EventName = (string)rootObject["event_name"]; }

            if (rootObject.ContainsKey("stamina") && (rootObject["stamina"] is double)) {  msg.Stamina = (int)(double)rootObject["stamina"]; }
            
            
            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

                // Result and Stamina are stored as boxed int, not double, so FromObject would not
                // read them back from this table directly.
                hashtable.Add("result", this.Result);
                    hashtable.Add("event_name", this.EventName);
                    hashtable.Add("stamina", this.Stamina);
            
            

            return hashtable;
        }
    }
}
