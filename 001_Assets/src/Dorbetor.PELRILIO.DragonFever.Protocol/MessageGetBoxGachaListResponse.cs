/*
 * Maps the box gacha list response between a loosely typed Hashtable tree and typed properties.
 * FromObject reads a numeric result code and a list of nested entries, and each entry is parsed by
 * MessageBoxGachaInfo.FromObject. ToObject builds the same shape back. Missing or mistyped values
 * are skipped, so the constructor's defaults remain.
 */
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetBoxGachaListResponse : BaseMessage
    {
        /// <summary>
        /// Starts with an empty list rather than null, so FromObject can append entries and
        /// ToObject can loop over the list without checks.
        /// </summary>
        public MessageGetBoxGachaListResponse()
        {
            this.Result = 0;
            this.BoxGachas = new List<MessageBoxGachaInfo>();
        }

        /// <summary>
        /// Stores the given list reference as it is; a null list makes ToObject throw when it loops
        /// over it.
        /// </summary>
        public MessageGetBoxGachaListResponse(
            int result,
            List<MessageBoxGachaInfo> boxGachas)
        {
            this.Result = result;
            this.BoxGachas = boxGachas;
        }

        public override string MessageName { get { return "get_box_gacha_list"; } }

        public override int Result { get; set; }
        public List<MessageBoxGachaInfo> BoxGachas { get; set; }

        public static MessageGetBoxGachaListResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetBoxGachaListResponse();
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                // The value must arrive as a double, and the cast truncates toward zero, so 2.7
                // becomes 2.
                result.Result = (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("box_gachas"))
            {
                var array1 = rootObject["box_gachas"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.BoxGachas.Add(MessageBoxGachaInfo.FromObject(hash1));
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
            var array1 = new ArrayList();
            foreach (var item1 in this.BoxGachas)
            {
                array1.Add(item1.ToObject());
            }
            hash1.Add("box_gachas", array1);
            return hash1;
        }
    }
}
