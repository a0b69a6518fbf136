/*
 * Carries the answer to a raid bonus claim: a result code and two lists of granted resources, one
 * for joining partway and one for finding the boss. FromObject builds each list by walking the
 * matching array and turning every table element into a MessageResourceInfo. ToObject rebuilds
 * both arrays from the lists through MessageResourceInfo.ToObject. The parameterless constructor
 * creates the lists and parsing only appends to them, so a parsed response always has two non-null
 * lists, which are empty when an array is missing.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// 途中参加・発見者ボーナス受信クラス
    /// </summary>
    public class MessageReceiveRaidBonusResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReceiveRaidBonusResponse()
        {
            Result = default(int);
            GetJoined = new List<MessageResourceInfo>();
            // Both lists exist before FromObject runs because parsing appends to them instead of
            // assigning new ones.
            GetFound = new List<MessageResourceInfo>();
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReceiveRaidBonusResponse(int result, List<MessageResourceInfo> getJoined, List<MessageResourceInfo> getFound)
        {
            Result = result;
            GetJoined = getJoined;
            // The lists are kept by reference, not copied, so later changes by the caller show up
            // here, and a null list makes ToObject throw in its foreach.
            GetFound = getFound;
        }

        /// <summary>
        /// メッセージ名を取得します。<br />
        /// このメッセージ名は、送受信処理で使用される事に注意してください。
        /// </summary>
        /// <value>メッセージ名</value>
        public override string MessageName
        {
            get
            {
                return "receive_raid_bonus";
            }
        }

        /// <summary>
        /// リザルトを取得または設定します<br />
        /// 受け取ったメッセージのリザルトを取得します<br />
        /// 値は以下の通りです<br />
        /// 1:成功<br />
        /// 20:ライフ回復リソースの持てる最大数を超えて受け取っている<br />
        /// 51:保持数限界突破<br />
        /// 61:時間切れ<br />
        /// 92:該当引数が存在しない<br />
        /// 99:パラメーター異常
        /// </summary>
        public override int Result
        {
            get;
            set;
        }

        /// <summary>
        /// 途中参加で獲得したリソースリストを取得または設定します
        /// </summary>
        /// <value>途中参加で獲得したリソースリスト</value>
        public List<MessageResourceInfo> GetJoined
        {
            get;
            set;
        }

        /// <summary>
        /// 発見時獲得したリソースリストを取得または設定します
        /// </summary>
        /// <value>発見時獲得したリソースリスト</value>
        public List<MessageResourceInfo> GetFound
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageReceiveRaidBonusResponseの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageReceiveRaidBonusResponseに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageReceiveRaidBonusResponse。変換に失敗していたらdefaultの値が</returns>
        public static MessageReceiveRaidBonusResponse FromObject(Hashtable rootObject)
        {
            MessageReceiveRaidBonusResponse p = new MessageReceiveRaidBonusResponse();

            // result
            if (rootObject.ContainsKey("result") &&
                rootObject["result"] is double)
            {
                p.Result = (int)(double)rootObject["result"];
            }

            // get_joined
            if (rootObject.ContainsKey("get_joined"))
            {
                // An entry that is not an ArrayList, such as a single table or a null value,
                // becomes null here and adds nothing.
                ArrayList getJoinedArrayList = rootObject["get_joined"] as ArrayList;
                if (getJoinedArrayList != null)
                {
                    foreach (object itemObject in getJoinedArrayList)
                    {
                        // Elements that are not tables are skipped without error, and order is
                        // kept: for [ {..}, 5, {..} ] the list gets two entries, the first and the
                        // third.
                        Hashtable getJoinedHashtable = itemObject as Hashtable;
                        if (getJoinedHashtable != null)
                        {
                            // Duplicates are not merged, so two entries with the same res_type
                            // stay as two separate items.
                            p.GetJoined.Add(MessageResourceInfo.FromObject(getJoinedHashtable));
                        }
                    }
                }
            }

            // get_found
            if (rootObject.ContainsKey("get_found"))
            {
                ArrayList getFoundArrayList = rootObject["get_found"] as ArrayList;
                if (getFoundArrayList != null)
                {
                    foreach (object itemObject in getFoundArrayList)
                    {
                        Hashtable getFoundHashtable = itemObject as Hashtable;
                        if (getFoundHashtable != null)
                        {
                            // Same rules as get_joined: non-table elements are dropped and the
                            // rest keep their order.
                            p.GetFound.Add(MessageResourceInfo.FromObject(getFoundHashtable));
                        }
                    }
                }
            }

            return p;
        }

        /// <summary>
        /// MessageReceiveRaidBonusResponseをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            // Model層の値を返す
            Hashtable rootObject = new Hashtable();

            // result
            rootObject.Add("result", this.Result);

            // get_joined
            {
                // A fresh ArrayList is built on each call, so an empty GetJoined still writes an
                // empty array rather than leaving the key out.
                ArrayList getJoinedList = new ArrayList();
                foreach (MessageResourceInfo item in this.GetJoined)
                {
                    getJoinedList.Add(item.ToObject());
                }
                rootObject.Add("get_joined", getJoinedList);
            }

            // get_found
            {
                ArrayList getFoundList = new ArrayList();
                foreach (MessageResourceInfo item in this.GetFound)
                {
                    getFoundList.Add(item.ToObject());
                }
                // Like get_joined, an empty list yields an empty array, and each element becomes
                // its own table from MessageResourceInfo.ToObject.
                rootObject.Add("get_found", getFoundList);
            }

            return rootObject;
        }
    }
}
