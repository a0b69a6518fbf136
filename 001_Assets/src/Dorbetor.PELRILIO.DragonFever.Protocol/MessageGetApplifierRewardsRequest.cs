/*
 * A request with no fields: FromObject never reads its argument and returns a new instance, and
 * ToObject returns an empty Hashtable, so only MessageName identifies the message.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageGetApplifierRewardsRequest : BaseMessage
    {
        public MessageGetApplifierRewardsRequest()
        {
        }
        public override string MessageName
        {
            get { return "get_applifier_rewards"; }
        }
        public static MessageGetApplifierRewardsRequest FromObject(Hashtable rootObject)
        {
            var msg = new MessageGetApplifierRewardsRequest();
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            return rootObject;
        }
    }
}
