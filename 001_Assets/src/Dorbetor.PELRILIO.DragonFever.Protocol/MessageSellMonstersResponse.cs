/*
 * Converts the sell_monsters reply, which holds only an int Result, to and from a Hashtable keyed
 * result. It uses the same message name as the request.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    public class MessageSellMonstersResponse : BaseMessage
    {
        #region constructor
        
        public MessageSellMonstersResponse()
        {
            Result = 0;
        }
        
        public MessageSellMonstersResponse(
            int
        result)
        {
            Result = result;
        }
        #endregion
        
        #region properties
        
        public override string MessageName
        {
            get { return "sell_monsters"; }
        }
        
        public override int Result
        {
            get;
            set;
        }
        #endregion
        
        #region methods
        
        public new static MessageSellMonstersResponse FromObject(Hashtable rootObject)
        {
            var message_sell_monsters_response = new MessageSellMonstersResponse();
            
            // A missing result, or one that is not a double, leaves Result at 0. A value such as
            // 1.9 is truncated to 1.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double)
            {
                message_sell_monsters_response.Result =
                    (int)((double)rootObject["result"]);
            }
            return message_sell_monsters_response;
        }
        
        public override Hashtable ToObject()
        {
            var rootObject = new Hashtable();
            rootObject.Add("result", Result);
            return rootObject;
        }
        #endregion
    }
}
