/*
 * Represents the get_party_mission_room_detail request, which has no parameters. It supplies only
 * the message name and an empty Hashtable form.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョンルーム詳細情報取得メッセージ REQUEST
    /// </summary>
    public class MessageGetPartyMissionRoomDetailRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionRoomDetailRequest()
        {
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_room_detail"; }
        }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionRoomDetailRequest FromObject(System.Collections.Hashtable rootObject)
        {
            // Nothing is read from rootObject, so any table, including an empty one, produces the
            // same empty message.
            MessageGetPartyMissionRoomDetailRequest msg = new MessageGetPartyMissionRoomDetailRequest();





            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            // No keys are added, so the returned table is always empty.
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();




            return hashtable;
        }
    }
}
