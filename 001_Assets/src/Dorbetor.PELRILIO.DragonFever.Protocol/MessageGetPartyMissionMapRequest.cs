/*
 * Represents the get_party_mission_map request, which has no fields. It supplies only its message
 * name and an empty Hashtable form.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョン地図情報取得メッセージ REQUEST
    /// </summary>
    public class MessageGetPartyMissionMapRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionMapRequest()
        {
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_map"; }
        }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionMapRequest FromObject(System.Collections.Hashtable rootObject)
        {
            // The argument is ignored, so any input, even null, yields a new empty request.
            MessageGetPartyMissionMapRequest msg = new MessageGetPartyMissionMapRequest();





            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            // Each call returns a new, empty table because the request carries no parameters.
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();




            return hashtable;
        }
    }
}
