/*
 * Carries a monster id with its level, experience and skill level, which the existing comments
 * call initial values, and converts them to and from a flat Hashtable. FromObject copies each key
 * only when it holds a double, truncating to int, and ToObject writes the four ints back under the
 * same keys.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGachaMonsterInfo : BaseMessage
    {
        public MessageGachaMonsterInfo()
        {
            // All four fields start at 0, which is also what a missing or non-numeric key leaves
            // after FromObject.
            MonsterId = 0;
            MonsterLv = 0;
            MonsterExp = 0;
            MonsterSkillLv = 0;
        }
        public MessageGachaMonsterInfo(int monsterId, int monsterLv, int monsterExp, int monsterSkillLv)
        {
            MonsterId = monsterId;
            MonsterLv = monsterLv;
            MonsterExp = monsterExp;
            MonsterSkillLv = monsterSkillLv;
        }
        public override string MessageName
        {
            get { return "gacha_monster_info"; }
        }
        /// <summary>
        /// モンスターのID
        /// </summary>
        public int MonsterId
        {
            get; set;
        }
        /// <summary>
        /// モンスターの初期レベル
        /// </summary>
        public int MonsterLv
        {
            get; set;
        }
        /// <summary>
        /// モンスターの初期経験値
        /// </summary>
        public int MonsterExp
        {
            get; set;
        }
        /// <summary>
        /// モンスターの初期スキルレベル
        /// </summary>
        public int MonsterSkillLv
        {
            get; set;
        }
        /// <summary>
        /// The four keys are read independently; any subset may be present, and an absent one
        /// doesn't affect the others.
        /// </summary>
        public static MessageGachaMonsterInfo FromObject(Hashtable rootObject)
        {
            var msg = new MessageGachaMonsterInfo();
            if (rootObject.ContainsKey("monster_id"))
            {
                if (rootObject["monster_id"] is double)
                {
                    // Truncation goes toward zero, so 10.8 gives 10 and -0.5 gives 0.
                    msg.MonsterId = (int)((double)rootObject["monster_id"]);
                }
            }
            if (rootObject.ContainsKey("monster_lv"))
            {
                if (rootObject["monster_lv"] is double)
                {
                    msg.MonsterLv = (int)((double)rootObject["monster_lv"]);
                }
            }
            if (rootObject.ContainsKey("monster_exp"))
            {
                if (rootObject["monster_exp"] is double)
                {
                    msg.MonsterExp = (int)((double)rootObject["monster_exp"]);
                }
            }
            if (rootObject.ContainsKey("monster_skill_lv"))
            {
                if (rootObject["monster_skill_lv"] is double)
                {
                    msg.MonsterSkillLv = (int)((double)rootObject["monster_skill_lv"]);
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("monster_id", MonsterId);
            rootObject.Add("monster_lv", MonsterLv);
            rootObject.Add("monster_exp", MonsterExp);
            // The values are boxed ints, not doubles, so this table given straight to FromObject
            // yields a message with all four fields at 0.
            rootObject.Add("monster_skill_lv", MonsterSkillLv);
            return rootObject;
        }
    }
}
