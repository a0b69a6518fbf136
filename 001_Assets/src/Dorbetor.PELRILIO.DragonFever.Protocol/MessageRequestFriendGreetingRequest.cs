/*
 * Packs a greeting action into two integers, the greeting ID and a request type code, and converts
 * them to and from a table under friend_greeting_id and request_type. Each value is read only when
 * it is present as a double, and otherwise it stays 0.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// あいさつリクエストクラス
    /// </summary>
    public class MessageRequestFriendGreetingRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRequestFriendGreetingRequest()
        {
            this.FriendGreetingId = default(int);
            // A request built with the parameterless constructor sends request type 0 unless
            // RequestType is set.
            this.RequestType = default(int);
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRequestFriendGreetingRequest(int friendGreetingId, int requestType)
        {
            this.FriendGreetingId = friendGreetingId;
            this.RequestType = requestType;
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
                // MessageRequestFriendGreetingResponse returns the same name.
                return "request_friend_greeting";
            }
        }

        /// <summary>
        /// あいさつIDを取得または設定します
        /// </summary>
        public int FriendGreetingId
        {
            get;
            set;
        }

        /// <summary>
        /// リクエスト種別を取得または設定します
        /// </summary>
        /// <value>リクエスト種別</value>
        public int RequestType
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageRequestFriendGreetingRequestの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageRequestFriendGreetingRequestに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageRequestFriendGreetingRequest。変換に失敗していたらdefaultの値が</returns>
        public static MessageRequestFriendGreetingRequest FromObject(Hashtable rootObject)
        {
            // The result is never null, and keys that are missing or not doubles leave the zeros
            // from the constructor.
            MessageRequestFriendGreetingRequest ret = new MessageRequestFriendGreetingRequest();

            // friend_greeting_id
            if (rootObject.ContainsKey("friend_greeting_id") &&
                rootObject["friend_greeting_id"] is double)
            {
                // Truncating cast: 7.0 gives 7, and a fractional value loses its fraction.
                ret.FriendGreetingId = (int)(double)rootObject["friend_greeting_id"];
            }

            // request_type 
            if (rootObject.ContainsKey("request_type") &&
                rootObject["request_type"] is double)
            {
                // request_type is read independently of friend_greeting_id, so either can be
                // present without the other.
                ret.RequestType = (int)(double)rootObject["request_type"];
            }

            return ret;
        }

        /// <summary>
        /// MessageRequestFriendGreetingRequestをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            Hashtable ret = new Hashtable();

            // friend_greeting_id
            ret.Add("friend_greeting_id", this.FriendGreetingId);

            // request_type
            ret.Add("request_type", this.RequestType);

            // Both values go in as boxed int, and both keys are always present even when the
            // values are 0.
            return ret;
        }
    }
}
