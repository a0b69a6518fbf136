/*
 * Holds the single boss ID sent with the receive_raid_bonus request and converts it to and from a
 * key-value table under the key boss_id; FromObject falls back to 0 when the key is absent or its
 * value is not a double.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// 途中参加・発見者ボーナス受信リクエストクラス
    /// </summary>
    public class MessageReceiveRaidBonusRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReceiveRaidBonusRequest()
        {
            BossId = default(int);
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReceiveRaidBonusRequest(int bossId)
        {
            BossId = bossId;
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
                // MessageReceiveRaidBonusResponse returns this same name.
                return "receive_raid_bonus";
            }
        }

        /// <summary>
        /// ボスIDを取得または設定します
        /// </summary>
        /// <value>ボスID</value>
        public int BossId
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageReceiveRaidBonusRequestの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageReceiveRaidBonusRequestに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageReceiveRaidBonusRequest。変換に失敗していたらdefaultの値が</returns>
        public static MessageReceiveRaidBonusRequest FromObject(Hashtable rootObject)
        {
            // With no usable boss_id entry the result keeps BossId at 0, so a missing ID and an ID
            // of 0 look the same.
            MessageReceiveRaidBonusRequest p = new MessageReceiveRaidBonusRequest();

            // boss_id
            if (rootObject.ContainsKey("boss_id") &&
                rootObject["boss_id"] is double)
            {
                // Truncating cast: a value of 12.0 becomes 12, and any fraction is dropped.
                p.BossId = (int)(double)rootObject["boss_id"];
            }

            return p;
        }

        /// <summary>
        /// MessageReceiveRaidBonusRequestをModelとViewの橋渡しとなるコントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            // Model層の値を返す
            Hashtable rootObject = new Hashtable();

            // boss_id
            rootObject.Add("boss_id", this.BossId);

            // The ID goes in as a boxed int, under the same key FromObject reads.
            return rootObject;
        }
    }
}
