/*
 * Represents the parameterless get_player_status request. It supplies only its message name and
 * converts to and from an empty Hashtable.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// プレイヤー状況取得メッセージ REQUEST
    /// </summary>
    public class MessageGetPlayerStatusRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPlayerStatusRequest()
        {
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_player_status"; }
        }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPlayerStatusRequest FromObject(System.Collections.Hashtable rootObject)
        {
            // rootObject is not read, so the result is the same for any table passed in, even
            // null.
            MessageGetPlayerStatusRequest msg = new MessageGetPlayerStatusRequest();





            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            // The table stays empty, since there are no fields to write.
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();




            return hashtable;
        }
    }
}
