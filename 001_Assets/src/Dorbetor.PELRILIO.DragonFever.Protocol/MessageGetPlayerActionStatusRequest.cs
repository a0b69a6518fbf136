/*
 * Carries a list of action resource type numbers for the get_player_action_status request, sent as
 * a plain numeric array under action_resource_types. FromObject collects only numeric elements
 * from that array, and ToObject copies the list into a new ArrayList.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// プレイヤー行動資源状況取得メッセージ REQUEST
    /// </summary>
    public class MessageGetPlayerActionStatusRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPlayerActionStatusRequest()
        {
            // An empty list is the default, and FromObject appends to it rather than replacing it.
            this.ActionResourceTypes = new System.Collections.Generic.List<int>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="actionResourceTypes">行動資源タイプ</param>
        public MessageGetPlayerActionStatusRequest(System.Collections.Generic.List<int> actionResourceTypes)
        {
            // The list is stored by reference. A null list here makes ToObject throw, because the
            // ArrayList constructor rejects a null collection.
            this.ActionResourceTypes = actionResourceTypes;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_player_action_status"; }
        }

        /// <summary>
        /// 行動資源タイプ
        /// </summary>
        public System.Collections.Generic.List<int> ActionResourceTypes { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPlayerActionStatusRequest FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPlayerActionStatusRequest msg = new MessageGetPlayerActionStatusRequest();

            if (rootObject.ContainsKey("action_resource_types"))
            {
                System.Collections.ArrayList innerArray = rootObject["action_resource_types"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                            // Each numeric element is truncated to int and non-numeric ones are
                            // skipped, so [1.0, "a", 3.0] gives [1, 3]. Duplicates are kept as
                            // they appear.
                            if (innerItem is double) { msg.ActionResourceTypes.Add((int)(double)innerItem); }                        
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

                    // Elements are copied into the new ArrayList as boxed int values, so the table
                    // does not change if the list is altered afterwards.
                    hashtable.Add("action_resource_types", new System.Collections.ArrayList(this.ActionResourceTypes));
            
            

            return hashtable;
        }
    }
}
