/*
 * Converts a set_formation request, holding a leader id and a list of formation ids, both longs,
 * to and from a Hashtable. FromObject truncates double values to long and skips list elements that
 * are not doubles. ToObject writes the leader as a boxed long and copies the list into a new
 * ArrayList.
 */
using System.Collections.Generic;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSetFormationRequest : BaseMessage
    {
        #region constructor
        
        public MessageSetFormationRequest()
        {
            Leader = 0;
            Formations = new List<long>();
        }
        
        /// <summary>
        /// The formations list is kept by reference, not copied, so the caller and the message
        /// share it.
        /// </summary>
        public MessageSetFormationRequest(
            long
        leader,
            List<long>
        formations)
        {
            Leader = leader;
            Formations = formations;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "set_formation"; }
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
        
        public new static MessageSetFormationRequest FromObject(Hashtable rootObject)
        {
            var message_set_formation_request = new MessageSetFormationRequest();
            
            if (rootObject.ContainsKey("leader") && rootObject["leader"] is double)
            {
                message_set_formation_request.Leader =
                    (long)((double)rootObject["leader"]);
            }
            if (rootObject.ContainsKey("formations"))
            {
                ArrayList list = rootObject["formations"] as ArrayList;
                if (list != null)
                {
                    // Order is kept as in the source array, minus skipped entries: for [10.0, "x",
                    // 12.0], Formations becomes [10, 12].
                    foreach (object obj_list in list)
                    {
                        if (obj_list is double)
                        {
                            message_set_formation_request.Formations.Add((long)((double)obj_list));
                        }
                    }
                }
            }
            return message_set_formation_request;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("leader", Leader);
            // new ArrayList throws if Formations is null, so the property must hold a list before
            // this call.
            rootObject.Add("formations", new ArrayList(Formations));
            return rootObject;
        }
        #endregion
    }
}
