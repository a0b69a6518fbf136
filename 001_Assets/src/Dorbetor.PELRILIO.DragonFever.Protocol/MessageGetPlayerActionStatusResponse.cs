/*
 * Holds the get_player_action_status response: a result code and a list of action resource
 * entries. FromObject builds each entry from a table in action_resources via
 * MessageActionResourceInfo.FromObject. ToObject writes the entries back as an ArrayList of their
 * own tables.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// プレイヤー行動資源状況取得メッセージ RESPONSE
    /// </summary>
    public class MessageGetPlayerActionStatusResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPlayerActionStatusResponse()
        {
            this.Result = 0;
            // The list starts empty, so callers and ToObject can use it even when the response
            // carried no entries.
            this.ActionResources = new System.Collections.Generic.List<MessageActionResourceInfo>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="result">レスポンスステータス</param>
        /// <param name="actionResources">行動資源情報一覧</param>
        public MessageGetPlayerActionStatusResponse(int result, System.Collections.Generic.List<MessageActionResourceInfo> actionResources)
        {
            this.Result = result;
            this.ActionResources = actionResources;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_player_action_status"; }
        }

        /// <summary>
        /// レスポンスステータス
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// 行動資源情報一覧
        /// </summary>
        public System.Collections.Generic.List<MessageActionResourceInfo> ActionResources { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPlayerActionStatusResponse FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPlayerActionStatusResponse msg = new MessageGetPlayerActionStatusResponse();

            // result must be a boxed double; otherwise Result stays at the constructor default of
            // 0.
            if (rootObject.ContainsKey("result") && (rootObject["result"] is double)) {  msg.Result = (int)(double)rootObject["result"]; }

            // Entries are appended in array order. An absent key or a value that is not an
            // ArrayList leaves the list empty.
            if (rootObject.ContainsKey("action_resources"))
            {
                System.Collections.ArrayList innerArray = rootObject["action_resources"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                        // Any element that is not a Hashtable is skipped, so an array of two
                        // tables and one null yields two entries.
                        System.Collections.Hashtable tb = innerItem as System.Collections.Hashtable;
                        if(tb != null)
                        {
                            msg.ActionResources.Add(MessageActionResourceInfo.FromObject(tb));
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
                            // A new ArrayList is built on each call, so the returned table does
                            // not share a list with this message.
                            System.Collections.ArrayList array30 = new System.Collections.ArrayList();
                        foreach(object item31 in this.ActionResources)
                        {
                            // The cast matches the list's element type, but a null entry would
                            // throw when its ToObject is called.
                            array30.Add(((MessageActionResourceInfo)item31).ToObject());
                        }
                    hashtable.Add("action_resources", array30);
            
            

            return hashtable;
        }
    }
}
