/*
 * Holds the server's answer to opening a party-mission panel: the result, the panel state and
 * name, bonus items and monsters, and added time. FromObject fills a default-built instance,
 * replacing a value only when its key exists with the expected type and skipping list elements
 * that are not Hashtables. ToObject writes all six keys back, expanding each list element through
 * its own ToObject. Bonus monsters use MessageMonsterInfo here, whereas the finish responses use
 * MessageMissionGetMonsterInfo.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// パパーティターンマルチ ぱネル解放
	public class MessageSetPartyMissionPanelResponse : BaseMessage
	{
		/// <summary>
		/// Name starts as an empty string and both lists as empty lists, so a parsed reply with
		/// missing keys has no nulls.
		/// </summary>
		public MessageSetPartyMissionPanelResponse()
		{
			Result				  			= 0;
			Status							= 0;
			Name							= string.Empty;
			GetBonusItems 					= new List<MessageResourceInfo>();
			GetBonusMonsters				= new List<MessageMonsterInfo>();
			AddTime							= 0;
		}
		
		/// <summary>
		/// Lists are stored by reference, and null makes ToObject throw.
		/// </summary>
		public MessageSetPartyMissionPanelResponse( int result, 
											    int status, 
											    string name,
											    List<MessageResourceInfo> getBonusItems,
											    List<MessageMonsterInfo> getBonusMonsters, 
											    int addTime)
		{
			Result				  			= result;
			Status							= status;
			Name							= name;
			GetBonusItems 					= getBonusItems;
			GetBonusMonsters				= getBonusMonsters;
			AddTime							= addTime;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_party_mission_panel";
			}
		}
	
		// 結果
		public override int Result { get; set; }
	
		// パネル状態（0:未オープン 1:オープン済み)
		public int Status { get; set; }
		
		// パネル名
		public string Name { get; set; }
		
		// ボーナスアイテム
		public List<MessageResourceInfo> GetBonusItems { get; set; }
				
		// ボーナスモンスター
		public List<MessageMonsterInfo> GetBonusMonsters { get; set; }

		// 追加時間
		public int AddTime { get; set; }

		// データクラスから生成
		public static MessageSetPartyMissionPanelResponse FromObject( Hashtable rootObject )
		{
			MessageSetPartyMissionPanelResponse response = new MessageSetPartyMissionPanelResponse();
			
			if ( rootObject.ContainsKey( "result" ) && rootObject[ "result" ] is double )
			{
				response.Result = (int)(double)rootObject[ "result" ];
			}
			if ( rootObject.ContainsKey( "status" ) && rootObject[ "status" ] is double )
			{
				response.Status = (int)(double)rootObject[ "status" ];
			}
			// A non-string name leaves the empty string in place.
			if ( rootObject.ContainsKey( "name" ) && rootObject[ "name" ] is string )
			{
				response.Name = (string)rootObject[ "name" ];
			}
			if( rootObject.ContainsKey( "get_bonus_items" ) )
			{
				ArrayList getBonusItemsList = rootObject[ "get_bonus_items" ] as ArrayList;
				if( getBonusItemsList != null )
				{
					foreach( object getBonusItemsObject in getBonusItemsList )
					{
						Hashtable getBonusItemsRootObject = getBonusItemsObject as Hashtable;
						if( getBonusItemsRootObject != null )
						{
							response.GetBonusItems.Add( MessageResourceInfo.FromObject( getBonusItemsRootObject ) );
						}
					}
				}
			}
			if( rootObject.ContainsKey( "get_bonus_monsters" ) )
			{
				ArrayList getBonusMonstersList = rootObject[ "get_bonus_monsters" ] as ArrayList;
				if( getBonusMonstersList != null )
				{
					foreach( object getBonusMonstersObject in getBonusMonstersList )
					{
						// Entries that are not Hashtables are dropped, so the monster list may be
						// shorter than the array received.
						Hashtable getBonusMonstersRootObject = getBonusMonstersObject as Hashtable;
						if( getBonusMonstersRootObject != null )
						{
							response.GetBonusMonsters.Add( MessageMonsterInfo.FromObject( getBonusMonstersRootObject ) );
						}
					}
				}
			}
			// AddTime is truncated from double, so 30.9 gives 30.
			if ( rootObject.ContainsKey( "add_time" ) && rootObject[ "add_time" ] is double )
			{
				response.AddTime = (int)(double)rootObject[ "add_time" ];
			}
			
			return response;
		}
		
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
		
			// Result, Status and AddTime are boxed as int, so FromObject, which needs doubles,
			// cannot read them straight back.
			rootObject.Add( "result", Result );
			rootObject.Add( "status", Status );
			rootObject.Add( "name", Name );
			ArrayList getBonusItemsList = new ArrayList();
			foreach( MessageResourceInfo getBonusItems in GetBonusItems )
			{
				getBonusItemsList.Add( getBonusItems.ToObject() );
			}
			rootObject.Add( "get_bonus_items", getBonusItemsList );
			ArrayList getBonusMonstersList = new ArrayList();
			foreach( MessageMonsterInfo getBonusMonsters in GetBonusMonsters )
			{
				getBonusMonstersList.Add( getBonusMonsters.ToObject() );
			}
			rootObject.Add( "get_bonus_monsters", getBonusMonstersList );
			rootObject.Add( "add_time", AddTime );
			
			return rootObject;
		}
	}
}
