/*
 * Converts the set_formation reply, which carries a leader and formations and adds an int Result,
 * to and from a Hashtable. FromObject reads each key only when its value has the expected shape
 * and keeps the defaults otherwise. ToObject writes the three keys, using the same names as the
 * request for leader and formations.
 */
using System.Collections.Generic;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSetFormationResponse : BaseMessage
    {
        #region constructor
        
        public MessageSetFormationResponse()
        {
            Result = 0;
            Leader = 0;
            Formations = new List<long>();
        }
        
        /// <summary>
        /// As in the request, the formations list is stored by reference, and a null list makes
        /// ToObject throw.
        /// </summary>
        public MessageSetFormationResponse(
            int
        result,
            long
        leader,
            List<long>
        formations)
        {
            Result = result;
            Leader = leader;
            Formations = formations;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "set_formation"; }
        }
        
        public override int Result
        {
            get;
            set;
        }
        
        public long Leader
        {
            get;
            set;
        }
        public List<long> Formations //array
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSetFormationResponse FromObject(Hashtable rootObject)
        {
            var message_set_formation_response = new MessageSetFormationResponse();
            
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                message_set_formation_response.Result =
                    (int)((double)rootObject["result"]);
            }
            // Leader stays 0 when the key is missing or not a double, so a reply without a leader
            // looks the same as leader id 0.
            if (rootObject.ContainsKey("leader") && rootObject["leader"] is double)
            {
                message_set_formation_response.Leader =
                    (long)((double)rootObject["leader"]);
            }
            // A formations value that is not an array leaves the empty list. Within an array, each
            // double is truncated, so 7.0 becomes 7, and anything else is dropped.
            if (rootObject.ContainsKey("formations"))
            {
                ArrayList list = rootObject["formations"] as ArrayList;
                if (list != null)
                {
                    foreach (object obj_list in list)
                    {
                        if (obj_list is double)
                        {
                            message_set_formation_response.Formations.Add((long)((double)obj_list));
                        }
                    }
                }
            }
            return message_set_formation_response;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("result", Result);
            rootObject.Add("leader", Leader);
            // The list is copied into a new ArrayList, so later edits to Formations do not change
            // a table already built.
            rootObject.Add("formations", new ArrayList(Formations));
            return rootObject;
        }
        #endregion
    }
}
