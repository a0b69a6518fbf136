/*
 * Describes an action on another player's friend status: the target's user ID, a request type code
 * and an outcome code. FromObject takes each value from a double entry when present. ToObject
 * writes all three back under user_identifier, request_type and is_result.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// フレンド申請実行リクエストクラス
    /// </summary>
    public class MessageRequestFriendRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRequestFriendRequest()
        {
            UserIdentifier = default(long);
            RequestType = default(int);
            // 0 is the default here and, per the IsResult documentation, also means approve, so a
            // request built without setting IsResult carries approval.
            IsResult = default(int);
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRequestFriendRequest(long userIdentifier, int requestType, int isResult)
        {
            UserIdentifier = userIdentifier;
            RequestType = requestType;
            IsResult = isResult;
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
                // MessageRequestFriendResponse returns the same name.
                return "request_friend";
            }
        }

        /// <summary>
        /// 対象となるフレンドのユーザーIDを取得または設定します
        /// </summary>
        /// <value>対象となるフレンドのユーザーID</value>
        public long UserIdentifier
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
        /// フレンド申請等の結果を取得または設定します<br />
        /// 0:承認<br />
        /// 1:拒否<br />
        /// 2:取り消し
        /// </summary>
        /// <value>フレンド申請等の結果</value>
        public int IsResult
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageRequestFriendRequestの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageRequestFriendRequestに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageRequestFriendRequest。変換に失敗していたらdefaultの値が</returns>
        public static MessageRequestFriendRequest FromObject(Hashtable rootObject)
        {
            // Missing or mistyped entries keep the zeros set by the parameterless constructor.
            MessageRequestFriendRequest p = new MessageRequestFriendRequest();
 
            // user_identifier
            if (rootObject.ContainsKey("user_identifier") &&
                rootObject["user_identifier"] is double)
            {
                // The user ID passes through double, so IDs above 2^53 cannot be represented
                // exactly before the cast to long.
                p.UserIdentifier = (long)(double)rootObject["user_identifier"];
            }

            // request_type
            if (rootObject.ContainsKey("request_type") &&
                rootObject["request_type"] is double)
            {
                p.RequestType = (int)(double)rootObject["request_type"];
            }

            // is_result
            if (rootObject.ContainsKey("is_result") &&
                rootObject["is_result"] is double)
            {
                // No range check is made against the documented codes 0 to 2, so a value such as 5
                // is kept as 5.
                p.IsResult = (int)(double)rootObject["is_result"];
            }

            // The three fields are parsed on their own, so a table with only user_identifier still
            // yields request_type 0 and is_result 0.
            return p;
        }

        /// <summary>
        /// MessageRequestFriendRequestをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            Hashtable rootObject = new Hashtable();

            // user_identifier
            rootObject.Add("user_identifier", this.UserIdentifier);

            // request_type
            rootObject.Add("request_type", this.RequestType);

            // is_result
            rootObject.Add("is_result", this.IsResult);

            // UserIdentifier is stored as a boxed long and the two codes as boxed int.
            return rootObject;
        }
    }
}
