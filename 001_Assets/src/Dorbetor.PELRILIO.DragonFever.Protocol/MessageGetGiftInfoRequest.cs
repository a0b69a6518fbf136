/*
 * Describes the gift info request, which carries no payload: ToObject returns an empty table, and
 * FromObject ignores the table it receives, so a null argument still yields a request.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetGiftInfoRequest : BaseMessage
    {
        public MessageGetGiftInfoRequest()
        {
        }

        public override string MessageName { get { return "get_gift_info"; } }

        public static MessageGetGiftInfoRequest FromObject(Hashtable rootObject)
        {
            var result = new MessageGetGiftInfoRequest();
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            return hash1;
        }
    }
}
