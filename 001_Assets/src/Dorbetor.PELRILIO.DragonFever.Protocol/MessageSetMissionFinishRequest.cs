/*
 * Converts a set_mission_finish request to and from a Hashtable: a certify string, an int finish
 * type, two lists of nested resource and mission item records, and four int counters. FromObject
 * starts from a default instance and copies the string only when it is a string, and each counter
 * only when it is a double, truncating it to int. It builds each nested list by passing every
 * Hashtable element to the matching class's FromObject. ToObject writes the same eight keys back
 * and serializes nested records through their own ToObject. Fields with absent or mistyped keys
 * keep their defaults.
 */
using System.Collections.Generic;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSetMissionFinishRequest : BaseMessage
    {
        #region constructor
        
        public MessageSetMissionFinishRequest()
        {
            Certify = string.Empty;
            FinishType = 0;
            GetResources = new List<MessageResourceInfo>();
            GetMissionItems = new List<MessageMissionItemInfo>();
            UseSkill = 0;
            DefeatMonsterNum = 0;
            ClearTime = 0;
            LastRoundNo = 0;
        }
        
        /// <summary>
        /// Both lists are stored by reference, and a null list makes ToObject fail when it loops
        /// over it. None of the scalars are range-checked.
        /// </summary>
        public MessageSetMissionFinishRequest(
            string
        certify,
            int
        finishType,
            List<MessageResourceInfo>
        getResources,
            List<MessageMissionItemInfo>
        getMissionItems,
            int
        useSkill,
            int
        defeatMonsterNum,
            int
        clearTime,
            int
        lastRoundNo)
        {
            Certify = certify;
            FinishType = finishType;
            GetResources = getResources;
            GetMissionItems = getMissionItems;
            UseSkill = useSkill;
            DefeatMonsterNum = defeatMonsterNum;
            ClearTime = clearTime;
            LastRoundNo = lastRoundNo;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "set_mission_finish"; }
        }
        
        public string Certify
        {
            get;
            set;
        }
        public int FinishType
        {
            get;
            set;
        }
        public List<MessageResourceInfo> GetResources //array
        {
            get;
            set;
        }
        public List<MessageMissionItemInfo> GetMissionItems //array
        {
            get;
            set;
        }
        public int UseSkill
        {
            get;
            set;
        }
        public int DefeatMonsterNum
        {
            get;
            set;
        }
        public int ClearTime
        {
            get;
            set;
        }
        public int LastRoundNo
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSetMissionFinishRequest FromObject(Hashtable rootObject)
        {
            var message_set_mission_finish_request = new MessageSetMissionFinishRequest();
            
            // A certify value that is null or not a string leaves string.Empty, so Certify is
            // never null after parsing.
            if (rootObject.ContainsKey("certify") && rootObject["certify"] is string)
            {
                message_set_mission_finish_request.Certify =
                    (string)((string)rootObject["certify"]);
            }
            if (rootObject.ContainsKey("finish_type") && rootObject["finish_type"] is double)
            {
                message_set_mission_finish_request.FinishType =
                    (int)((double)rootObject["finish_type"]);
            }
            // Elements that are not Hashtables are skipped. So an array with two tables and one
            // number yields two resources, in their original order.
            if (rootObject.ContainsKey("get_resources"))
            {
                ArrayList list = rootObject["get_resources"] as ArrayList;
                if (list != null)
                {
                    foreach (object obj_list in list)
                    {
                        Hashtable obj_message_resource_info = obj_list as Hashtable;
                        if (obj_message_resource_info != null)
                        {
                            message_set_mission_finish_request.GetResources.Add(MessageResourceInfo.FromObject(obj_message_resource_info));
                        }
                    }
                }
            }
            // Parsed the same way as get_resources, but through MessageMissionItemInfo.FromObject.
            // A missing key or a value that is not an array leaves the empty list.
            if (rootObject.ContainsKey("get_mission_items"))
            {
                ArrayList list = rootObject["get_mission_items"] as ArrayList;
                if (list != null)
                {
                    foreach (object obj_list in list)
                    {
                        Hashtable obj_message_mission_item_info = obj_list as Hashtable;
                        if (obj_message_mission_item_info != null)
                        {
                            message_set_mission_finish_request.GetMissionItems.Add(MessageMissionItemInfo.FromObject(obj_message_mission_item_info));
                        }
                    }
                }
            }
            // The four counters below share one rule: 95.0 becomes 95 and 95.9 also becomes 95. A
            // missing key, or a value of any other type, leaves 0.
            if (rootObject.ContainsKey("use_skill") && rootObject["use_skill"] is double)
            {
                message_set_mission_finish_request.UseSkill =
                    (int)((double)rootObject["use_skill"]);
            }
            if (rootObject.ContainsKey("defeat_monster_num") && rootObject["defeat_monster_num"] is double)
            {
                message_set_mission_finish_request.DefeatMonsterNum =
                    (int)((double)rootObject["defeat_monster_num"]);
            }
            if (rootObject.ContainsKey("clear_time") && rootObject["clear_time"] is double)
            {
                message_set_mission_finish_request.ClearTime =
                    (int)((double)rootObject["clear_time"]);
            }
            if (rootObject.ContainsKey("last_round_no") && rootObject["last_round_no"] is double)
            {
                message_set_mission_finish_request.LastRoundNo =
                    (int)((double)rootObject["last_round_no"]);
            }
            return message_set_mission_finish_request;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("certify", Certify);
            rootObject.Add("finish_type", FinishType);
            {
                // The braces keep children local, so the same name can be declared again for the
                // mission items list.
                var children = new ArrayList();
                foreach (var child in GetResources)
                {
                    children.Add(child.ToObject());
                }
                rootObject.Add("get_resources", children);
            }
            {
                var children = new ArrayList();
                foreach (var child in GetMissionItems)
                {
                    children.Add(child.ToObject());
                }
                rootObject.Add("get_mission_items", children);
            }
            // Counters and finish_type are added as boxed ints, and FromObject checks for doubles.
            // Passing this table directly back to FromObject therefore restores none of them.
            rootObject.Add("use_skill", UseSkill);
            rootObject.Add("defeat_monster_num", DefeatMonsterNum);
            rootObject.Add("clear_time", ClearTime);
            rootObject.Add("last_round_no", LastRoundNo);
            return rootObject;
        }
        #endregion
    }
}
