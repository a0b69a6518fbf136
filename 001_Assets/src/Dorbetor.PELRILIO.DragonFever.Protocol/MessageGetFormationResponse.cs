/*
 * Maps the formation response between a Hashtable and typed values: a result code, a leader id and
 * a list of formation ids. FromObject reads the ids from an array and keeps only numeric entries.
 * ToObject writes them back as a flat array.
 */
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFormationResponse : BaseMessage
    {
        public MessageGetFormationResponse()
        {
            this.Result = 0;
            this.Leader = 0;
            this.Formations = new List<long>();
        }

        /// <summary>
        /// Keeps the caller's list reference; a null list makes the ArrayList constructor in
        /// ToObject throw.
        /// </summary>
        public MessageGetFormationResponse(
            int result,
            long leader,
            List<long> formations)
        {
            this.Result = result;
            this.Leader = leader;
            this.Formations = formations;
        }

        public override string MessageName { get { return "get_formation"; } }

        public override int Result { get; set; }
        public long Leader { get; set; }
        public List<long> Formations { get; set; }

        public static MessageGetFormationResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFormationResponse();
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                result.Result = (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("leader") && rootObject["leader"] is double)
            {
                result.Leader = (long)((double)rootObject["leader"]);
            }
            if (rootObject.ContainsKey("formations"))
            {
                var array1 = rootObject["formations"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        // Non-numeric entries are dropped rather than kept as placeholders, so [5,
                        // "x", 7.0] yields the two ids 5 and 7, and every id after a dropped entry
                        // shifts position.
                        if (item1 is double)
                        {
                            result.Formations.Add((long)((double)item1));
                        }
                    }
                }
            }
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            hash1.Add("result", this.Result);
            hash1.Add("leader", this.Leader);
            // Copies the ids into a new ArrayList, so later changes to Formations do not alter the
            // returned table.
            hash1.Add("formations", new ArrayList(this.Formations));
            return hash1;
        }
    }
}
