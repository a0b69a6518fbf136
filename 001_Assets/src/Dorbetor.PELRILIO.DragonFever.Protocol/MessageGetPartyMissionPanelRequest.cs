/*
 * Carries the single panel number for the get_party_mission_panel request and converts it to and
 * from a Hashtable under the key panel_no.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョンパネル情報取得メッセージ REQUEST
    /// </summary>
    public class MessageGetPartyMissionPanelRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionPanelRequest()
        {
            this.PanelNo = 0;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="panelNo">パネル番号</param>
        public MessageGetPartyMissionPanelRequest(int panelNo)
        {
            this.PanelNo = panelNo;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_panel"; }
        }

        /// <summary>
        /// パネル番号
        /// </summary>
        public int PanelNo { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionPanelRequest FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPartyMissionPanelRequest msg = new MessageGetPartyMissionPanelRequest();

            // Only a boxed double is accepted, and it is truncated to int, so 7.0 gives 7. A
            // missing key or any other type leaves PanelNo at 0.
            if (rootObject.ContainsKey("panel_no") && (rootObject["panel_no"] is double)) {  msg.PanelNo = (int)(double)rootObject["panel_no"]; }
            
            
            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

                // The panel number is written as a boxed int and is always present, even when it
                // is still the default 0.
                hashtable.Add("panel_no", this.PanelNo);
            
            

            return hashtable;
        }
    }
}
