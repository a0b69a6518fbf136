/*
 * Describes the hatsutomo candidate request, which has no fields: ToObject always returns an empty
 * table, and FromObject builds an instance without reading the table passed in.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetHatsutomoCandidateRequest : BaseMessage
    {
        public MessageGetHatsutomoCandidateRequest()
        {
        }

        public override string MessageName { get { return "get_hatsutomo_candidate"; } }

        public static MessageGetHatsutomoCandidateRequest FromObject(Hashtable rootObject)
        {
            var result = new MessageGetHatsutomoCandidateRequest();
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            return hash1;
        }
    }
}
