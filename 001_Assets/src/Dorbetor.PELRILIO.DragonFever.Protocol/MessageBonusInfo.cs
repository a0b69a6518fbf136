/*
 * Pairs a count with a present group, converted to and from a Hashtable under num and
 * present_group_info. Its name, bonus_info, is not among ResponseFromObject's cases.
 */
using System;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageBonusInfo : BaseMessage
	{
		public MessageBonusInfo()
		{
            this.Num = 0;
            this.PresentGroupInfo = new MessagePresentGroupInfo();
        }
		
        public MessageBonusInfo( int num, MessagePresentGroupInfo presentGroupInfo )
		{
            this.Num = num;
            this.PresentGroupInfo = presentGroupInfo;
        }
		
		public override string MessageName { get { return "bonus_info"; } }
		
        public int Num { get; set; }
        public MessagePresentGroupInfo PresentGroupInfo { get; set; }

		
		/// <summary>
		/// A missing or non-Double num leaves 0, a value of 4.0 gives 4, and a missing
		/// present_group_info keeps the empty default group.
		/// </summary>
		public static MessageBonusInfo FromObject( Hashtable rootObject)
		{
			MessageBonusInfo ret = new MessageBonusInfo();

            if( rootObject.ContainsKey( "num" ) && rootObject["num"] is Double ) {
                ret.Num = (int)(Double)rootObject[ "num" ];
            }
            if( rootObject.ContainsKey( "present_group_info" ) && rootObject["present_group_info"] is Hashtable ) {
                ret.PresentGroupInfo = MessagePresentGroupInfo.FromObject( rootObject["present_group_info"] as Hashtable );
            }
			
			return ret;
		}
		
		/// <summary>
		/// PresentGroupInfo must be non-null here, because its ToObject is called without a check.
		/// </summary>
		public override Hashtable ToObject ()
		{
			Hashtable rootObject = new Hashtable();
			
            rootObject.Add( "num", this.Num );
            rootObject.Add( "present_group_info", this.PresentGroupInfo.ToObject() );
			
			return rootObject;
		}
	}
}
