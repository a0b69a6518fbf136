/*
 * Carries the client's report at the end of a party mission and converts it to and from a
 * Hashtable. The parameterless constructor sets empty defaults, and FromObject fills them only
 * from keys whose values have the expected type. ToObject writes every property back under its
 * snake_case key, expanding the reward and mission-item lists through their element types'
 * ToObject. It shares the name set_party_mission_finish with MessageSetPartyMissionFinishResponse.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	// パー共ターンマルチミッション完了
	public class MessageSetPartyMissionFinishRequest : BaseMessage
	{
		public MessageSetPartyMissionFinishRequest()
		{
			Certify					= string.Empty;
			FinishType				= 0;
			GetResources			= new List<MessageResourceInfo>();
			GetMissionItems			= new List<MessageMissionItemInfo>();
			UseSkill				= 0;
			DefeatMonsterNum		= 0;
			ClearTime				= 0;
			LastRoundNo				= 0;
		}
		
		/// <summary>
		/// Keeps the caller's lists by reference; a null list here makes ToObject throw during
		/// enumeration.
		/// </summary>
		public MessageSetPartyMissionFinishRequest( string certify ,
													int finishType,
													List<MessageResourceInfo> getResources,
													List<MessageMissionItemInfo> getMissionItems,
													int useSkill,
													int defeatMonsterNum,
													int clearTime,
													int lastRoundNo)
		{
			Certify				= certify;
			FinishType			= finishType;
			GetResources		= getResources;
			GetMissionItems		= getMissionItems;
			UseSkill			= useSkill;
			DefeatMonsterNum	= defeatMonsterNum;
			ClearTime			= clearTime;
			LastRoundNo			= lastRoundNo;
		}
		
		public override string MessageName
		{
			get
			{
				return "set_party_mission_finish";
			}
		}
	
		// 送信確認文字
		public string Certify { get; set; }

		// 終了要因(0：終了 1：デスによる終了)　
		public int FinishType { get; set; }

		// ミッション報酬アイテム（バトルで獲得分・複数)
		public List<MessageResourceInfo> GetResources { get; set; }

		// 獲得したミッション専用アイテム
		public List<MessageMissionItemInfo> GetMissionItems { get; set; }

		// 使用したスキル
		public int UseSkill { get; set; }

		// 倒した敵の数
		public int DefeatMonsterNum { get; set; }

		// クリア時間 (ms)
		public int ClearTime { get; set; }

		// 最終ラウンド番号( クリアした際にはモンスターを全滅させた際の情報)
		public int LastRoundNo { get; set; }

		// データクラスから生成
		public static MessageSetPartyMissionFinishRequest FromObject( Hashtable rootObject )
		{
			MessageSetPartyMissionFinishRequest request = new MessageSetPartyMissionFinishRequest();
			
			// Certify is replaced only by a string value; any other type leaves the empty string.
			if ( rootObject.ContainsKey( "certify" ) && rootObject[ "certify" ] is string )
			{
				request.Certify = (string)rootObject[ "certify" ];
			}
			// FinishType is copied without a range check, so values other than the documented 0
			// and 1 pass through unchanged.
			if ( rootObject.ContainsKey( "finish_type" ) && rootObject[ "finish_type" ] is double )
			{
				request.FinishType = (int)(double)rootObject[ "finish_type" ];
			}
			if( rootObject.ContainsKey( "get_resources" ) )
			{
				ArrayList getResourcesList = rootObject[ "get_resources" ] as ArrayList;
				if( getResourcesList != null )
				{
					foreach( object getResourcesObject in getResourcesList )
					{
						// Elements that are not Hashtables are dropped silently, so a malformed
						// entry shortens the list instead of failing the parse.
						Hashtable getResourcesRootObject = getResourcesObject as Hashtable;
						if( getResourcesRootObject != null )
						{
							request.GetResources.Add( MessageResourceInfo.FromObject( getResourcesRootObject ) );
						}
					}
				}
			}
			if( rootObject.ContainsKey( "get_mission_items" ) )
			{
				ArrayList getMissionItemsList = rootObject[ "get_mission_items" ] as ArrayList;
				if( getMissionItemsList != null )
				{
					foreach( object getMissionItemsObject in getMissionItemsList )
					{
						Hashtable getMissionItemsRootObject = getMissionItemsObject as Hashtable;
						if( getMissionItemsRootObject != null )
						{
							request.GetMissionItems.Add( MessageMissionItemInfo.FromObject( getMissionItemsRootObject ) );
						}
					}
				}
			}
			if ( rootObject.ContainsKey( "use_skill" ) && rootObject[ "use_skill" ] is double )
			{
				request.UseSkill = (int)(double)rootObject[ "use_skill" ];
			}
			if ( rootObject.ContainsKey( "defeat_monster_num" ) && rootObject[ "defeat_monster_num" ] is double )
			{
				request.DefeatMonsterNum = (int)(double)rootObject[ "defeat_monster_num" ];
			}
			// ClearTime arrives as a double count of milliseconds and is truncated, so 65432.9
			// becomes 65432. An int holds at most 2147483647 ms, roughly 24.8 days.
			if ( rootObject.ContainsKey( "clear_time" ) && rootObject[ "clear_time" ] is double )
			{
				request.ClearTime = (int)(double)rootObject[ "clear_time" ];
			}
			if ( rootObject.ContainsKey( "last_round_no" ) && rootObject[ "last_round_no" ] is double )
			{
				request.LastRoundNo = (int)(double)rootObject[ "last_round_no" ];
			}
			
			return request;
		}
		
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
		
			// Integers are boxed as int in this table, so it needs a trip through a serializer
			// that yields doubles before FromObject can parse it.
			rootObject.Add( "certify", Certify );
			rootObject.Add( "finish_type", FinishType );
			// Both lists are always written, and empty ones appear as empty ArrayLists.
			ArrayList getResourcesList = new ArrayList();
			foreach( MessageResourceInfo getResources in GetResources )
			{
				getResourcesList.Add( getResources.ToObject() );
			}
			rootObject.Add( "get_resources", getResourcesList );
			ArrayList getMissionItemsList = new ArrayList();
			foreach( MessageMissionItemInfo getMissionItems in GetMissionItems )
			{
				getMissionItemsList.Add( getMissionItems.ToObject() );
			}
			rootObject.Add( "get_mission_items", getMissionItemsList );
			rootObject.Add( "use_skill", UseSkill );
			rootObject.Add( "defeat_monster_num", DefeatMonsterNum );
			rootObject.Add( "clear_time", ClearTime );
			rootObject.Add( "last_round_no", LastRoundNo );
			
			return rootObject;
		}
	}
}
