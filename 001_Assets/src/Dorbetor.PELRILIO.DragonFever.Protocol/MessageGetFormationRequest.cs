/*
 * Describes the formation request, which has no payload: ToObject returns an empty table, and
 * FromObject builds a fresh instance without reading its argument.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetFormationRequest : BaseMessage
    {
        public MessageGetFormationRequest()
        {
        }

        public override string MessageName { get { return "get_formation"; } }

        public static MessageGetFormationRequest FromObject(Hashtable rootObject)
        {
            var result = new MessageGetFormationRequest();
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            return hash1;
        }
    }
}
