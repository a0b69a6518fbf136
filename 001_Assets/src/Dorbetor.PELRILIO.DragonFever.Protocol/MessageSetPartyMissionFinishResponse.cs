/*
 * Models the server's reply to set_party_mission_finish and converts it between typed properties
 * and a Hashtable. It follows the same pattern as MessageSetMissionFinishResponse. It drops the
 * area and monster completion rewards, the next area name and the ranking info, and adds a panel
 * number and panel status. FromObject starts from the parameterless constructor's defaults and
 * overwrites a field only when its key exists with the expected type. ToObject always writes all
 * eleven keys.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// パー共ターンマルチミッション完了
	public class MessageSetPartyMissionFinishResponse : BaseMessage
	{
		/// <summary>
		/// Lists start empty rather than null because FromObject appends into them and ToObject
		/// enumerates them.
		/// </summary>
		public MessageSetPartyMissionFinishResponse()
		{
			Result				  			= 0;
			GetMonsters						= new List<MessageMissionGetMonsterInfo>();
			GetBonusMonsters				= new List<MessageMissionGetMonsterInfo>();
			GetResources					= new List<MessageResourceInfo>();
			AddExp							= 0;
			AddRank							= 0;
			AddFriendMax					= 0;
			ResultBits						= 0;
			FeverSec						= 0;
			PanelNo							= 0;
			PanelStatus						= 0;
		}
		
		/// <summary>
		/// The lists are kept by reference, and null for any of them makes ToObject throw.
		/// </summary>
		public MessageSetPartyMissionFinishResponse( int result, 
											    List<MessageMissionGetMonsterInfo> getMonsters, 
											    List<MessageMissionGetMonsterInfo> getBonusMonsters, 
											    List<MessageResourceInfo> getResources, 
											    int addExp, 
											    int addRank, 
											    int addFriendMax, 
											    int resultBits,
											    int feverSec,
											    int panelNo,
											    int panelStatus)
		{
			Result							= result;
			GetMonsters						= getMonsters;
			GetBonusMonsters				= getBonusMonsters;
			GetResources					= getResources;
			AddExp							= addExp;
			AddRank							= addRank;
			AddFriendMax					= addFriendMax;
			ResultBits						= resultBits;
			FeverSec						= feverSec;
			PanelNo							= panelNo;
			PanelStatus						= panelStatus;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_party_mission_finish";
			}
		}
	
		// 結果
		public override int Result { get; set; }
	
		// モンスター獲得抽選結果(複数)
		public List<MessageMissionGetMonsterInfo> GetMonsters { get; set; }
		
		// ボーナスモンスター獲得抽選結果(複数)
		public List<MessageMissionGetMonsterInfo> GetBonusMonsters { get; set; }

		// ミッション報酬アイテム（複数)
		public List<MessageResourceInfo> GetResources { get; set; }
				
		// 経験値加算数
		public int AddExp { get; set; }

		// エアプレイヤーランク加算数
		public int AddRank { get; set; }
				
		// friend max加算数
		public int AddFriendMax { get; set; }

		// 結果の情報
		public int ResultBits { get; set; }

		// フィーバー秒数
		public int FeverSec { get; set; }

		// パネル番号
		public int PanelNo { get; set; }
		
		// パネル状態（0：ターン消費で開放　1：ターンなし）
		public int PanelStatus { get; set; }

		// データクラスから生成
		public static MessageSetPartyMissionFinishResponse FromObject( Hashtable rootObject )
		{
			MessageSetPartyMissionFinishResponse response = new MessageSetPartyMissionFinishResponse();
			
			// Only double values are read, and the cast truncates, so 1.0 gives 1; a missing or
			// mistyped result stays 0.
			if ( rootObject.ContainsKey( "result" ) && rootObject[ "result" ] is double )
			{
				response.Result = (int)(double)rootObject[ "result" ];
			}
			if( rootObject.ContainsKey( "get_monsters" ) )
			{
				ArrayList getMonstersList = rootObject[ "get_monsters" ] as ArrayList;
				if( getMonstersList != null )
				{
					foreach( object getMonstersObject in getMonstersList )
					{
						// Elements that are not Hashtables are skipped, so malformed entries
						// shrink the list instead of failing the parse.
						Hashtable getMonstersRootObject = getMonstersObject as Hashtable;
						if( getMonstersRootObject != null )
						{
							response.GetMonsters.Add( MessageMissionGetMonsterInfo.FromObject( getMonstersRootObject ) );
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
						Hashtable getBonusMonstersRootObject = getBonusMonstersObject as Hashtable;
						if( getBonusMonstersRootObject != null )
						{
							response.GetBonusMonsters.Add( MessageMissionGetMonsterInfo.FromObject( getBonusMonstersRootObject ) );
						}
					}
				}
			}
			if( rootObject.ContainsKey( "get_resources" ) )
			{
				ArrayList getResourcesList = rootObject[ "get_resources" ] as ArrayList;
				if( getResourcesList != null )
				{
					foreach( object getResourcesObject in getResourcesList )
					{
						Hashtable getResourcesRootObject = getResourcesObject as Hashtable;
						if( getResourcesRootObject != null )
						{
							response.GetResources.Add( MessageResourceInfo.FromObject( getResourcesRootObject ) );
						}
					}
				}
			}
			if ( rootObject.ContainsKey( "add_exp" ) && rootObject[ "add_exp" ] is double )
			{
				response.AddExp = (int)(double)rootObject[ "add_exp" ];
			}
			if ( rootObject.ContainsKey( "add_rank" ) && rootObject[ "add_rank" ] is double )
			{
				response.AddRank = (int)(double)rootObject[ "add_rank" ];
			}
			if ( rootObject.ContainsKey( "add_friend_max" ) && rootObject[ "add_friend_max" ] is double )
			{
				response.AddFriendMax = (int)(double)rootObject[ "add_friend_max" ];
			}
			if ( rootObject.ContainsKey( "result_bits" ) && rootObject[ "result_bits" ] is double )
			{
				response.ResultBits = (int)(double)rootObject[ "result_bits" ];
			}
			// FeverSec is truncated toward zero, so 12.5 seconds becomes 12.
			if ( rootObject.ContainsKey( "fever_sec" ) && rootObject[ "fever_sec" ] is double )
			{
				response.FeverSec = (int)(double)rootObject[ "fever_sec" ];
			}
			// PanelNo and PanelStatus are copied without validation, so a status outside 0 and 1
			// is kept as sent.
			if ( rootObject.ContainsKey( "panel_no" ) && rootObject[ "panel_no" ] is double )
			{
				response.PanelNo = (int)(double)rootObject[ "panel_no" ];
			}
			if ( rootObject.ContainsKey( "panel_status" ) && rootObject[ "panel_status" ] is double )
			{
				response.PanelStatus = (int)(double)rootObject[ "panel_status" ];
			}
			
			return response;
		}
		
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
		
			// All numbers are added as boxed int, not double. A direct ToObject-to-FromObject call
			// would therefore leave every numeric field at 0; the numbers must first be turned
			// into doubles by a serializer round trip.
			rootObject.Add( "result", Result );
			// Each list key is written even when its list is empty.
			ArrayList getMonstersList = new ArrayList();
			foreach( MessageMissionGetMonsterInfo getMonsters in GetMonsters )
			{
				getMonstersList.Add( getMonsters.ToObject() );
			}
			rootObject.Add( "get_monsters", getMonstersList );
			ArrayList getBonusMonstersList = new ArrayList();
			foreach( MessageMissionGetMonsterInfo getBonusMonsters in GetBonusMonsters )
			{
				getBonusMonstersList.Add( getBonusMonsters.ToObject() );
			}
			rootObject.Add( "get_bonus_monsters", getBonusMonstersList );
			ArrayList getResourcesList = new ArrayList();
			foreach( MessageResourceInfo getResources in GetResources )
			{
				getResourcesList.Add( getResources.ToObject() );
			}
			rootObject.Add( "get_resources", getResourcesList );
			rootObject.Add( "add_exp", AddExp );
			rootObject.Add( "add_rank", AddRank );
			rootObject.Add( "add_friend_max", AddFriendMax );
			rootObject.Add( "result_bits", ResultBits );
			rootObject.Add( "fever_sec", FeverSec );
			rootObject.Add( "panel_no", PanelNo );
			rootObject.Add( "panel_status", PanelStatus );
			
			return rootObject;
		}
	}
}
