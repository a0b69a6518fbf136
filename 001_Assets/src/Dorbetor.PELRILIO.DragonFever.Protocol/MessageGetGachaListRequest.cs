/*
 * Describes the gacha list request, which has no fields: ToObject returns an empty table, and
 * FromObject builds a new instance without reading the table passed in.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetGachaListRequest : BaseMessage
    {
        public MessageGetGachaListRequest()
        {
        }

        public override string MessageName { get { return "get_gacha_list"; } }

        public static MessageGetGachaListRequest FromObject(Hashtable rootObject)
        {
            var result = new MessageGetGachaListRequest();
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            return hash1;
        }
    }
}
