/*
 * A request with no payload for the area list: FromObject ignores the table it is given, even a
 * null one, and ToObject returns an empty Hashtable, so the MessageName string alone distinguishes
 * it.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// エリアリスト取得要求
    /// </summary>
    public class MessageGetAreaListRequest : BaseMessage
    {
        public MessageGetAreaListRequest()
        {
        }
        public override string MessageName
        {
            get { return "get_area_list"; }
        }
        public static MessageGetAreaListRequest FromObject(Hashtable rootObject)
        {
            var msg = new MessageGetAreaListRequest();
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            return rootObject;
        }
    }
}
