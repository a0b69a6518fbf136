// Stand-in for EZGUI's UIScrollList, UIListItemContainer and IUIListObject. The list keeps its items (made by the
// game from a prefab with Instantiate and handed to AddItem), their order and index, the scroll position (0..1)
// and the selected item. Nothing scrolls by itself: positions are set at once, items keep their size.
using System.Collections.Generic;
using UnityEngine;

public interface IUIListObject : IUIObject
{
	int Index { get; set; }
}

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	internal UIScrollList list;
	public int Index { get; set; }
	public UIScrollList GetScrollList() { return list; }
}

public class UIScrollList : MonoBehaviour, IUIObject
{
	public delegate void ItemSnappedDelegate(IUIListObject item);

	public Vector2 viewableArea;
	public float positionEaseDuration = 0.5f;

	readonly List<IUIListObject> items = new List<IUIListObject>();
	float scrollPos;
	IUIListObject selectedItem;
	EZInputDelegate inputDelegate;
	ItemSnappedDelegate itemSnappedDelegate;

	public int Count { get { return items.Count; } }
	public IUIListObject GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : null; }
	public IUIListObject SelectedItem { get { return selectedItem; } }
	public void SetSelectedItem(int index) { selectedItem = GetItem(index); }

	/// <summary>Takes an item (a game object with an IUIListObject) at the end of the list, under the list.</summary>
	public void AddItem(GameObject itemGO) { AddItem(itemGO.GetComponent<IUIListObject>()); }
	public void AddItem(IUIListObject item)
	{
		item.transform.parent = transform;
		if (item is UIListItemContainer c) c.list = this;
		items.Add(item);
		PositionItems();
	}

	public void RemoveItem(int index, bool destroy) { RemoveItem(GetItem(index), destroy, false); }
	public void RemoveItem(int index, bool destroy, bool doEasing) { RemoveItem(GetItem(index), destroy, doEasing); }
	public void RemoveItem(IUIListObject item, bool destroy) { RemoveItem(item, destroy, false); }
	public void RemoveItem(IUIListObject item, bool destroy, bool doEasing)
	{
		if (item == null || !items.Remove(item)) return;
		if (item is UIListItemContainer c) c.list = null;
		if (selectedItem == item) selectedItem = null;
		if (destroy) Destroy(item.gameObject);
		PositionItems();
	}

	public void ClearList(bool destroy)
	{
		while (items.Count > 0) RemoveItem(items[items.Count - 1], destroy, false);
		scrollPos = 0f;
	}

	/// <summary>Numbers the items in their order.</summary>
	public void PositionItems() { for (int i = 0; i < items.Count; i++) items[i].Index = i; }
	public void RepositionItems() { PositionItems(); }

	public float ScrollPosition { get { return scrollPos; } set { scrollPos = Mathf.Clamp01(value); } }
	public void ScrollListTo(float pos) { ScrollPosition = pos; }
	public void ScrollToItem(int index, float scrollTime) { ScrollToItem(GetItem(index), scrollTime); }
	public void ScrollToItem(IUIListObject item, float scrollTime)
	{
		if (item == null) return;
		ScrollPosition = items.Count > 1 ? item.Index / (float)(items.Count - 1) : 0f;
		if (itemSnappedDelegate != null) itemSnappedDelegate(item);
	}
	public void AddItemSnappedDelegate(ItemSnappedDelegate del) { itemSnappedDelegate += del; }

	/// <summary>The list never moves by itself, and its items take no room beyond the view.</summary>
	public bool isScrolling { get { return false; } }
	public float UnviewableArea { get { return 0f; } }

	public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }
	/// <summary>The list's input entry (a drag over the list): the input delegate hears it.</summary>
	public void OnInput(ref POINTER_INFO ptr)
	{
		if (!UIManager.Delivers(this)) return;
		if (ptr.targetObj == null) ptr.targetObj = this;
		if (inputDelegate != null) inputDelegate(ref ptr);
	}
}
