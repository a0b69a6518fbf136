/*
 * Carries the data for an account handover: a password string, a UUID string and the numeric user
 * ID. Like the registration request, it reports UseHttps as true whatever is assigned. FromObject
 * accepts only strings for the two text fields and only doubles for the ID, keeping the defaults
 * otherwise. ToObject writes all three back unchanged.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// 引き継ぎ(復帰)リクエストクラス
    /// </summary>
    public class MessageRestoreSwitchRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRestoreSwitchRequest()
        {
            // Fields start as empty strings rather than null, so a default instance writes empty
            // values into the table instead of null.
            this.Passwd = string.Empty;
            this.Uuid = string.Empty;
            this.UserIdentifier = default(long);
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRestoreSwitchRequest(string passwd, string uuid, long userIdentifier)
        {
            this.Passwd = passwd;
            this.Uuid = uuid;
            // Arguments are stored unchanged, so a null passwd or uuid is written as null by
            // ToObject.
            this.UserIdentifier = userIdentifier;
        }

        /// <summary>
        /// HTTPSでサーバー通信を行っているかどうか
        /// </summary>
        public override bool UseHttps
        {
            get
            {
                // The value is fixed at true for every instance, and no stored value is consulted.
                return true;
            }
            // Assignments are accepted and discarded, so UseHttps = false leaves the getter
            // returning true.
            set
            {
            }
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
                return "restore_switch";
            }
        }

        /// <summary>
        /// パスワードを取得または設定します
        /// </summary>
        /// <value>パスワード</value>
        public string Passwd
        {
            get;
            set;
        }

        /// <summary>
        /// UUIDを取得または設定します
        /// </summary>
        /// <value>UUID</value>
        public string Uuid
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
        /// BaseMessage型のrootObjectからMessageRestoreSwitchの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageRestoreSwitchに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageRestoreSwitch。変換に失敗していたらdefaultの値が</returns>
        public static MessageRestoreSwitchRequest FromObject(Hashtable rootObject)
        {
            MessageRestoreSwitchRequest p = new MessageRestoreSwitchRequest();

            // passwd
            if (rootObject.ContainsKey("passwd") &&
                rootObject["passwd"] is string)
            {
                // A non-string passwd, such as a number, fails the is-test, and Passwd stays
                // empty.
                p.Passwd = (string)rootObject["passwd"];
            }

            // uuid
            if (rootObject.ContainsKey("uuid") &&
                rootObject["uuid"] is string)
            {
                p.Uuid = (string)rootObject["uuid"];
            }

            // user_identifier
            if (rootObject.ContainsKey("user_identifier") &&
                rootObject["user_identifier"] is double)
            {
                // The ID travels as a double, which is exact only up to 2^53, and is then
                // truncated to long.
                p.UserIdentifier = (long)(double)rootObject["user_identifier"];
            }

            // The returned request is never null, and missing entries keep the constructor
            // defaults.
            return p;
        }

        /// <summary>
        /// MessageRestoreSwitchをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            // Model層の値を返す
            Hashtable rootObject = new Hashtable();

            // passwd
            rootObject.Add("passwd", this.Passwd);

            // uuid
            rootObject.Add("uuid", this.Uuid);

            // user_identifier
            rootObject.Add("user_identifier", this.UserIdentifier);

            // The password string is written as given, with no transformation, next to the UUID
            // and the user ID as a boxed long.
            return rootObject;
        }
    }
}
