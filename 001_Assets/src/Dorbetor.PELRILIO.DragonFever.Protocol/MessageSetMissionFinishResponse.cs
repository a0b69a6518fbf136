/*
 * Holds the server's reply to a finished mission and converts it between a Hashtable tree and
 * typed properties. FromObject starts from the empty object built by the parameterless
 * constructor. It overwrites a property only when its key is present with the expected runtime
 * type, so absent or mistyped entries keep 0, an empty string or an empty list. ToObject goes the
 * other way: it writes every property under the same snake_case keys and turns each list element
 * into its own Hashtable through that element type's ToObject. MessageName identifies the message
 * as set_mission_finish.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// ミッション完了
	public class MessageSetMissionFinishResponse : BaseMessage
	{
		/// <summary>
		/// Gives every list a fresh empty instance, so a default-built response never holds a null
		/// list. FromObject depends on this because it appends to these lists rather than assigning
		/// new ones.
		/// </summary>
		public MessageSetMissionFinishResponse()
		{
			Result				  			= 0;
			GetMonsters						= new List<MessageMissionGetMonsterInfo>();
			GetBonusMonsters				= new List<MessageMissionGetMonsterInfo>();
			GetResources					= new List<MessageResourceInfo>();
			GetAreaCompleteResources		= new List<MessageResourceInfo>();
			GetMonsterCompleteResources		= new List<MessageResourceInfo>();
			AddExp							= 0;
			AddRank							= 0;
			AddFriendMax					= 0;
			NextAreaName					= string.Empty;
			ResultBits						= 0;
			FeverSec						= 0;
			RankInfo						= new List<MessageRankingEventInfo>();
		}
		
		/// <summary>
		/// Stores the given lists by reference without copying them, so later changes by the caller
		/// show through. Passing null for any list makes ToObject throw when it enumerates that
		/// list.
		/// </summary>
		public MessageSetMissionFinishResponse( int result, 
											    List<MessageMissionGetMonsterInfo> getMonsters, 
											    List<MessageMissionGetMonsterInfo> getBonusMonsters, 
											    List<MessageResourceInfo> getResources, 
											    List<MessageResourceInfo> getAreaCompleteResources, 
											    List<MessageResourceInfo> getMonsterCompleteResources, 
											    int addExp, 
											    int addRank, 
											    int addFriendMax, 
											    string nextAreaName, 
											    int resultBits,
											    int feverSec,
											    List<MessageRankingEventInfo> rankInfo)
		{
			Result							= result;
			GetMonsters						= getMonsters;
			GetBonusMonsters				= getBonusMonsters;
			GetResources					= getResources;
			GetAreaCompleteResources		= getAreaCompleteResources;
			GetMonsterCompleteResources		= getMonsterCompleteResources;
			AddExp							= addExp;
			AddRank							= addRank;
			AddFriendMax					= addFriendMax;
			NextAreaName					= nextAreaName;
			ResultBits						= resultBits;
			FeverSec						= feverSec;
			RankInfo						= rankInfo;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_mission_finish";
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
		
		// エリアクリア報酬アイテム（複数)
		public List<MessageResourceInfo> GetAreaCompleteResources { get; set; }
		
		// モンスター図鑑コンプ報酬アイテム（複数)
		public List<MessageResourceInfo> GetMonsterCompleteResources { get; set; }
				
		// 経験値加算数
		public int AddExp { get; set; }
		
		// エアプレイヤーランク加算数
		public int AddRank { get; set; }
		
		// friend max加算数
		public int AddFriendMax { get; set; }
		
		// 次のエリア名
		public string NextAreaName { get; set; }

		// 結果の情報
		public int ResultBits { get; set; }

		// フィーバー秒数
		public int FeverSec { get; set; }

		// ランキングイベント情報
		public List<MessageRankingEventInfo> RankInfo { get; set; }

		// データクラスから生成
		public static MessageSetMissionFinishResponse FromObject( Hashtable rootObject )
		{
			// Starting from defaults means a reply that omits a key still yields a usable object
			// instead of null properties.
			MessageSetMissionFinishResponse response = new MessageSetMissionFinishResponse();
			
			// Numbers are read only when boxed as double, and the cast truncates toward zero: 3.0
			// becomes 3 and 2.9 becomes 2. A number boxed as int or long fails the test and the
			// field stays 0.
			if ( rootObject.ContainsKey( "result" ) && rootObject[ "result" ] is double )
			{
				response.Result = (int)(double)rootObject[ "result" ];
			}
			if( rootObject.ContainsKey( "get_monsters" ) )
			{
				// A value that is not an ArrayList, such as null or a single object, is treated as
				// if the key were absent, and the list stays empty.
				ArrayList getMonstersList = rootObject[ "get_monsters" ] as ArrayList;
				if( getMonstersList != null )
				{
					foreach( object getMonstersObject in getMonstersList )
					{
						// Elements that are not Hashtables are skipped without error, so the list
						// can end up shorter than the array received. For example, an array of a
						// table, the number 5 and another table yields two entries.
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
			// Area-complete and monster-complete rewards use the same element type as the mission
			// rewards, but each is kept in its own list and they are never merged.
			if( rootObject.ContainsKey( "get_area_complete_resources" ) )
			{
				ArrayList getAreaCompleteResourcesList = rootObject[ "get_area_complete_resources" ] as ArrayList;
				if( getAreaCompleteResourcesList != null )
				{
					foreach( object getAreaCompleteResourcesObject in getAreaCompleteResourcesList )
					{
						Hashtable getAreaCompleteResourcesRootObject = getAreaCompleteResourcesObject as Hashtable;
						if( getAreaCompleteResourcesRootObject != null )
						{
							response.GetAreaCompleteResources.Add( MessageResourceInfo.FromObject( getAreaCompleteResourcesRootObject ) );
						}
					}
				}
			}
			if( rootObject.ContainsKey( "get_monster_complete_resources" ) )
			{
				ArrayList getMonsterCompleteResourcesList = rootObject[ "get_monster_complete_resources" ] as ArrayList;
				if( getMonsterCompleteResourcesList != null )
				{
					foreach( object getMonsterCompleteResourcesObject in getMonsterCompleteResourcesList )
					{
						Hashtable getMonsterCompleteResourcesRootObject = getMonsterCompleteResourcesObject as Hashtable;
						if( getMonsterCompleteResourcesRootObject != null )
						{
							response.GetMonsterCompleteResources.Add( MessageResourceInfo.FromObject( getMonsterCompleteResourcesRootObject ) );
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
			// The area name is taken only when it is a string; otherwise it remains the empty
			// string set by the constructor, never null.
			if ( rootObject.ContainsKey( "next_area_name" ) && rootObject[ "next_area_name" ] is string )
			{
				response.NextAreaName = (string)rootObject[ "next_area_name" ];
			}
			if ( rootObject.ContainsKey( "result_bits" ) && rootObject[ "result_bits" ] is double )
			{
				// ResultBits is copied as a plain integer, and this method does not interpret
				// individual bits.
				response.ResultBits = (int)(double)rootObject[ "result_bits" ];
			}
			if ( rootObject.ContainsKey( "fever_sec" ) && rootObject[ "fever_sec" ] is double )
			{
				response.FeverSec = (int)(double)rootObject[ "fever_sec" ];
			}
			// Ranking entries are parsed last, with the same rules as the other lists: a
			// non-ArrayList value is ignored and non-Hashtable elements are dropped.
			if( rootObject.ContainsKey( "rank_info" ) )
			{
				ArrayList rankInfoList = rootObject[ "rank_info" ] as ArrayList;
				if( rankInfoList != null )
				{
					foreach( object rankInfoObject in rankInfoList )
					{
						Hashtable rankInfoRootObject = rankInfoObject as Hashtable;
						if( rankInfoRootObject != null )
						{
							response.RankInfo.Add( MessageRankingEventInfo.FromObject( rankInfoRootObject ) );
						}
					}
				}
			}
			
			return response;
		}
		
		public override Hashtable ToObject()
		{
			// Every key below is distinct, so Hashtable.Add never meets a duplicate here; adding
			// the same key twice would throw ArgumentException.
			Hashtable rootObject = new Hashtable();
		
			// Numbers go in as boxed int, while FromObject accepts only double. A table produced
			// here must therefore pass through a serializer and parser that turn numbers into
			// double before FromObject can read it back.
			rootObject.Add( "result", Result );
			// Every list is written even when empty, as an empty ArrayList, so the receiver always
			// finds each list key.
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
			ArrayList getAreaCompleteResourcesList = new ArrayList();
			foreach( MessageResourceInfo getAreaCompleteResources in GetAreaCompleteResources )
			{
				getAreaCompleteResourcesList.Add( getAreaCompleteResources.ToObject() );
			}
			rootObject.Add( "get_area_complete_resources", getAreaCompleteResourcesList );
			ArrayList getMonsterCompleteResourcesList = new ArrayList();
			foreach( MessageResourceInfo getMonsterCompleteResources in GetMonsterCompleteResources )
			{
				getMonsterCompleteResourcesList.Add( getMonsterCompleteResources.ToObject() );
			}
			rootObject.Add( "get_monster_complete_resources", getMonsterCompleteResourcesList );
			rootObject.Add( "add_exp", AddExp );
			rootObject.Add( "add_rank", AddRank );
			rootObject.Add( "add_friend_max", AddFriendMax );
			// NextAreaName is written as is, so if the constructor was given null, the stored
			// value is null.
			rootObject.Add( "next_area_name", NextAreaName );
			rootObject.Add( "result_bits", ResultBits );
			rootObject.Add( "fever_sec", FeverSec );
			ArrayList rankInfoList = new ArrayList();
			foreach( MessageRankingEventInfo rankInfo in RankInfo )
			{
				rankInfoList.Add( rankInfo.ToObject() );
			}
			rootObject.Add( "rank_info", rankInfoList );
			
			return rootObject;
		}
	}
}
