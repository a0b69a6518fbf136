/*
 * Converts the fever status response between a Hashtable of wire values and typed properties.
 * FromObject copies each of six numeric keys only when it is present and holds a double,
 * truncating it to int or long. ToObject writes all six keys back. The response reports the same
 * message name as the request class that asks for it.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFeverStatusResponse : BaseMessage
    {
        /// <summary>
        /// All fields default to zero, which is what FromObject leaves for any key that is absent
        /// or not a double.
        /// </summary>
        public MessageGetFeverStatusResponse()
        {
            this.Result = 0;
            this.IsFeverEvent = 0;
            this.IsFever = 0;
            this.FeverSec = 0;
            this.MaxSec = 0;
            this.Limit = 0;
        }

        public MessageGetFeverStatusResponse(
            int result,
            int isFeverEvent,
            int isFever,
            int feverSec,
            int maxSec,
            long limit)
        {
            this.Result = result;
            this.IsFeverEvent = isFeverEvent;
            this.IsFever = isFever;
            this.FeverSec = feverSec;
            this.MaxSec = maxSec;
            this.Limit = limit;
        }

        public override string MessageName { get { return "get_fever_status"; } }

        public override int Result { get; set; }
        public int IsFeverEvent { get; set; }
        public int IsFever { get; set; }
        public int FeverSec { get; set; }
        public int MaxSec { get; set; }
        public long Limit { get; set; }

        public static MessageGetFeverStatusResponse FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFeverStatusResponse();
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                result.Result = (int)((double)rootObject["result"]);
            }
            // A key that holds a string or an integer object, such as "1", is ignored here rather
            // than converted, so IsFeverEvent stays 0.
            if (rootObject.ContainsKey("is_fever_event") && rootObject["is_fever_event"] is double)
            {
                result.IsFeverEvent = (int)((double)rootObject["is_fever_event"]);
            }
            if (rootObject.ContainsKey("is_fever") && rootObject["is_fever"] is double)
            {
                result.IsFever = (int)((double)rootObject["is_fever"]);
            }
            if (rootObject.ContainsKey("fever_sec") && rootObject["fever_sec"] is double)
            {
                result.FeverSec = (int)((double)rootObject["fever_sec"]);
            }
            if (rootObject.ContainsKey("max_sec") && rootObject["max_sec"] is double)
            {
                result.MaxSec = (int)((double)rootObject["max_sec"]);
            }
            if (rootObject.ContainsKey("limit") && rootObject["limit"] is double)
            {
                // Limit is the only 64-bit field; a double keeps whole numbers exact only up to 2
                // to the 53rd, so larger values may already be rounded before the cast.
                result.Limit = (long)((double)rootObject["limit"]);
            }
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            // Numbers go in as int and long rather than double, so passing this table straight to
            // FromObject would leave every field at zero.
            hash1.Add("result", this.Result);
            hash1.Add("is_fever_event", this.IsFeverEvent);
            hash1.Add("is_fever", this.IsFever);
            hash1.Add("fever_sec", this.FeverSec);
            hash1.Add("max_sec", this.MaxSec);
            hash1.Add("limit", this.Limit);
            return hash1;
        }
    }
}
