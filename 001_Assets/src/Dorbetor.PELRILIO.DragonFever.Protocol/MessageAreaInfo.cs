/*
 * Describes one area: its id, priority, type, display name, missions, time-limit values, event
 * data, background image, boss monster id and a mission total. FromObject copies each recognised
 * field from a decoded Hashtable. It builds Missions by parsing every Hashtable element of the
 * missions array through MessageMissionInfo.FromObject. ToObject does the reverse and turns the
 * list into an ArrayList of nested tables. Both directions use the same snake_case keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageAreaInfo : BaseMessage
	{
		public MessageAreaInfo()
		{
            this.AreaId = 0;
            this.Priority = 0;
            this.AreaType = 0;
            this.Name = string.Empty;
            // The default constructor gives an empty list, which FromObject appends to. The
            // eleven-argument constructor stores the caller's list reference as it is.
            this.Missions = new List<MessageMissionInfo>();
            this.Limit = 0;
            this.EventType = 0;
            this.EventLimit = 0;
            this.BackgroundImage = string.Empty;
            this.BossMonsterId = 0;
            this.TotalMissions = 0;
        }
		
        public MessageAreaInfo( int areaId, int priority, int areaType, string name, List<MessageMissionInfo> missions, long limit, int eventType, long eventLimit, string backgroundImage, int bossMonsterId, int totalMissions )
		{
            this.AreaId = areaId;
            this.Priority = priority;
            this.AreaType = areaType;
            this.Name = name;
            this.Missions = missions;
            this.Limit = limit;
            this.EventType = eventType;
            this.EventLimit = eventLimit;
            this.BackgroundImage = backgroundImage;
            this.BossMonsterId = bossMonsterId;
            this.TotalMissions = totalMissions;
        }
		
		public override string MessageName { get { return "area_info"; } }
		
        public int AreaId { get; set; }
        public int Priority { get; set; }
        public int AreaType { get; set; }
        public string Name { get; set; }
        public List<MessageMissionInfo> Missions { get; set; }
        /// <summary>
        /// Limit and EventLimit are long and are read through (long)(Double). Integers up to 2^53
        /// are exact in a Double, while larger values may already be rounded in the Double itself.
        /// </summary>
        public long Limit { get; set; }
        public int EventType { get; set; }
        public long EventLimit { get; set; }
        public string BackgroundImage { get; set; }
        public int BossMonsterId { get; set; }
        /// <summary>
        /// Read from total_missions on its own rather than derived from Missions, so it can differ
        /// from Missions.Count.
        /// </summary>
        public int TotalMissions { get; set; }

		
		public static MessageAreaInfo FromObject( Hashtable rootObject)
		{
			MessageAreaInfo ret = new MessageAreaInfo();

            if( rootObject.ContainsKey( "area_id" ) && rootObject["area_id"] is Double ) {
                ret.AreaId = (int)(Double)rootObject[ "area_id" ];
            }
            if( rootObject.ContainsKey( "priority" ) && rootObject["priority"] is Double ) {
                ret.Priority = (int)(Double)rootObject[ "priority" ];
            }
            if( rootObject.ContainsKey( "area_type" ) && rootObject["area_type"] is Double ) {
                ret.AreaType = (int)(Double)rootObject[ "area_type" ];
            }
            if( rootObject.ContainsKey( "name" ) && rootObject["name"] is string ) {
                ret.Name = (string)rootObject[ "name" ];
            }
            // A missions value that is not an ArrayList is ignored, and inside the array any
            // element that is not a Hashtable is skipped silently. For example, an array of
            // [table, 7, table] yields two missions.
            if( rootObject.ContainsKey( "missions" ) ) {
                ArrayList array = rootObject["missions"] as ArrayList;
                if( array != null ) {
                    foreach( Object item in array ) {
                        Hashtable messageItem = item as Hashtable;
                        if( messageItem != null ) {
                            ret.Missions.Add( MessageMissionInfo.FromObject( messageItem ) );
                        }
                    }
                }
            }
            // A Double of 1.5e12 becomes 1500000000000, and any fractional part is truncated
            // toward zero.
            if( rootObject.ContainsKey( "limit" ) && rootObject["limit"] is Double ) {
                ret.Limit = (long)(Double)rootObject[ "limit" ];
            }
            if( rootObject.ContainsKey( "event_type" ) && rootObject["event_type"] is Double ) {
                ret.EventType = (int)(Double)rootObject[ "event_type" ];
            }
            if( rootObject.ContainsKey( "event_limit" ) && rootObject["event_limit"] is Double ) {
                ret.EventLimit = (long)(Double)rootObject[ "event_limit" ];
            }
            if( rootObject.ContainsKey( "background_image" ) && rootObject["background_image"] is string ) {
                ret.BackgroundImage = (string)rootObject[ "background_image" ];
            }
            if( rootObject.ContainsKey( "boss_monster_id" ) && rootObject["boss_monster_id"] is Double ) {
                ret.BossMonsterId = (int)(Double)rootObject[ "boss_monster_id" ];
            }
            if( rootObject.ContainsKey( "total_missions" ) && rootObject["total_missions"] is Double ) {
                ret.TotalMissions = (int)(Double)rootObject[ "total_missions" ];
            }
			
			return ret;
		}
		
		/// <summary>
		/// Every key is written even when empty, so an empty Missions list becomes an empty
		/// ArrayList under missions. A null Missions throws in the foreach. Numbers go out as int
		/// or long boxes rather than Double.
		/// </summary>
		public override Hashtable ToObject ()
		{
			Hashtable rootObject = new Hashtable();
			
            rootObject.Add( "area_id", this.AreaId );
            rootObject.Add( "priority", this.Priority );
            rootObject.Add( "area_type", this.AreaType );
            rootObject.Add( "name", this.Name );
            ArrayList missionInfos = new ArrayList();
            foreach( MessageMissionInfo item in this.Missions ) {
                missionInfos.Add( item.ToObject() );
            }
            rootObject.Add( "missions", missionInfos );
            rootObject.Add( "limit", this.Limit );
            rootObject.Add( "event_type", this.EventType );
            rootObject.Add( "event_limit", this.EventLimit );
            rootObject.Add( "background_image", this.BackgroundImage );
            rootObject.Add( "boss_monster_id", this.BossMonsterId );
            rootObject.Add( "total_missions", this.TotalMissions );
			
			return rootObject;
		}
	}
}
