/*
 * Describes the guide images request, which sends no fields: ToObject returns an empty table, and
 * FromObject creates an instance without reading its argument.
 */
using System.Collections;

using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetGuideImagesRequest : BaseMessage
    {
        public MessageGetGuideImagesRequest()
        {
        }

        public override string MessageName { get { return "get_guide_images"; } }

        public static MessageGetGuideImagesRequest FromObject(Hashtable rootObject)
        {
            var result = new MessageGetGuideImagesRequest();
            return result;
        }

        public override Hashtable ToObject()
        {
            var hash1 = new Hashtable();
            return hash1;
        }
    }
}
