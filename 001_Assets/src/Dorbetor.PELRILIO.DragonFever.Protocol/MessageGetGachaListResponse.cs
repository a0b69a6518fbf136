/*
 * Maps the gacha list response between a Hashtable of wire values and typed properties: a result
 * code, two numeric service values, the gacha entries and their rare entries. FromObject reads
 * each numeric key only when it holds a double. It fills both lists from the tables in their
 * arrays, using MessageGachaInfo.FromObject and MessageGachaRareInfo.FromObject. ToObject writes
 * all five keys back and always includes both arrays, even when they are empty. Gachas and
 * RareInfos are kept as two separate lists, and nothing here links a rare entry to a gacha.
 */
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetGachaListResponse : BaseMessage
    {
        /// <summary>
        /// Numbers default to zero and both lists start empty, which is what a caller sees for any
        /// key missing from the input.
        /// </summary>
        public MessageGetGachaListResponse()
        {
            this.Result = 0;
            this.FirstService = 0;
            this.TimeService = 0;
            this.Gachas = new List<MessageGachaInfo>();
            this.RareInfos = new List<MessageGachaRareInfo>();
        }

        /// <summary>
        /// The lists are stored as given, not copied, so any later change the caller makes to them
        /// shows up in this response.
        /// </summary>
        public MessageGetGachaListResponse(
            int result,
            int firstService,
            int timeService,
            List<MessageGachaInfo> gachas,
            List<MessageGachaRareInfo> rareInfos)
        {
            this.Result = result;
            this.FirstService = firstService;
            this.TimeService = timeService;
            this.Gachas = gachas;
            this.RareInfos = rareInfos;
        }

        public override string MessageName { get { return "get_gacha_list"; } }

        public override int Result { get; set; }
        public int FirstService { get; set; }
        public int TimeService { get; set; }
        public List<MessageGachaInfo> Gachas { get; set; }
        public List<MessageGachaRareInfo> RareInfos { get; set; }

        public static MessageGetGachaListResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetGachaListResponse();
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                result.Result = (int)((double)rootObject["result"]);
            }
            if (rootObject.ContainsKey("first_service") && rootObject["first_service"] is double)
            {
                // A value of 1.0 becomes 1, while a non-numeric value such as a string leaves
                // FirstService at zero.
                result.FirstService = (int)((double)rootObject["first_service"]);
            }
            if (rootObject.ContainsKey("time_service") && rootObject["time_service"] is double)
            {
                result.TimeService = (int)((double)rootObject["time_service"]);
            }
            if (rootObject.ContainsKey("gachas"))
            {
                var array1 = rootObject["gachas"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.Gachas.Add(MessageGachaInfo.FromObject(hash1));
                        }
                    }
                }
            }
            // The rare_infos array is read separately from gachas, so a bad gachas value does not
            // affect it.
            if (rootObject.ContainsKey("rare_infos"))
            {
                var array1 = rootObject["rare_infos"] as ArrayList;
                if (array1 != null)
                {
                    foreach (var item1 in array1)
                    {
                        // Only table entries are parsed; any other entries in rare_infos are
                        // skipped without error.
                        var hash1 = item1 as Hashtable;
                        if (hash1 != null)
                        {
                            result.RareInfos.Add(MessageGachaRareInfo.FromObject(hash1));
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
            // The service values are written as int rather than double.
            hash1.Add("first_service", this.FirstService);
            hash1.Add("time_service", this.TimeService);
            var array1 = new ArrayList();
            foreach (var item1 in this.Gachas)
            {
                array1.Add(item1.ToObject());
            }
            hash1.Add("gachas", array1);
            var array2 = new ArrayList();
            foreach (var item2 in this.RareInfos)
            {
                array2.Add(item2.ToObject());
            }
            hash1.Add("rare_infos", array2);
            return hash1;
        }
    }
}
