/*
 * Holds the get_party_mission_panel response: result and status codes, a name, a list of special
 * effect entries and an experience amount. FromObject copies each value only when its key carries
 * the expected type. It turns each table in special_effects into an entry via
 * MessageSpecialEffectInfo.FromObject. ToObject writes all five keys, converting the list back
 * element by element.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョンパネル情報取得メッセージ RESPONSE
    /// </summary>
    public class MessageGetPartyMissionPanelResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionPanelResponse()
        {
            this.Result = 0;
            this.Status = 0;
            this.Name = string.Empty;
            // The list is created empty, so a response without special_effects still yields a
            // non-null list for callers and for ToObject.
            this.SpecialEffects = new System.Collections.Generic.List<MessageSpecialEffectInfo>();
            this.Exp = 0;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="result">レスポンスステータス</param>
        /// <param name="status">地雷チェック</param>
        /// <param name="name">パーティーダンジョン名</param>
        /// <param name="specialEffects">特殊効果配列</param>
        /// <param name="exp">取得経験値量</param>
        public MessageGetPartyMissionPanelResponse(int result, int status, string name, System.Collections.Generic.List<MessageSpecialEffectInfo> specialEffects, int exp)
        {
            this.Result = result;
            this.Status = status;
            this.Name = name;
            // The given list is stored by reference, so later changes to it are visible through
            // SpecialEffects.
            this.SpecialEffects = specialEffects;
            this.Exp = exp;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_panel"; }
        }

        /// <summary>
        /// レスポンスステータス
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// 地雷チェック
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// パーティーダンジョン名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 特殊効果配列
        /// </summary>
        public System.Collections.Generic.List<MessageSpecialEffectInfo> SpecialEffects { get; set; }

        /// <summary>
        /// 取得経験値量
        /// </summary>
        public int Exp { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionPanelResponse FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPartyMissionPanelResponse msg = new MessageGetPartyMissionPanelResponse();

            if (rootObject.ContainsKey("result") && (rootObject["result"] is double)) {  msg.Result = (int)(double)rootObject["result"]; }

            // status is read like result: a boxed double is truncated toward zero, and anything
            // else keeps the default 0.
            if (rootObject.ContainsKey("status") && (rootObject["status"] is double)) {  msg.Status = (int)(double)rootObject["status"]; }

            // Name keeps its empty default unless name is a string, so a null value fails the type
            // check.
            if (rootObject.ContainsKey("name") && (rootObject["name"] is string)) {  msg.Name = (string)rootObject["name"]; }

            // The array may be absent, not an ArrayList, or empty; in each case SpecialEffects
            // stays empty.
            if (rootObject.ContainsKey("special_effects"))
            {
                System.Collections.ArrayList innerArray = rootObject["special_effects"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                        // Only Hashtable elements become entries. Other values are skipped, so the
                        // list can end up shorter than the array.
                        System.Collections.Hashtable tb = innerItem as System.Collections.Hashtable;
                        if(tb != null)
                        {
                            msg.SpecialEffects.Add(MessageSpecialEffectInfo.FromObject(tb));
                        }                            
                    }
                }
            }
            
            // exp is truncated toward zero, so 120.7 becomes 120.
            if (rootObject.ContainsKey("exp") && (rootObject["exp"] is double)) {  msg.Exp = (int)(double)rootObject["exp"]; }
            
            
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
                    // Name is written even if it was set to null, since a Hashtable accepts null
                    // values.
                    hashtable.Add("name", this.Name);
                            System.Collections.ArrayList array441 = new System.Collections.ArrayList();
                        foreach(object item442 in this.SpecialEffects)
                        {
                            // Each effect is written through its own ToObject in list order, and a
                            // null element would throw at this call.
                            array441.Add(((MessageSpecialEffectInfo)item442).ToObject());
                        }
                    hashtable.Add("special_effects", array441);
                    hashtable.Add("exp", this.Exp);
            
            

            return hashtable;
        }
    }
}
