/*
 * Carries the reply to a friend action: a result code, a state code and two lists, one of
 * MessageFriendInfo and one of MessageFirstFriendInfo. FromObject fills the lists by walking the
 * friends and first_friend_infos arrays and converting every table element through the element
 * type's FromObject. ToObject turns each list back into an array of tables through the element's
 * ToObject. The parameterless constructor creates both lists and parsing only appends, so a parsed
 * response never has a null list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// フレンド申請承認・拒否受信クラス
    /// </summary>
    public class MessageRequestFriendResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRequestFriendResponse()
        {
            this.Result = default(int);
            this.State = default(int);
            this.Friends = new List<MessageFriendInfo>();
            // Both lists are created up front so that FromObject can append and ToObject can
            // iterate a default instance without null checks.
            this.FirstFriendInfos = new List<MessageFirstFriendInfo>();
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRequestFriendResponse(int result, int state, List<MessageFriendInfo> friends, List<MessageFirstFriendInfo> firstFriendInfos)
        {
            this.Result = result;
            this.State = state;
            this.Friends = friends;
            // Lists are kept by reference, and a null list makes ToObject throw in its foreach.
            this.FirstFriendInfos = firstFriendInfos;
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
                return "request_friend";
            }
        }

        /// <summary>
        /// リザルトを取得または設定します<br />
        /// 受け取ったメッセージのリザルトを取得します<br />
        /// 値は以下の通りです<br />
        /// 1:成功<br />
        /// 51:保持数限界突破<br />
        /// 92:該当引数が存在しない<br />
        /// 99:パラメーター異常
        /// </summary>
        public override int Result
        {
            get;
            set;
        }

        /// <summary>
        /// 実行した結果を取得または設定します
        /// 0:申請<br />
        /// 1:承認<br />
        /// 2:キャンセル<br />
        /// 3:拒否<br />
        /// 4:途中参加のみ
        /// </summary>
        /// <value>実行した結果</value>
        public int State
        {
            get;
            set;
        }

        /// <summary>
        /// フレンド情報を取得または設定します
        /// </summary>
        /// <value>フレンド情報</value>
        public List<MessageFriendInfo> Friends
        {
            get;
            set;
        }

        /// <summary>
        /// 初めてフレンドになった時のフレンド情報を取得または設定します
        /// </summary>
        /// <value>初めてフレンドになった時のフレンド情報</value>
        public List<MessageFirstFriendInfo> FirstFriendInfos
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageRequestFriendResponseの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageRequestFriendResponseに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageRequestFriendResponse。変換に失敗していたらdefaultの値が</returns>
        public static MessageRequestFriendResponse FromObject(Hashtable rootObject)
        {
            MessageRequestFriendResponse p = new MessageRequestFriendResponse();

            // result
            if (rootObject.ContainsKey("result") &&
                rootObject["result"] is double)
            {
                // 1.0 becomes the success code 1, and a missing result leaves 0, which is not a
                // documented code.
                p.Result = (int)(double)rootObject["result"];
            }

            // state
            if (rootObject.ContainsKey("state") &&
                rootObject["state"] is double)
            {
                // The state is copied without a range check against the documented codes 0 to 4.
                p.State = (int)(double)rootObject["state"];
            }

            // friends
            if (rootObject.ContainsKey("friends"))
            {
                // An entry that is not an ArrayList, including a null value, becomes null here and
                // the friends list stays empty.
                ArrayList friendArrayList = rootObject["friends"] as ArrayList;
                if (friendArrayList != null)
                {
                    foreach (object itemObject in friendArrayList)
                    {
                        // Elements that are not tables are skipped silently and the rest keep
                        // their array order, so [ {a}, null, {b} ] gives two friends, a then b.
                        Hashtable friendihashtable = itemObject as Hashtable;
                        if (friendihashtable != null)
                        {
                            p.Friends.Add(MessageFriendInfo.FromObject(friendihashtable));
                        }
                    }
                }
            }

            // first_friend_infos
            if (rootObject.ContainsKey("first_friend_infos"))
            {
                // This array is parsed independently of friends, so a bad friends array does not
                // affect this list.
                ArrayList firstFriendArrayList = rootObject["first_friend_infos"] as ArrayList;
                if (firstFriendArrayList != null)
                {
                    foreach (object itemObject in firstFriendArrayList)
                    {
                        Hashtable friendihashtable = itemObject as Hashtable;
                        if (friendihashtable != null)
                        {
                            // Each table becomes a MessageFirstFriendInfo, and duplicates are kept
                            // as separate items.
                            p.FirstFriendInfos.Add(MessageFirstFriendInfo.FromObject(friendihashtable));
                        }
                    }
                }
            }

            // The result is never null, and a null rootObject throws at the first ContainsKey.
            return p;
        }

        /// <summary>
        /// MessageRequestFriendResponseをModelとViewの橋渡しとなるコントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            Hashtable rootObject = new Hashtable();

            // result
            rootObject.Add("result", this.Result);

            // state
            rootObject.Add("state", this.State);

            // friends
            {
                // A new ArrayList is built on each call, so an empty Friends list still produces
                // an empty friends array rather than a missing key.
                ArrayList frindsList = new ArrayList();
                foreach (MessageFriendInfo item in this.Friends)
                {
                    frindsList.Add(item.ToObject());
                }

                rootObject.Add("friends", frindsList);
            }

            // first_friend_infos
            {
                // first_friend_infos is built the same way, with one nested table per element from
                // MessageFirstFriendInfo.ToObject.
                ArrayList firstFrindsList = new ArrayList();
                foreach (MessageFirstFriendInfo item in this.FirstFriendInfos)
                {
                    firstFrindsList.Add(item.ToObject());
                }

                rootObject.Add("first_friend_infos", firstFrindsList);
            }

            // Result and State go in as boxed int, and both arrays are always present.
            return rootObject;
        }
    }
}
