/*
 * Static helpers that read monster icon buttons from arrays of slot objects, sort monster lists,
 * and work out icon positions and comparison texts. The lookups come in two kinds. Those that use
 * GetComponentInChildren search the object and all its descendants. Those that use FindChild look
 * only at a direct child named MonsterIconButton(Clone), the name Unity gives a copy instantiated
 * from an object named MonsterIconButton. The list builders skip slots that have no icon button,
 * and several also skip buttons with no MonsterInfo, so they never add nulls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MonsterMenuUtility
{
	/// <summary>
	/// The icon grid is COL_NUM by ROW_NUM cells of ICON_SIZE pixels, so ICON_NUM_MAX is 361.
	/// </summary>
	public const int COL_NUM    = 19;
	public const int ROW_NUM    = 19;
	public const int ICON_SIZE  = 106;
	public const int ICON_NUM_MAX = COL_NUM * ROW_NUM;
	
	//---------------------------------------
	public static MonsterIconButton GetMonsterIconButton( GameObject obj )
	{
		if ( obj != null )
		{
			// Searches obj and its descendants; a null obj gives null.
			return obj.GetComponentInChildren<MonsterIconButton>();
		}
		else
		{
			return null;
		}
	}

	//---------------------------------------
	public static MonsterFriendIconButton GetMonsterFriendIconButton( GameObject obj )
	{
		if ( obj != null )
		{
			return obj.GetComponentInChildren<MonsterFriendIconButton>();
		}
		else
		{
			return null;
		}
	}
	
	
	//---------------------------------------
	public static List<MonsterIconButton> GetMonsterIconButtonList( GameObject[] objs )
	{
		List<MonsterIconButton> list = new List<MonsterIconButton>();
		foreach( GameObject obj in objs )
		{
			// Keeps buttons even when they carry no MonsterInfo; only slots with no button are
			// skipped.
			MonsterIconButton iconButton = obj.GetComponentInChildren<MonsterIconButton>();
			if ( iconButton != null )
			{
				list.Add( iconButton );
			}
		}
		return list;
	}
	
	
	//---------------------------------------
	public static void UpdateMonsterIconButtonFavorite( GameObject[] objs )
	{
		foreach( GameObject obj in objs )
		{
			MonsterIconButton iconButton = obj.GetComponentInChildren<MonsterIconButton>();
			// Redraws each button's favorite image from the IsFavorite flag of its MonsterInfo;
			// buttons without info are left alone.
			if ( iconButton != null && iconButton.MyMonsterInfo != null )
			{
				iconButton.Image.SetupFavoriteImage( iconButton.MyMonsterInfo.IsFavorite );
			}
		}
	}
	
	
	//---------------------------------------
	public static GameObject GetMonsterButton( GameObject obj )
	{
		if ( obj != null )
		{
			// Finds only a direct child with exactly this name, unlike the helpers that use
			// GetComponentInChildren.
			Transform tfm = obj.transform.FindChild("MonsterIconButton(Clone)");
			if ( tfm != null && tfm.gameObject != null )
			{
				return tfm.gameObject;
			}
		}
		return null;
	}
	
	
	//---------------------------------------
	public static List<GameObject> GetMonsterButtonList( GameObject[] objs )
	{
		List<GameObject> list = new List<GameObject>();
		foreach( GameObject obj in objs )
		{
			// Unlike the overloads that follow, this keeps a button even when it has no
			// MonsterInfo.
			Transform tfm = obj.transform.FindChild("MonsterIconButton(Clone)");
			if ( tfm != null && tfm.gameObject != null )
			{
				list.Add( tfm.gameObject );
			}
		}
		return list;
	}

	//---------------------------------------
	public static List<GameObject> GetMonsterButtonList( GameObject[] objs, int rarity )
	{
		List<GameObject> list = new List<GameObject>();
		foreach( GameObject obj in objs )
		{
			Transform tfm = obj.transform.FindChild("MonsterIconButton(Clone)");
			if ( tfm != null && tfm.gameObject != null )
			{
				MonsterIconButton iconButton = tfm.gameObject.GetComponent<MonsterIconButton>();
				if ( iconButton != null && iconButton.MyMonsterInfo != null )
				{
					// Keeps buttons whose rarity is at least the given value, so rarity 5 keeps 5
					// and above.
					if ( iconButton.MyMonsterInfo.Rarity >= rarity )
					{
						list.Add( tfm.gameObject );
					}			
				}
			}
		}
		return list;
	}

	//---------------------------------------
	public static List<GameObject> GetMonsterButtonWithMonsterInfoList( GameObject[] objs )
	{
		List<GameObject> list = new List<GameObject>();
		foreach( GameObject obj in objs )
		{
			Transform tfm = obj.transform.FindChild("MonsterIconButton(Clone)");
			if ( tfm != null && tfm.gameObject != null )
			{
				MonsterIconButton iconButton = tfm.gameObject.GetComponent<MonsterIconButton>();
				if ( iconButton != null && iconButton.MyMonsterInfo != null )
				{
					list.Add( tfm.gameObject );				
				}
			}
		}
		return list;
	}
	
	
	//---------------------------------------
	public static long GetMonsterUid( GameObject obj )
	{
		if ( obj != null )
		{
			MonsterIconButton button = obj.GetComponentInChildren<MonsterIconButton>();
			if ( button != null && button.MyMonsterInfo != null )
			{
				return button.MyMonsterInfo.Uid;
			}
		}
		// Returns -1 when obj is null, has no icon button, or its button carries no MonsterInfo.
		return -1;
	}

	
	//---------------------------------------
	public static List<long> GetMonsterUidList( GameObject[] objs )
	{
		List<long> list = new List<long>();
		foreach( GameObject obj in objs )
		{
			MonsterIconButton iconButton = obj.GetComponentInChildren<MonsterIconButton>();
			if ( iconButton != null && iconButton.MyMonsterInfo != null )
			{
				list.Add( iconButton.MyMonsterInfo.Uid );
			}
		}
		return list;
	}
	
	
	//---------------------------------------
	public static List<int> GetMonsterIdList( GameObject[] objs )
	{
		List<int> list = new List<int>();
		foreach( GameObject obj in objs )
		{
			MonsterIconButton iconButton = obj.GetComponentInChildren<MonsterIconButton>();
			if ( iconButton != null && iconButton.MyMonsterInfo != null )
			{
				list.Add( iconButton.MyMonsterInfo.Id );
			}
		}
		return list;
	}
	
	
	//---------------------------------------
	public static GameObject FindMonsterButton( ref int index, long uid, GameObject[] objs )
	{
		// count advances for every slot, empty ones included, so index is the position in objs. On
		// a miss, index is left unchanged and null is returned.
		int count = 0;
		foreach( GameObject obj in objs )
		{
			Transform tfm = obj.transform.FindChild("MonsterIconButton(Clone)");
			if ( tfm != null && tfm.gameObject != null )
			{
				MonsterIconButton iconButton = tfm.gameObject.GetComponent<MonsterIconButton>();
				if ( iconButton != null && iconButton.MyMonsterInfo != null && iconButton.MyMonsterInfo.Uid == uid )
				{
					index = count;
					return tfm.gameObject;
				}
			}
			++count;
		}
		
		return null;
	}
	
	
	//---------------------------------------
	public static bool FindTeamMember( GameObject[] objs )
	{
		foreach( GameObject obj in objs )
		{
			Transform tfm = obj.transform.FindChild("MonsterIconButton(Clone)");
			if ( tfm != null && tfm.gameObject != null )
			{
				MonsterIconButton iconButton = tfm.gameObject.GetComponent<MonsterIconButton>();
				if ( iconButton != null && iconButton.MyMonsterInfo != null )
				{
					// Returns true at the first shown monster that is a team member, and false if
					// none is found.
					if ( iconButton.MyMonsterInfo.TeamMember )
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}


	//---------------------------------------
	public static void Sort( List<MonsterInfo> list, int sortOrder )
	{
		// Each order sorts with its MonsterInfoComparer comparison, and then the whole list is
		// reversed, so the final order is the comparer's order backwards. A value with no case
		// here skips the sort but the list is still reversed.
		switch( sortOrder )
		{
		case MonsterMenuSortOrder.Attribute:
			list.Sort( MonsterInfoComparer.CompareByAttribute );
			break;
		case MonsterMenuSortOrder.AttackPoint:
			list.Sort( MonsterInfoComparer.CompareByAttackPoint );
			break;
		case MonsterMenuSortOrder.CreateDate:
			list.Sort( MonsterInfoComparer.CompareByCreateDate );
			break;
		case MonsterMenuSortOrder.Level:
			list.Sort( MonsterInfoComparer.CompareByLevel );
			break;
		case MonsterMenuSortOrder.Hp:
			list.Sort( MonsterInfoComparer.CompareByMaxHp );
			break;
		case MonsterMenuSortOrder.Rarity:
			list.Sort( MonsterInfoComparer.CompareByRarity );
			break;
		case MonsterMenuSortOrder.Cost:
			list.Sort( MonsterInfoComparer.CompareByCost );
			break;
		case MonsterMenuSortOrder.Species:
			list.Sort( MonsterInfoComparer.CompareBySpecies );
			break;
		case MonsterMenuSortOrder.AttackCoin:
			list.Sort( MonsterInfoComparer.CompareByAttackCoin );
			break;
		case MonsterMenuSortOrder.SkillName:
			list.Sort( MonsterInfoComparer.CompareBySkillName );
			break;
		case MonsterMenuSortOrder.Favoraite:
			list.Sort( MonsterInfoComparer.CompareByFavorite );
			break;
		}
		list.Reverse();
	}
	

	//---------------------------------------
	public static Vector2 LowerLeftPixel( int iconNo )
	{
		while( iconNo > ICON_NUM_MAX ) iconNo -= ICON_NUM_MAX;
		
		// Icon numbers start at 1, and larger ones wrap by ICON_NUM_MAX, so 362 acts as 1. For
		// icon 20, row = 19 / 19 = 1 and col = (20 - 19 - 1) % 19 = 0, which gives (0, 106);
		// adding ICON_SIZE to y makes it (0, 212).
		int row = (iconNo - 1) / COL_NUM;
		int col = (iconNo - (COL_NUM * row) - 1) % COL_NUM;
		Vector2 pos = new Vector2(col, row)*ICON_SIZE;
		pos.y += ICON_SIZE;
		
		return pos;
	}
	
	
	//---------------------------------------
	public static void SetColorPtText( SpriteText text, int prev, int now )
	{
		// Picks the down, up or even message by comparing prev with now, and inserts now as
		// formatted by CommonUtils.FormatNumber; prev 100 and now 120 uses $_MONSTER_ATK_UP2.
		string num = CommonUtils.FormatNumber(now);
		if ( prev > now )
		{
			text.Text = string.Format( StaticMessage.GetMessage("$_MONSTER_ATK_DOWN2"), num );
		}
		else if ( prev < now )
		{
			text.Text = string.Format( StaticMessage.GetMessage("$_MONSTER_ATK_UP2"), num );
		}
		else
		{
			text.Text = string.Format( StaticMessage.GetMessage("$_MONSTER_ATK_EVEN"), num );
		}
	}

	
	//---------------------------------------
	public static void SetColorPtText( SpriteText text, SpriteText arrow, int prev, int now )
	{
		// Makes the same choice as the overload above with different message keys. arrow may be
		// null, and it is emptied when the value is unchanged.
		string num = CommonUtils.FormatNumber(now);
		if ( prev > now )
		{
			text.Text = string.Format( StaticMessage.GetMessage("$_MONSTER_ATK_DOWN"), num );
			if ( arrow != null )
			{
				arrow.Text = StaticMessage.GetMessage("$_MONSTER_ARROW_DOWN");
			}
		}
		else if ( prev < now )
		{
			text.Text = string.Format( StaticMessage.GetMessage("$_MONSTER_ATK_UP"), num );
			if ( arrow != null )
			{
				arrow.Text = StaticMessage.GetMessage("$_MONSTER_ARROW_UP");
			}
		}
		else
		{
			text.Text = string.Format( StaticMessage.GetMessage("$_MONSTER_ATK_EVEN"), num );
			if ( arrow != null )
			{
				arrow.Text = string.Empty;
			}
		}
	}
	
}
