/*
 * Reads and writes a response holding a result code and a list of MessageApplifierRewardInfo
 * entries, converting each entry through that class's own FromObject and ToObject. Its message
 * name is the same one the request class returns, and the list keeps its order in both directions.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetApplifierRewardsResponse : BaseMessage
    {
        public MessageGetApplifierRewardsResponse()
        {
            Result = 0;
            // An empty list, so FromObject can add entries and ToObject can loop over them without
            // a null check.
            ApplifierRewards = new List<MessageApplifierRewardInfo>();
        }
        public MessageGetApplifierRewardsResponse(int result, List<MessageApplifierRewardInfo> applifierRewards)
        {
            Result = result;
            ApplifierRewards = applifierRewards;
        }
        public override string MessageName
        {
            get { return "get_applifier_rewards"; }
        }
        public override int Result
        {
            get; set;
        }
        public List<MessageApplifierRewardInfo> ApplifierRewards
        {
            get; set;
        }
        public static MessageGetApplifierRewardsResponse FromObject(Hashtable rootObject)
        {
            var msg = new MessageGetApplifierRewardsResponse();
            if (rootObject.ContainsKey("result"))
            {
                if (rootObject["result"] is double)
                {
                    // The result is truncated to int; a missing or non-double value leaves 0.
                    msg.Result = (int)((double)rootObject["result"]);
                }
            }
            if (rootObject.ContainsKey("applifier_rewards"))
            {
                // A value that isn't an ArrayList leaves the list empty; entries that aren't
                // Hashtables are dropped, so order is kept but positions can shift.
                var arrayApplifierRewards = rootObject["applifier_rewards"] as ArrayList;
                if (arrayApplifierRewards != null)
                {
                    foreach (var obj in arrayApplifierRewards)
                    {
                        var objApplifierRewards = obj as Hashtable;
                        if (objApplifierRewards != null)
                        {
                            msg.ApplifierRewards.Add(MessageApplifierRewardInfo.FromObject(objApplifierRewards));
                        }
                    }
                }
            }
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            // Result goes in as an int, not a double, so FromObject reading this table directly
            // would leave it at 0.
            rootObject.Add("result", Result);
            var applifierRewards = new ArrayList();
            foreach (var obj in ApplifierRewards)
            {
                // Each entry becomes its own table in list order; a null entry would throw a
                // NullReferenceException here.
                applifierRewards.Add(obj.ToObject());
            }
            rootObject.Add("applifier_rewards", applifierRewards);
            return rootObject;
        }
    }
}
