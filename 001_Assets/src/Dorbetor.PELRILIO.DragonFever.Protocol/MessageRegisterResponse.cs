/*
 * Holds the reply to registration: a result code and the player's numeric user ID. FromObject
 * fills each from a double entry when present and leaves 0 otherwise, and ToObject writes both
 * back under result and user_identifier.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// 新規登録受信クラス
    /// </summary>
    public class MessageRegisterResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRegisterResponse()
        {
            Result = default(int);
            // An absent user_identifier entry leaves this at 0, so 0 is what a response without an
            // ID carries.
            UserIdentifier = default(long);
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRegisterResponse(int result, long userIdentifier)
        {
            Result = result;
            UserIdentifier = userIdentifier;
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
                return "register";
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
        /// プレイヤーのユーザーIDを取得または設定します
        /// </summary>
        /// <value>プレイヤーのユーザーID</value>
        public long UserIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageRegisterResponseの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageRegisterResponseに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageRegisterResponse。変換に失敗していたらdefaultの値が</returns>
        public static MessageRegisterResponse FromObject(Hashtable rootObject)
        {
            // Missing or mistyped keys leave the defaults from the parameterless constructor, and
            // a null table throws at ContainsKey.
            MessageRegisterResponse p = new MessageRegisterResponse();

            // result
            if (rootObject.ContainsKey("result") &&
                rootObject["result"] is double)
            {
                // Result is truncated from the double, so 1.0 yields 1, the success code.
                p.Result = (int)(double)rootObject["result"];
            }

            // user_identifier
            if (rootObject.ContainsKey("user_identifier") &&
                rootObject["user_identifier"] is double)
            {
                // The ID passes through double first, and whole numbers above 2^53 cannot be held
                // exactly, so 2^53 + 1, for example, comes out as 2^53.
                p.UserIdentifier = (long)(double)rootObject["user_identifier"];
            }

            return p;
        }

        /// <summary>
        /// MessageRegisterResponseをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            // Model層の値を返す
            Hashtable rootObject = new Hashtable();

            // result
            rootObject.Add("result", this.Result);

            // user_identifier
            rootObject.Add("user_identifier", this.UserIdentifier);

            // UserIdentifier is stored as a boxed long and Result as a boxed int, not as doubles.
            return rootObject;
        }
    }
}
