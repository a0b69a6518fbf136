/*
 * Carries the panel number, helper identifier, leader card ID and formation list for the
 * get_party_mission_detail request, and converts them to and from a Hashtable of wire values.
 * FromObject starts from the default constructor and overwrites only fields whose key is present
 * with the expected type, so missing or mistyped entries keep zero or an empty list. ToObject
 * always writes all four keys.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョン詳細情報取得メッセージ REQUEST
    /// </summary>
    public class MessageGetPartyMissionDetailRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionDetailRequest()
        {
            this.PanelNo = 0;
            this.HelperIdentifier = 0;
            this.Leader = 0;
            // Starts with an empty list so FromObject can append to it directly. The other
            // constructor stores the caller's list as given, and a null list there makes ToObject
            // throw.
            this.Formations = new System.Collections.Generic.List<long>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="panelNo">パネル番号</param>
        /// <param name="helperIdentifier">助っ人識別ID</param>
        /// <param name="leader">リーダーのカードID</param>
        /// <param name="formations">フォーメーション</param>
        public MessageGetPartyMissionDetailRequest(int panelNo, long helperIdentifier, long leader, System.Collections.Generic.List<long> formations)
        {
            this.PanelNo = panelNo;
            this.HelperIdentifier = helperIdentifier;
            this.Leader = leader;
            this.Formations = formations;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_detail"; }
        }

        /// <summary>
        /// パネル番号
        /// </summary>
        public int PanelNo { get; set; }

        /// <summary>
        /// 助っ人識別ID
        /// </summary>
        public long HelperIdentifier { get; set; }

        /// <summary>
        /// リーダーのカードID
        /// </summary>
        public long Leader { get; set; }

        /// <summary>
        /// フォーメーション
        /// </summary>
        public System.Collections.Generic.List<long> Formations { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionDetailRequest FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPartyMissionDetailRequest msg = new MessageGetPartyMissionDetailRequest();

            // Numbers are accepted only as a boxed double, so an int or long under this key is
            // ignored. The cast truncates toward zero, so 12.9 becomes 12.
            if (rootObject.ContainsKey("panel_no") && (rootObject["panel_no"] is double)) {  msg.PanelNo = (int)(double)rootObject["panel_no"]; }

            // A double holds every integer exactly only up to 2^53 (9007199254740992), so a larger
            // identifier is already rounded before this cast to long.
            if (rootObject.ContainsKey("helper_identifier") && (rootObject["helper_identifier"] is double)) {  msg.HelperIdentifier = (long)(double)rootObject["helper_identifier"]; }

            if (rootObject.ContainsKey("leader") && (rootObject["leader"] is double)) {  msg.Leader = (long)(double)rootObject["leader"]; }

            if (rootObject.ContainsKey("formations"))
            {
                System.Collections.ArrayList innerArray = rootObject["formations"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                            // Non-numeric elements are skipped without error, so [3.0, "x", 5.0]
                            // yields a list of 3 and 5 in their original order.
                            if (innerItem is double) { msg.Formations.Add((long)(double)innerItem); }                        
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

                // Values are boxed as int and long rather than double, so this table fed straight
                // back into FromObject would leave these fields at their defaults.
                hashtable.Add("panel_no", this.PanelNo);
                    hashtable.Add("helper_identifier", this.HelperIdentifier);
                hashtable.Add("leader", this.Leader);
                    // The ArrayList constructor copies the current elements, so later changes to
                    // Formations do not alter the returned table.
                    hashtable.Add("formations", new System.Collections.ArrayList(this.Formations));
            
            

            return hashtable;
        }
    }
}
