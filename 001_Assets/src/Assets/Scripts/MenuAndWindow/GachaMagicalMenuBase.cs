/*
 * Keeps a paged set of monster slots in step with drag, drop and double-tap moves, plus the page,
 * sort and paging buttons of a menu that subclasses finish. Two dictionaries hold the slot state
 * and must always agree: slot index to monster, and monster Uid back to slot index. The fill,
 * override, insert and remove helpers and both drag-drop handlers edit the two maps together. A
 * slot index is page-relative button number plus page offset (see GetPanelIndexFromObject). The
 * sort, tidy and next/previous buttons cancel any drag, update CurrentPage or SortOrder, then call
 * a virtual hook that subclasses override to redraw.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public abstract class GachaMagicalMenuBase : MenuBase
{
	protected GachaMagicalMenuBase()
	{
	}

	#region Parameter

	/// <summary>
	/// Slot index to monster shown there; indexes may have gaps after removals or drops.
	/// </summary>
	protected Dictionary<int, MonsterInfo> panelStatus = new Dictionary<int, MonsterInfo>();

	/// <summary>
	/// Reverse map of panelStatus, monster Uid to slot index; every edit below updates both maps
	/// together.
	/// </summary>
	protected Dictionary<long, int> uidToPanelIndex = new Dictionary<long, int>();

	#endregion Parameter

	#region Property

	public int CurrentPage { get; set; }

	public int MaxPage { get; set; }

	public int ReservePosNum { get; set; }

	public int SortOrder { get; set; }

	#endregion Property

	#region Define

	/// <summary>
	/// Rebuilds both maps from scratch, placing list items in slots 0..n-1 in order; a Uid repeated
	/// in the list makes Dictionary.Add throw.
	/// </summary>
	protected void UpdatePanelStatus(List<MonsterInfo> list)
	{
		int index = 0;

		this.panelStatus.Clear();
		this.uidToPanelIndex.Clear();

		foreach (var monster in list)
		{
			this.panelStatus.Add(index, monster);
			this.uidToPanelIndex.Add(monster.Uid, index);
			++index;
		}
	}

	/// <summary>
	/// Swaps in newer data for monsters already on a slot, matched by Uid; monsters not on any slot
	/// are ignored.
	/// </summary>
	protected void OverridePanelStatus(List<MonsterInfo> list)
	{
		foreach (var monster in list)
		{
			if (this.uidToPanelIndex.ContainsKey(monster.Uid))
			{
				int index = this.uidToPanelIndex[monster.Uid];
				this.panelStatus[index] = monster;
			}
		}
	}

	/// <summary>
	/// Same as the one-list overload, but monsters with no slot are appended to the caller's
	/// addList instead of being dropped.
	/// </summary>
	protected void OverridePanelStatus(List<MonsterInfo> list, List<MonsterInfo> addList)
	{
		foreach (var monster in list)
		{
			if (this.uidToPanelIndex.ContainsKey(monster.Uid))
			{
				int index = this.uidToPanelIndex[monster.Uid];
				this.panelStatus[index] = monster;
			}
			else
			{
				addList.Add(monster);
			}
		}
	}


	/// <summary>
	/// Picks the lowest unused slot index by scanning the values, e.g. with slots 0, 1 and 3 in use
	/// the monster goes to 2.
	/// </summary>
	protected void InsertPanelStatus(MonsterInfo info)
	{
		int index = 0;
		while(this.uidToPanelIndex.ContainsValue(index)) {
			++index;
		}
		this.uidToPanelIndex.Add(info.Uid, index);
		this.panelStatus.Add(index, info);
	}

	/// <summary>
	/// Clears the monster's slot from both maps; a monster with no slot is ignored.
	/// </summary>
	protected void RemovePanelStatue(MonsterInfo monster)
	{
		if (this.uidToPanelIndex.ContainsKey(monster.Uid))
		{
			int index = this.uidToPanelIndex[monster.Uid];
			this.uidToPanelIndex.Remove(monster.Uid);
			this.panelStatus.Remove(index);
		}
	}

	public virtual void SetDragDropObjectToReserve(GameObject source, GameObject dragdrop)
	{
		// ダブルタップするケースもあるが、処理を分ける必要がない。なので
		// nullかどうかで判定し処理を分ける

		if (source != null && dragdrop != null)
		{
			MonsterIconButton dragdropButton = dragdrop.GetComponent<MonsterIconButton>();
			MonsterIconButton sourceButton = source.GetComponent<MonsterIconButton>();

			// Both objects given: if the dropped monster already has a slot, the two monsters
			// trade slots, e.g. source in 4 and dragdrop in 7 end with source in 7 and dragdrop in
			// 4.
			if (this.uidToPanelIndex.ContainsKey(dragdropButton.MyMonsterInfo.Uid))
			{
				int dragdropIndex = this.uidToPanelIndex[dragdropButton.MyMonsterInfo.Uid];
				int sourceIndex = this.uidToPanelIndex[sourceButton.MyMonsterInfo.Uid];

				MonsterInfo buf = this.panelStatus[sourceIndex];

				this.panelStatus[sourceIndex] = this.panelStatus[dragdropIndex];
				this.panelStatus[dragdropIndex] = buf;

				this.uidToPanelIndex[dragdropButton.MyMonsterInfo.Uid] = sourceIndex;
				this.uidToPanelIndex[sourceButton.MyMonsterInfo.Uid] = dragdropIndex;
			}
			// 今そこにいない。
			else
			{
				// The dropped monster has no slot yet, so it takes the source's slot and the
				// source monster's Uid is dropped from the map.
				int sourceIndex = this.uidToPanelIndex[sourceButton.MyMonsterInfo.Uid];
				// 探すと元の場所がわかるので、そこにソースを入れる
				this.uidToPanelIndex.Remove(sourceButton.MyMonsterInfo.Uid);
				this.panelStatus[sourceIndex] = dragdropButton.MyMonsterInfo;
				this.uidToPanelIndex.Add(dragdropButton.MyMonsterInfo.Uid, sourceIndex);
			}
		}
		else
		{
			MonsterIconButton monsterIconButton = dragdrop.GetComponent<MonsterIconButton>();

			// Single object (double-tap): the monster goes to the slot named by its parent object;
			// the target slot must be empty, otherwise Dictionary.Add throws.
			if (this.uidToPanelIndex.ContainsKey(monsterIconButton.MyMonsterInfo.Uid))
			{
				// ドラッグ先を取り出す
				int nextIndex = this.GetPanelIndexFromObject(dragdrop.transform.parent.gameObject);

				// Panelの中身を変える
				int sourceIndex = this.uidToPanelIndex[monsterIconButton.MyMonsterInfo.Uid];
				this.panelStatus.Remove(sourceIndex);

				// 探すと元の場所がわかるので、ドロップ先にsourceを入れる
				this.uidToPanelIndex[monsterIconButton.MyMonsterInfo.Uid] = nextIndex;
				this.panelStatus.Add(nextIndex, monsterIconButton.MyMonsterInfo);
			}
			// それ以外では今そこにいない。
			else
			{
				// ドラッグ先を取り出す
				int nextIndex = this.GetPanelIndexFromObject(dragdrop.transform.parent.gameObject);

				// 探すと元の場所がわかるので、ドロップ先にsourceを入れる
				this.uidToPanelIndex.Add(monsterIconButton.MyMonsterInfo.Uid, nextIndex);
				this.panelStatus.Add(nextIndex, monsterIconButton.MyMonsterInfo);
			}
		}
	}

	/// <summary>
	/// ドラッグでもプルダウンでも同じものとして扱う
	/// </summary>
	/// <param name="source"></param>
	/// <param name="dragdrop"></param>
	public virtual void SetDragDropObjectToTarget(GameObject source, GameObject dragdrop)
	{
		// ダブルタップするケースもあるが、処理を分ける必要がない。なので
		// nullかどうかで判定し処理を分ける

		if (source != null && dragdrop != null)
		{
			MonsterIconButton dragdropButton = dragdrop.GetComponent<MonsterIconButton>();
			MonsterIconButton sourceButton = source.GetComponent<MonsterIconButton>();

			// The source monster replaces the dragged-onto monster in its slot; nothing changes if
			// that monster has no slot.
			if (this.uidToPanelIndex.ContainsKey(dragdropButton.MyMonsterInfo.Uid))
			{
				// targetの中身を変える
				int dragdropIndex = this.uidToPanelIndex[dragdropButton.MyMonsterInfo.Uid];
				this.uidToPanelIndex.Remove(dragdropButton.MyMonsterInfo.Uid);
				this.panelStatus[dragdropIndex] = sourceButton.MyMonsterInfo;
				this.uidToPanelIndex.Add(sourceButton.MyMonsterInfo.Uid, dragdropIndex);
			}
		}
		else
		{
			MonsterIconButton monsterIconButton = dragdrop.GetComponent<MonsterIconButton>();
			
			// Single object: the tapped monster is taken off its slot.
			if (this.uidToPanelIndex.ContainsKey(monsterIconButton.MyMonsterInfo.Uid))
			{
				// panelのモンスターを消す
				int monsterIndex = this.uidToPanelIndex[monsterIconButton.MyMonsterInfo.Uid];
				this.uidToPanelIndex.Remove(monsterIconButton.MyMonsterInfo.Uid);
				this.panelStatus.Remove(monsterIndex);
			}
		}
	}

	/// <summary>
	/// Turns a button name such as "Button3" into a zero-based slot index across pages: on page 2
	/// with ReservePosNum 10 this gives (3-1)+10 = 12. A name that is not "Button" plus an integer
	/// makes int.Parse throw.
	/// </summary>
	public int GetPanelIndexFromObject(GameObject obj)
	{
		var str = obj.name.Replace("Button", string.Empty);

		int result = int.Parse(str);

		// reserveのPageで何個余計なところがあるか。
		int offset = (CurrentPage - 1) * this.ReservePosNum;

		return (result - 1) + offset;
	}

	/// <summary>
	/// Formats "num/max", wrapping it in a colour tag only when num exceeds max.
	/// </summary>
	public string GetMonsterNumText(int num, int max)
	{
		if (num > max)
		{
			return string.Format("[#ff0000]{0}/{1}[#]", num, max);
		}

		return string.Format("{0}/{1}", num, max);
	}

	#endregion Define


	#region Request/Response

	public void OnSortButton()
	{
		MonsterMenuCommon.Instance.CancelDrag();

		SeHandler.Instance.Play(14);
		// The dialog callback does nothing when the same order is picked; a new order resets to
		// page 1 before redrawing.
		MonsterFocusDialog.Instance.Open(new MonsterFocusDialog.ResponseParameter(
			this.SortOrder,
			MonsterFocusDialog.Focus.Sort,
			(int selectItem) =>
			{
				if (this.SortOrder != selectItem)
				{
					this.SortOrder = selectItem;
					this.CurrentPage = 1;
					this.ReservePageSorted();
				}
			}));
	}

	public void OnNeatButton()
	{
		MonsterMenuCommon.Instance.CancelDrag();

		// 整頓では、MAXまで取り直すのではなく、ソートをかける。
		CurrentPage = 1;
		// Tidying re-sorts and returns to page 1 rather than reloading data.
		ReservePageSorted();
	}

	public void OnNextButton()
	{
		MonsterMenuCommon.Instance.CancelDrag();

		// Wraps past the last page back to 1, e.g. MaxPage 3: 3 becomes 4, then 1.
		CurrentPage++;
		if (CurrentPage > MaxPage)
		{
			CurrentPage = 1;
		}

		ReservePageChanged();
	}

	public void OnPrevButton()
	{
		MonsterMenuCommon.Instance.CancelDrag();

		CurrentPage--;
		// Wraps below page 1 to MaxPage.
		if (CurrentPage < 1)
		{
			CurrentPage = MaxPage;
		}

		ReservePageChanged();
	}

	/// <summary>
	/// リクエスト前にパネルの入れ替え処理とかを行いたいので、
	/// 各Panelを継承する際に利用する為、
	/// 通信リクエスト後の処理でのみ行っていた行動を別途用意する。
	/// </summary>
	public virtual void ApplyDragDropChanged() { }

	/// <summary>
	/// Empty hooks that subclasses override; the sort, tidy and paging buttons above call them
	/// after changing their state.
	/// </summary>
	public virtual void ReservePageSorted() { }

	public virtual void ReservePageChanged() { }

	public virtual void RareSelectChanged(bool selectable) { }

	#endregion Request/Response

}
