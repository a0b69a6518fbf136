/*
 * A request with no fields for the box gacha list: FromObject returns a fresh instance without
 * reading its argument, and ToObject yields an empty Hashtable, so MessageName carries the whole
 * request.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// BOXガチャリスト取得要求
    /// </summary>
    public class MessageGetBoxGachaListRequest : BaseMessage
    {
        public MessageGetBoxGachaListRequest()
        {
        }
        public override string MessageName
        {
            get { return "get_box_gacha_list"; }
        }
        public static MessageGetBoxGachaListRequest FromObject(Hashtable rootObject)
        {
            var msg = new MessageGetBoxGachaListRequest();
            
            return msg;
        }

        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            return rootObject;
        }
    }
}
