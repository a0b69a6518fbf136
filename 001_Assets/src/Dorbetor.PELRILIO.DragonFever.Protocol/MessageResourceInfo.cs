/*
 * Represents one resource entry as a type code and a count, and is the element type from which
 * MessageReceiveRaidBonusResponse builds its two bonus lists. FromObject reads res_type and num
 * from double entries and defaults each to 0, and ToObject writes them back as ints.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// リソース情報クラス
    /// </summary>
    public class MessageResourceInfo : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageResourceInfo()
        {
            ResType = default(int);
            Num = default(int);
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageResourceInfo(int resType, int num)
        {
            ResType = resType;
            Num = num;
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
                return "resource_info";
            }
        }

        /// <summary>
        /// リソースの種別を取得または設定します
        /// </summary>
        /// <value>リソースの種別</value>
        public int ResType
        {
            get;
            set;
        }

        /// <summary>
        /// リソースの数を取得または設定します
        /// </summary>
        /// <value>リソースの数</value>
        public int Num
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageResourceInfoの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageResourceInfoに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageResourceInfo。変換に失敗していたらdefaultの値が</returns>
        public static MessageResourceInfo FromObject(Hashtable rootObject)
        {
            // The list-parsing code calls this once per array element, so an element table missing
            // num yields an entry with Num 0 rather than being dropped.
            MessageResourceInfo resInfo = new MessageResourceInfo();

            // res_type
            if (rootObject.ContainsKey("res_type") &&
                rootObject["res_type"] is double)
            {
                // The type code is kept as a number, and its mapping to resources is not part of
                // this class.
                resInfo.ResType = (int)(double)rootObject["res_type"];
            }

            // num
            if (rootObject.ContainsKey("num") &&
                rootObject["num"] is double)
            {
                // Counts are truncated, so 2.0 gives 2, and no check keeps the count positive.
                resInfo.Num = (int)(double)rootObject["num"];
            }

            return resInfo;
        }

        /// <summary>
        /// MessageResourceInfoをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            // Model層の値を返す
            Hashtable rootObject = new Hashtable();

            // res_type
            rootObject.Add("res_type", this.ResType);

            // num
            rootObject.Add("num", this.Num);

            // The result is a nested table with exactly two keys, the shape the bonus response
            // puts in each array slot.
            return rootObject;
        }
    }
}
