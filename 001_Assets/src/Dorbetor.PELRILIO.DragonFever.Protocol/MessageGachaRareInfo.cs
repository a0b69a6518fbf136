/*
 * Records a user identifier and name together with a rare monster's id, level, experience and
 * skill level, and converts that record to and from a flat Hashtable. FromObject begins from a
 * default instance and copies each key only when its value has the expected type. ToObject writes
 * the six fields back under the same snake_case keys, so both key lists must change together.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGachaRareInfo : BaseMessage
    {
        public MessageGachaRareInfo()
        {
            UserIdentifier = 0;
            // Name starts as string.Empty, so a record read without a name key has an empty string
            // rather than null.
            Name = string.Empty;
            RareMonsterId = 0;
            Level = 0;
            Exp = 0;
            SkillLv = 0;
        }
        public MessageGachaRareInfo(long userIdentifier, string name, int rareMonsterId, int level, int exp, int skillLv)
        {
            UserIdentifier = userIdentifier;
            Name = name;
            RareMonsterId = rareMonsterId;
            Level = level;
            Exp = exp;
            SkillLv = skillLv;
        }
        public override string MessageName
        {
            get { return "gacha_rare_info"; }
        }
        public long UserIdentifier
        {
            get; set;
        }
        public string Name
        {
            get; set;
        }
        public int RareMonsterId
        {
            get; set;
        }
        public int Level
        {
            get; set;
        }
        public int Exp
        {
            get; set;
        }
        public int SkillLv
        {
            get; set;
        }
        public static MessageGachaRareInfo FromObject(Hashtable rootObject)
        {
            var msg = new MessageGachaRareInfo();
            if (rootObject.ContainsKey("user_identifier"))
            {
                if (rootObject["user_identifier"] is double)
                {
                    // The identifier is cast to long, whereas the monster fields below are cast to
                    // int.
                    msg.UserIdentifier = (long)((double)rootObject["user_identifier"]);
                }
            }
            if (rootObject.ContainsKey("name"))
            {
                if (rootObject["name"] is string)
                {
                    // A null stored under name fails the string test and leaves string.Empty.
                    msg.Name = (string)rootObject["name"];
                }
            }
            if (rootObject.ContainsKey("rare_monster_id"))
            {
                if (rootObject["rare_monster_id"] is double)
                {
                    msg.RareMonsterId = (int)((double)rootObject["rare_monster_id"]);
                }
            }
            if (rootObject.ContainsKey("level"))
            {
                if (rootObject["level"] is double)
                {
                    msg.Level = (int)((double)rootObject["level"]);
                }
            }
            if (rootObject.ContainsKey("exp"))
            {
                if (rootObject["exp"] is double)
                {
                    msg.Exp = (int)((double)rootObject["exp"]);
                }
            }
            if (rootObject.ContainsKey("skill_lv"))
            {
                if (rootObject["skill_lv"] is double)
                {
                    // Truncated like the other numeric fields; a missing or non-double value
                    // leaves SkillLv at 0.
                    msg.SkillLv = (int)((double)rootObject["skill_lv"]);
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("user_identifier", UserIdentifier);
            // Name goes in as stored, so a null set through the constructor becomes a null value
            // under the name key.
            rootObject.Add("name", Name);
            rootObject.Add("rare_monster_id", RareMonsterId);
            rootObject.Add("level", Level);
            rootObject.Add("exp", Exp);
            rootObject.Add("skill_lv", SkillLv);
            // Numbers are stored as long and int rather than double, so this table passed straight
            // to FromObject keeps only the name.
            return rootObject;
        }
    }
}
