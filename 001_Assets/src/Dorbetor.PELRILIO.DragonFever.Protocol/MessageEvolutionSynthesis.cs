/*
 * Converts an evolution synthesis request (a base monster id, material monster ids and a price)
 * and its response (a result code, the resulting monster and a bonus monster) to and from
 * Hashtables keyed by snake_case strings. FromObject starts from a default instance and overwrites
 * a field only when its key is present and holds the expected runtime type, so missing or mistyped
 * values keep the constructor defaults. ToObject writes the fields back under the same keys,
 * nesting MessageMonsterInfo.ToObject output for the response's two monsters. Numbers are read
 * only as double but written as their own int or long types.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageEvolutionSynthesisRequest : BaseMessage
    {
        public MessageEvolutionSynthesisRequest()
        {
            BaseMonsterId = 0;
            // Starts as an empty list so FromObject can Add ids to it without a null check.
            MaterialMonsterIds = new List<long>();
            Price = 0;
        }
        /// <summary>
        /// Keeps the given list reference as is, so a null list here makes ToObject throw when it
        /// copies the list into an ArrayList.
        /// </summary>
        public MessageEvolutionSynthesisRequest(long baseMonsterId, List<long> materialMonsterIds, int price)
        {
            BaseMonsterId = baseMonsterId;
            MaterialMonsterIds = materialMonsterIds;
            Price = price;
        }
        /// <summary>
        /// The response class below returns the same name, so request and response share one
        /// message name.
        /// </summary>
        public override string MessageName
        {
            get { return "evolution_synthesis"; }
        }
        /// <summary>
        /// 素体モンスター識別記号
        /// </summary>
        public long BaseMonsterId
        {
            get; set;
        }
        /// <summary>
        /// 素材モンスター識別記号
        /// </summary>
        public List<long> MaterialMonsterIds
        {
            get; set;
        }
        public int Price
        {
            get; set;
        }
        /// <summary>
        /// rootObject must not be null, since ContainsKey is called on it. A key whose value is an
        /// int, a string or null fails the double test and leaves the property at its zero default.
        /// </summary>
        public static MessageEvolutionSynthesisRequest FromObject(Hashtable rootObject)
        {
            var msg = new MessageEvolutionSynthesisRequest();
            if (rootObject.ContainsKey("base_monster_id"))
            {
                if (rootObject["base_monster_id"] is double)
                {
                    // The cast truncates toward zero, so 42.7 gives 42.
                    msg.BaseMonsterId = (long)((double)rootObject["base_monster_id"]);
                }
            }
            if (rootObject.ContainsKey("material_monster_ids"))
            {
                var arrayMaterialMonsterIds = rootObject["material_monster_ids"] as ArrayList;
                if (arrayMaterialMonsterIds != null)
                {
                    // Elements that aren't doubles are skipped, so the array [5, "x", 7] yields
                    // the ids 5 and 7 and the count shrinks.
                    foreach (var obj in arrayMaterialMonsterIds)
                    {
                        if (obj is double)
                        {
                            msg.MaterialMonsterIds.Add((long)((double)obj));
                        }
                    }
                }
            }
            if (rootObject.ContainsKey("price"))
            {
                if (rootObject["price"] is double)
                {
                    msg.Price = (int)((double)rootObject["price"]);
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("base_monster_id", BaseMonsterId);
            // Copies the ids into a new ArrayList, so later changes to MaterialMonsterIds don't
            // reach the returned table.
            rootObject.Add("material_monster_ids", new ArrayList(MaterialMonsterIds));
            // Values go in as long and int rather than double, so passing this table straight back
            // to FromObject leaves every number at its default.
            rootObject.Add("price", Price);
            return rootObject;
        }
    }
    public class MessageEvolutionSynthesisResponse : BaseMessage
    {
        public MessageEvolutionSynthesisResponse()
        {
            Result = 0;
            // Empty monster objects rather than null let ToObject call Monster.ToObject and
            // BonusMonster.ToObject without a check.
            Monster = new MessageMonsterInfo();
            BonusMonster = new MessageMonsterInfo();
        }
        /// <summary>
        /// Unlike the default constructor, this keeps whatever it is given, so null for either
        /// monster makes ToObject throw a NullReferenceException.
        /// </summary>
        public MessageEvolutionSynthesisResponse(int result, MessageMonsterInfo monster, MessageMonsterInfo bonusMonster)
        {
            Result = result;
            Monster = monster;
            BonusMonster = bonusMonster;
        }
        public override string MessageName
        {
            get { return "evolution_synthesis"; }
        }
        public override int Result
        {
            get; set;
        }
        /// <summary>
        /// 作成されたモンスターの情報
        /// </summary>
        public MessageMonsterInfo Monster
        {
            get; set;
        }
        /// <summary>
        /// 獲得ボーナスモンスター情報
        /// </summary>
        public MessageMonsterInfo BonusMonster
        {
            get; set;
        }
        public static MessageEvolutionSynthesisResponse FromObject(Hashtable rootObject)
        {
            var msg = new MessageEvolutionSynthesisResponse();
            if (rootObject.ContainsKey("result"))
            {
                if (rootObject["result"] is double)
                {
                    msg.Result = (int)((double)rootObject["result"]);
                }
            }
            if (rootObject.ContainsKey("monster"))
            {
                // A monster value that isn't a Hashtable, including null, leaves the constructor's
                // empty MessageMonsterInfo in place, never null.
                if (rootObject["monster"] is Hashtable)
                {
                    msg.Monster = MessageMonsterInfo.FromObject(rootObject["monster"] as Hashtable);
                }
            }
            if (rootObject.ContainsKey("bonus_monster"))
            {
                if (rootObject["bonus_monster"] is Hashtable)
                {
                    msg.BonusMonster = MessageMonsterInfo.FromObject(rootObject["bonus_monster"] as Hashtable);
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("result", Result);
            rootObject.Add("monster", Monster.ToObject());
            rootObject.Add("bonus_monster", BonusMonster.ToObject());
            return rootObject;
        }
    }
}
