/*
 * Holds only the result code for the account handover, read from a double result entry and written
 * back as an int under the same key.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// 引き継ぎ(復帰)受信クラス
    /// </summary>
    public class MessageRestoreSwitchResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRestoreSwitchResponse()
        {
            // 0 is not one of the documented codes, so it marks a response whose result entry was
            // missing or not a double.
            this.Result = default(int);
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRestoreSwitchResponse(int result)
        {
            this.Result = result;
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
                // MessageRestoreSwitchRequest returns the same name.
                return "restore_switch";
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
        /// BaseMessage型のrootObjectからMessageRestoreSwitchResponseの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageRestoreSwitchResponseに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageRestoreSwitchResponse。変換に失敗していたらdefaultの値が</returns>
        public static MessageRestoreSwitchResponse FromObject(Hashtable rootObject)
        {
            // The object starts with Result 0, so an empty table still produces a usable object.
            MessageRestoreSwitchResponse p = new MessageRestoreSwitchResponse();

            // result
            if (rootObject.ContainsKey("result") &&
                rootObject["result"] is double)
            {
                // Truncating cast: 1.0 becomes the success code 1, and 51.0 becomes 51.
                p.Result = (int)(double)rootObject["result"];
            }

            // The result is never null, and a null rootObject throws at ContainsKey before this
            // point.
            return p;
        }

        /// <summary>
        /// MessageRestoreSwitchResponseをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            // Model層の値を返す
            Hashtable rootObject = new Hashtable();

            // result
            rootObject.Add("result", this.Result);

            // The table has exactly one key, result, holding a boxed int.
            return rootObject;
        }
    }
}
