/*
 * Describes a box gacha draw as four integers: the gacha ID, the number of draws, the resource
 * type paid with and the price. FromObject reads each from a double entry and leaves 0 when one is
 * missing or mistyped, and ToObject writes all four back as ints. Nothing here checks that the
 * values agree with one another.
 */
using System;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// ボックスガチャ引くリクエストクラス
    /// </summary>
    public class MessageRollBoxGachaRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRollBoxGachaRequest()
        {
            GachaId = default(int);
            // Count starts at 0, which is neither of the documented 1 or 10, so a default instance
            // carries a draw count outside the documented pair.
            Count = default(int);
            ResourceType = default(int);
            Price = default(int);
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageRollBoxGachaRequest(int gachaId, int count, int resourceType, int price)
        {
            GachaId = gachaId;
            Count = count;
            ResourceType = resourceType;
            // Values are stored as passed, with no validation of count or price.
            Price = price;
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
                return "roll_box_gacha";
            }
        }

        /// <summary>
        /// ガチャIDを取得または設定します
        /// </summary>
        public int GachaId
        {
            get;
            set;
        }

        /// <summary>
        /// 実行回数を取得または設定します<br />
        /// 1 or 10
        /// </summary>
        public int Count
        {
            get;
            set;
        }

        /// <summary>
        /// リソースの種類を取得または設定します
        /// </summary>
        public int ResourceType
        {
            get;
            set;
        }

        /// <summary>
        /// 料金を取得または設定します<br />
        /// <br />
        /// 1回あたり<br />
        /// ゴールド：1,000<br />
        /// ジェム　：　500<br />
        /// スタミナ: 100
        /// </summary>
        public int Price
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageRollBoxGachaRequestの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageRollBoxGachaRequestに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageRollBoxGachaRequest。変換に失敗していたらdefaultの値が</returns>
        public static MessageRollBoxGachaRequest FromObject(Hashtable rootObject)
        {
            // A null rootObject throws at the first ContainsKey, and otherwise the result is never
            // null.
            MessageRollBoxGachaRequest ret = new MessageRollBoxGachaRequest();

            // gacha_id
            if (rootObject.ContainsKey("gacha_id") &&
                rootObject["gacha_id"] is double)
            {
                // Truncating cast: 42.0 gives 42, and a fraction is dropped.
                ret.GachaId = (int)(double)rootObject["gacha_id"];
            }

            // count
            if (rootObject.ContainsKey("count") &&
                rootObject["count"] is double)
            {
                // Count is read without checking that it is 1 or 10, so a value such as 3 is kept.
                ret.Count = (int)(double)rootObject["count"];
            }

            // resource_type
            if (rootObject.ContainsKey("resource_type") &&
                rootObject["resource_type"] is double)
            {
                // The resource type is kept as a number with no range check.
                ret.ResourceType = (int)(double)rootObject["resource_type"];
            }

            // price
            if (rootObject.ContainsKey("price") &&
                rootObject["price"] is double)
            {
                // Price is taken as sent, and no check ties it to Count or to the per-draw rates
                // in the property documentation.
                ret.Price = (int)(double)rootObject["price"];
            }

            return ret;
        }

        /// <summary>
        /// MessageRollBoxGachaRequestをModelとViewの橋渡しとなるコントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            Hashtable rootObject = new Hashtable();

            // gacha_id
            rootObject.Add("gacha_id", this.GachaId);

            // count
            rootObject.Add("count", this.Count);

            // resource_type
            rootObject.Add("resource_type", this.ResourceType);

            // price
            rootObject.Add("price", this.Price);

            // All four keys are always present, each holding a boxed int.
            return rootObject;
        }
    }
}
