/*
 * Keeps a two-way mapping between reserve panel slots and monsters for a monster menu, and ties
 * its sort, tidy, page and rarity buttons to overridable hooks. panelStatus maps a slot index to
 * the MonsterInfo shown there, and uidToPanelIndex maps each monster Uid back to that slot. Every
 * method here changes both maps together so they stay inverse to each other. A subclass fills them
 * with UpdatePanelStatus and later changes them through the override, insert, remove and drag-drop
 * methods. It reacts to the button handlers through ReservePageSorted, ReservePageChanged and
 * RareSelectChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class MonsterMenuBase : MenuBase
{

	protected Dictionary<int, MonsterInfo> panelStatus = new Dictionary<int, MonsterInfo>();
	protected Dictionary<long, int>         uidToPanelIndex = new Dictionary<long, int>();

	/// <summary>
	/// One-based page number; OnNextButton and OnPrevButton keep it within 1 to MaxPage.
	/// </summary>
	public int  CurrentPage{get;set;}
	public int  MaxPage{get;set;}
	/// <summary>
	/// Number of slots on one page; GetPanelIndexFromObject multiplies the zero-based page by it.
	/// </summary>
	public int  ReservePosNum{get;set;}
	public int  SortOrder{get;set;}
	public bool RareSelectable{get;set;}
	
	
	//----------------------------------
	// 所持タブのパネル状態更新
	protected void UpdatePanelStatus( List<MonsterInfo> list )
	{
		// Slots are numbered 0, 1, 2 and so on in list order, so the list order becomes the panel
		// order; a Uid that appears twice in list makes Add throw.
		int index = 0;
		panelStatus.Clear();
		uidToPanelIndex.Clear();
		foreach( MonsterInfo info in list )
		{
			panelStatus.Add( index, info);
			uidToPanelIndex.Add(info.Uid, index);
			++index;
		}
	}
	
	
	//----------------------------------
	// パネル状態上書き
	protected void OverridePanelStatus( List<MonsterInfo> list )
	{
		foreach( MonsterInfo info in list )
		{
			// Replaces the info in the slot that already holds the same Uid and keeps its
			// position; monsters with no slot are ignored here.
			if ( uidToPanelIndex.ContainsKey(info.Uid) )
			{
				int panelIndex = uidToPanelIndex[info.Uid];
				panelStatus[panelIndex] = info;
			}
		}
	}

	
	//----------------------------------
	// パネル状態上書き(見つからない場合はaddListに追加する)
	protected void OverridePanelStatus( List<MonsterInfo> list,  List<MonsterInfo> addList )
	{
		foreach( MonsterInfo info in list )
		{
			if ( uidToPanelIndex.ContainsKey(info.Uid) )
			{
				int panelIndex = uidToPanelIndex[info.Uid];
				panelStatus[panelIndex] = info;
			}
			else
			{
				// Monsters without a slot go back to the caller through addList, which this method
				// only appends to.
				addList.Add( info );
			}
		}
	}
	
	
	//----------------------------------
	// パネル状態挿入
	protected int InsertPanelStatus( MonsterInfo info )
	{
		int index = 0;
		// Finds the lowest slot index not in use, so gaps left by removals are filled first; with
		// slots 0, 1 and 3 taken it returns 2. The Uid must not already have a slot, or Add
		// throws.
		while( true )
		{
			if ( uidToPanelIndex.ContainsValue(index) == false )
				break;
			++index;
		}

		uidToPanelIndex.Add(info.Uid, index);
		panelStatus.Add( index, info );
		
		return index;
	}	
	
	
	//----------------------------------
	protected void RemovePanelStatue( MonsterInfo monster )
	{
		// Unknown monsters are ignored; removal leaves a gap in the slot numbering that
		// InsertPanelStatus can later fill.
		if ( uidToPanelIndex.ContainsKey(monster.Uid) )
		{
			int panelIndex = uidToPanelIndex[monster.Uid];
			uidToPanelIndex.Remove(monster.Uid);
			panelStatus.Remove( panelIndex );
		}
	}

	
	//----------------------------------
	public virtual void SetDragDropObjectToReserve( GameObject source, GameObject dragdrop )
	{
		// With both objects given, source's monster must already have a slot, because its Uid is
		// read with the indexer.
		if ( source != null && dragdrop != null )
		{
			MonsterIconButton target = dragdrop.GetComponent<MonsterIconButton>();
			MonsterIconButton swap = source.GetComponent<MonsterIconButton>();
			if ( uidToPanelIndex.ContainsKey(target.MyMonsterInfo.Uid) )
			{
				// target monster is in reserve panel
				int index = uidToPanelIndex[target.MyMonsterInfo.Uid];
				int swapIndex = uidToPanelIndex[swap.MyMonsterInfo.Uid];
				// Both monsters have slots, so their slots are exchanged in both maps: if source's
				// monster sat in slot 2 and dragdrop's in slot 5, dragdrop's ends in 2 and
				// source's in 5.
				MonsterInfo tmp = panelStatus[swapIndex];
				
				panelStatus[swapIndex] = panelStatus[index];
				panelStatus[index] = tmp;
				
				uidToPanelIndex[target.MyMonsterInfo.Uid] = swapIndex;
				uidToPanelIndex[swap.MyMonsterInfo.Uid] = index;
			}
			else
			{
				// target monster is not in resreve panel
				int index = uidToPanelIndex[swap.MyMonsterInfo.Uid];
				
				// dragdrop's monster takes over source's slot, and source's monster loses its slot
				// entirely.
				uidToPanelIndex.Remove(swap.MyMonsterInfo.Uid);
				panelStatus[index] = target.MyMonsterInfo;
				uidToPanelIndex.Add(target.MyMonsterInfo.Uid, index);
			}
		}
		else
		{
			MonsterIconButton target = dragdrop.GetComponent<MonsterIconButton>();
			if ( uidToPanelIndex.ContainsKey(target.MyMonsterInfo.Uid) )
			{
				// With no source, the slot comes from the name of dragdrop's parent object, and
				// the monster moves there from its old slot; Add throws if another monster already
				// holds that slot.
				int index = GetPanelIndexFromObject( dragdrop.transform.parent.gameObject );
				int oldIndex = uidToPanelIndex[target.MyMonsterInfo.Uid];
				
				panelStatus.Remove( oldIndex );
				uidToPanelIndex[target.MyMonsterInfo.Uid] = index;
				panelStatus.Add(index, target.MyMonsterInfo);
			}
			else
			{
				// A monster not yet in the reserve gets the slot named by its parent, and the same
				// empty-slot rule applies.
				int index = GetPanelIndexFromObject( dragdrop.transform.parent.gameObject );
				uidToPanelIndex.Add(target.MyMonsterInfo.Uid, index );
				panelStatus.Add(index, target.MyMonsterInfo);
			}
		}
	}
	
	public virtual void SetDragDropObjectToTarget( GameObject source, GameObject dragdrop )
	{
		if ( source != null && dragdrop != null )
		{
			MonsterIconButton target = dragdrop.GetComponent<MonsterIconButton>();
			MonsterIconButton swap = source.GetComponent<MonsterIconButton>();
			// If dragdrop's monster has a slot, source's monster replaces it there; if it has
			// none, nothing changes.
			if ( uidToPanelIndex.ContainsKey(target.MyMonsterInfo.Uid) )
			{
				int index = uidToPanelIndex[target.MyMonsterInfo.Uid];
				
				uidToPanelIndex.Remove(target.MyMonsterInfo.Uid);
				panelStatus[index] = swap.MyMonsterInfo;
				uidToPanelIndex.Add(swap.MyMonsterInfo.Uid, index);
			}
		}
		else
		{
			MonsterIconButton target = dragdrop.GetComponent<MonsterIconButton>();
			// With no source, dragdrop's monster is taken out of the reserve, which frees its
			// slot.
			if ( uidToPanelIndex.ContainsKey(target.MyMonsterInfo.Uid) )
			{
				int index = uidToPanelIndex[target.MyMonsterInfo.Uid];
				uidToPanelIndex.Remove(target.MyMonsterInfo.Uid);
				panelStatus.Remove(index);
			}
		}
	}
	
	
	//----------------------------------
	public int GetPanelIndexFromObject( GameObject obj )
	{
		// Expects names like "Button3": the text left after removing "Button" must parse as an
		// integer, or int.Parse throws. Button numbers start at 1 on each page, so Button3 on page
		// 2 with ReservePosNum 5 gives 2 + 5 = 7.
		string name = obj.name.Replace("Button", string.Empty);
		int buttonIndex = int.Parse(name);
		int leftEndIndex = (CurrentPage - 1) * ReservePosNum;
		return (buttonIndex - 1) + leftEndIndex;
	}
	

	//----------------------------------
	public string GetMonsterNumText( int num, int max )
	{
		// Counts over the maximum are wrapped in the bracketed tag pair; equal or lower counts
		// stay plain, such as 5/5.
		if ( num > max )
		{
			return string.Format("[#ff0000]{0}/{1}[#]", num, max);
		}
		else
		{
			return string.Format("{0}/{1}", num, max);
		}
	}
	

	//----------------------------------
	public void OnSortButton()
	{
		// Any drag in progress is cancelled before the dialog opens; the page resets and
		// ReservePageSorted runs only when a different order is picked.
		MonsterMenuCommon.Instance.CancelDrag();
		
		SeHandler.Instance.Play( 14 );
		MonsterFocusDialog.Instance.Open( 
			new MonsterFocusDialog.ResponseParameter( 
				SortOrder,
				MonsterFocusDialog.Focus.Sort,
				delegate(int selectItem ){
					if ( SortOrder != selectItem )
					{
						SortOrder = selectItem;
						CurrentPage = 1;
						ReservePageSorted();
					}
				}));
	}
	
	
	//----------------------------------
	public void OnNeatButton()
	{
		// Unlike OnSortButton, this re-sorts with the current order every time and shows no
		// dialog.
		MonsterMenuCommon.Instance.CancelDrag();
		
		CurrentPage = 1;
		ReservePageSorted();
	}
	
	
	//----------------------------------
	public void OnNextButton()
	{
		MonsterMenuCommon.Instance.CancelDrag();
		
		++CurrentPage;
		// Paging wraps around: with MaxPage 3, next from page 3 goes to 1, and prev from page 1
		// goes to 3.
		if ( CurrentPage > MaxPage )
		{
			CurrentPage = 1;
		}
		ReservePageChanged();
	}

	
	//----------------------------------
	public void OnPrevButton()
	{
		MonsterMenuCommon.Instance.CancelDrag();
		
		--CurrentPage;
		if ( CurrentPage < 1 )
		{
			CurrentPage = MaxPage;
		}
		ReservePageChanged();
	}
	
	
	//----------------------------------
	public void OnRareSelectButton()
	{
		MonsterMenuCommon.Instance.CancelDrag();
		
		SeHandler.Instance.Play( 14 );
		// Flips the flag and passes the new value to the hook.
		RareSelectable = RareSelectable ? false : true;
		RareSelectChanged( RareSelectable );
	}
	
	
	//-----------------------------------
	// for override method
	//-----------------------------------
	
	public virtual void ApplyDragDropChanged()
	{
	}

	
	//----------------------------------
	public virtual void ReservePageSorted()
	{
	}
		
	
	//----------------------------------
	public virtual void ReservePageChanged()
	{
	}

	
	//----------------------------------
	public virtual void RareSelectChanged( bool selectable )
	{
	}
}
