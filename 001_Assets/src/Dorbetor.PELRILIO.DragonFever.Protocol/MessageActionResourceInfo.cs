/*
 * Holds one action resource's counters: its type, its maximum and current amounts, and two
 * recovery times in seconds. FromObject reads a decoded Hashtable and copies each field only when
 * its key holds a Double. ToObject writes all five fields back as int values under the same keys.
 * Its name, action_resource_info, is not among ResponseFromObject's cases, so it is built by
 * calling FromObject directly.
 */
using System;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageActionResourceInfo : BaseMessage
	{
		public MessageActionResourceInfo()
		{
            this.ActionResourceType = 0;
            this.MaxNum = 0;
            this.NowNum = 0;
            this.AllRecoverySec = 0;
            this.OneRecoverySec = 0;
        }
		
        public MessageActionResourceInfo( int actionResourceType, int maxNum, int nowNum, int allRecoverySec, int oneRecoverySec )
		{
            this.ActionResourceType = actionResourceType;
            this.MaxNum = maxNum;
            this.NowNum = nowNum;
            this.AllRecoverySec = allRecoverySec;
            this.OneRecoverySec = oneRecoverySec;
        }
		
		public override string MessageName { get { return "action_resource_info"; } }
		
        public int ActionResourceType { get; set; }
        public int MaxNum { get; set; }
        public int NowNum { get; set; }
        public int AllRecoverySec { get; set; }
        public int OneRecoverySec { get; set; }

		
		/// <summary>
		/// Starts from the all-zero default object, so a missing key or a value of another type,
		/// such as the string "5", leaves that field at 0. Values are truncated toward zero, so
		/// 59.7 seconds becomes 59. A Double outside the int range gives an unspecified value under
		/// C#'s default unchecked conversion.
		/// </summary>
		public static MessageActionResourceInfo FromObject( Hashtable rootObject)
		{
			MessageActionResourceInfo ret = new MessageActionResourceInfo();

            if( rootObject.ContainsKey( "action_resource_type" ) && rootObject["action_resource_type"] is Double ) {
                ret.ActionResourceType = (int)(Double)rootObject[ "action_resource_type" ];
            }
            if( rootObject.ContainsKey( "max_num" ) && rootObject["max_num"] is Double ) {
                ret.MaxNum = (int)(Double)rootObject[ "max_num" ];
            }
            if( rootObject.ContainsKey( "now_num" ) && rootObject["now_num"] is Double ) {
                ret.NowNum = (int)(Double)rootObject[ "now_num" ];
            }
            if( rootObject.ContainsKey( "all_recovery_sec" ) && rootObject["all_recovery_sec"] is Double ) {
                ret.AllRecoverySec = (int)(Double)rootObject[ "all_recovery_sec" ];
            }
            if( rootObject.ContainsKey( "one_recovery_sec" ) && rootObject["one_recovery_sec"] is Double ) {
                ret.OneRecoverySec = (int)(Double)rootObject[ "one_recovery_sec" ];
            }
			
			return ret;
		}
		
		/// <summary>
		/// Numbers are stored as boxed int, not Double. Passing this table straight back to
		/// FromObject without an encode and decode step in between would therefore leave every
		/// field at 0.
		/// </summary>
		public override Hashtable ToObject ()
		{
			Hashtable rootObject = new Hashtable();
			
            rootObject.Add( "action_resource_type", this.ActionResourceType );
            rootObject.Add( "max_num", this.MaxNum );
            rootObject.Add( "now_num", this.NowNum );
            rootObject.Add( "all_recovery_sec", this.AllRecoverySec );
            rootObject.Add( "one_recovery_sec", this.OneRecoverySec );
			
			return rootObject;
		}
	}
}
