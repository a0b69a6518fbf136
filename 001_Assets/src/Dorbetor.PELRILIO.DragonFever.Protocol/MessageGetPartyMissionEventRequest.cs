/*
 * Represents the get_party_mission_event request, which carries no fields. It only supplies its
 * message name and converts to and from an empty Hashtable.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョンイベント情報取得メッセージ REQUEST
    /// </summary>
    public class MessageGetPartyMissionEventRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionEventRequest()
        {
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_event"; }
        }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionEventRequest FromObject(System.Collections.Hashtable rootObject)
        {
            // No key is read, so rootObject is never touched and even a null argument returns a
            // new empty message.
            MessageGetPartyMissionEventRequest msg = new MessageGetPartyMissionEventRequest();





            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            // Returns an empty table on every call, since the request has no parameters to send.
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();




            return hashtable;
        }
    }
}
