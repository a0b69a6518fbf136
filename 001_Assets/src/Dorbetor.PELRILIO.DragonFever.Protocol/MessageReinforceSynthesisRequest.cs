/*
 * Describes a reinforcement synthesis order: one base monster ID, a list of material monster IDs
 * and a price. FromObject reads the ID list element by element and keeps only numeric entries.
 * ToObject copies the list into a new ArrayList, so the table does not share the property's list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// 強化合成リクエストクラス
    /// </summary>
    public class MessageReinforceSynthesisRequest : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReinforceSynthesisRequest()
        {
            BaseMonsterId = default(long);
            // The list is created here because FromObject appends parsed IDs to it rather than
            // replacing it.
            MaterialMonsterIds = new List<long>();
            Price = default(int);
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReinforceSynthesisRequest(long baseMonsterId, List<long> materialMonsterIds, int price)
        {
            BaseMonsterId = baseMonsterId;
            // The caller's list is kept by reference, and a null list makes ToObject throw when it
            // copies it.
            MaterialMonsterIds = materialMonsterIds;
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
                return "reinforce_synthesis";
            }
        }

        /// <summary>
        /// 強化ベースにするモンスターIDを取得または設定します
        /// </summary>
        /// <value>強化ベースにするモンスターID</value>
        public long BaseMonsterId
        {
            get;
            set;
        }

        /// <summary>
        /// 強化素材にするモンスターIDのリストを取得または設定します
        /// </summary>
        /// <value>強化素材にするモンスターIDのリスト</value>
        public List<long> MaterialMonsterIds
        {
            get;
            set;
        }

        /// <summary>
        /// 合成代金を取得または設定します
        /// </summary>
        /// <value>合成代金</value>
        public int Price
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageReinforceSynthesisRequestの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageReinforceSynthesisRequestに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageReinforceSynthesisRequest。変換に失敗していたらdefaultの値が</returns>
        public static MessageReinforceSynthesisRequest FromObject(Hashtable rootObject)
        {
            MessageReinforceSynthesisRequest p = new MessageReinforceSynthesisRequest();

            // base_monster_id
            if (rootObject.ContainsKey("base_monster_id") &&
                rootObject["base_monster_id"] is double)
            {
                // The base ID goes through the same double-to-long conversion as the material IDs.
                p.BaseMonsterId = (long)(double)rootObject["base_monster_id"];
            }

            // material_monster_ids
            if (rootObject.ContainsKey("material_monster_ids"))
            {
                // A missing or non-array value leaves MaterialMonsterIds empty.
                ArrayList idArrayList = rootObject["material_monster_ids"] as ArrayList;
                if (idArrayList != null)
                {
                    foreach (object itemObject in idArrayList)
                    {
                        // Non-numeric elements are skipped, so [101.0, "x", 102.0] yields the two
                        // IDs 101 and 102, in that order.
                        if (itemObject is double)
                        {
                            // Each ID is truncated to long, and whole numbers above 2^53 are
                            // already rounded in the double.
                            p.MaterialMonsterIds.Add((long)(double)itemObject);
                        }
                    }
                }
            }

            // price
            if (rootObject.ContainsKey("price") &&
                rootObject["price"] is double)
            {
                // Price is read on its own, so a bad material list does not stop it from being
                // set.
                p.Price = (int)(double)rootObject["price"];
            }

            return p;
        }

        /// <summary>
        /// MessageReinforceSynthesisRequestをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            Hashtable rootObject = new Hashtable();

            // base_monster_id
            rootObject.Add("base_monster_id", this.BaseMonsterId);

            // material_monster_ids
            rootObject.Add("material_monster_ids", new ArrayList(MaterialMonsterIds));

            // price
            rootObject.Add("price", this.Price);

            // material_monster_ids holds a snapshot copy with the IDs as boxed long values, so
            // changing MaterialMonsterIds after this call does not alter the returned table.
            return rootObject;
        }
    }
}
