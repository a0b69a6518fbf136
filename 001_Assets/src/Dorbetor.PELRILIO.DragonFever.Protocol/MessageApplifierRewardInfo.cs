/*
 * Pairs a reward id string with a present group, read from and written to a Hashtable. The nested
 * key here is present_group, not the present_group_info used by the quiz and bonus types.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageApplifierRewardInfo : BaseMessage
	{
		public MessageApplifierRewardInfo()
		{
            this.RewardId = string.Empty;
            this.PresentGroup = new MessagePresentGroupInfo();
        }
		
        public MessageApplifierRewardInfo( string rewardId, MessagePresentGroupInfo presentGroup )
		{
            this.RewardId = rewardId;
            this.PresentGroup = presentGroup;
        }
		
		public override string MessageName { get { return "applifier_reward_info"; } }
		
        public string RewardId { get; set; }
        public MessagePresentGroupInfo PresentGroup { get; set; }

		
		/// <summary>
		/// reward_id is taken only when it is a string, so a number in that slot leaves RewardId at
		/// its default. A missing or non-Hashtable present_group keeps the default empty group.
		/// </summary>
		public static MessageApplifierRewardInfo FromObject( Hashtable rootObject)
		{
			MessageApplifierRewardInfo ret = new MessageApplifierRewardInfo();

            if( rootObject.ContainsKey( "reward_id" ) && rootObject["reward_id"] is string ) {
                ret.RewardId = (string)rootObject[ "reward_id" ];
            }
            if( rootObject.ContainsKey( "present_group" ) && rootObject["present_group"] is Hashtable ) {
                ret.PresentGroup = MessagePresentGroupInfo.FromObject( rootObject["present_group"] as Hashtable );
            }
			
			return ret;
		}
		
		/// <summary>
		/// Needs a non-null PresentGroup, because its ToObject is called unconditionally.
		/// </summary>
		public override Hashtable ToObject ()
		{
			Hashtable rootObject = new Hashtable();
			
            rootObject.Add( "reward_id", this.RewardId );
            rootObject.Add( "present_group", this.PresentGroup.ToObject() );
			
			return rootObject;
		}
	}
}
