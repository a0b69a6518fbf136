/*
 * Describes the fever status request, which carries no fields: ToObject always returns an empty
 * table, and FromObject ignores its argument, so even a null table yields a request.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFeverStatusRequest : BaseMessage
    {
        public MessageGetFeverStatusRequest()
        {
        }

        public override string MessageName { get { return "get_fever_status"; } }

        public static MessageGetFeverStatusRequest FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFeverStatusRequest();
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            return hash1;
        }
    }
}
