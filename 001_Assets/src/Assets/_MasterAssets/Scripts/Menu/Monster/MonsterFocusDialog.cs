/*
 * Shows a modal scrolling picker for one of four option groups: attribute, species, rarity or sort
 * order. It reports the chosen index through a callback. Open parks every group's item objects
 * under their holder lists, then fills the shared scroll list with only the requested group's
 * items. It preselects the passed index and brings the panel in. OnButton reads the list's
 * selected item, dismisses the panel and invokes the stored callback. The selected index is kept
 * in a field so UpdateStep can keep the list scrolled to it while the panel animates.
 */
using System;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
public class MonsterFocusDialog : ModalDialog {
	public enum Focus {
		Attribute,
		Species,
		Rarity,
		Sort
	}

	/// <summary>
	/// Carries the index to preselect, which of the four groups to show, and the callback that
	/// later receives the chosen index.
	/// </summary>
	public class ResponseParameter {
		public ResponseParameter( int selectedItem, Focus focus, SelectedCallback callback ) {
			SelectedItem = selectedItem;
			FocusKind = focus;
			Callback = callback;
		}
		public int SelectedItem { get; set; }
		public Focus FocusKind { get; set; }
		public SelectedCallback Callback { get; set; }
	}

	public delegate void SelectedCallback( int selectItem );

	public SpriteText descText;
	public UIScrollList scrollList;
	public Fader fader;
	public GameObject[] focusAttributeListItem;
	public GameObject[] focusRarityListItem;
	public GameObject[] focusSpeciesListItem;
	public GameObject[] focusSortListItem;
	public GameObject attributeList;
	public GameObject rarityList;
	public GameObject speciesList;
	public GameObject sortList;

	private bool firstFrame;
	private ResponseParameter responseParameter;
	private int selectedItem;

	/// <summary>
	/// Searches for the GameObject by name on every access, so it yields null when no object of
	/// that name is found or it lacks this component.
	/// </summary>
	public static MonsterFocusDialog Instance {
		get {
			GameObject obj = GameObject.Find("MonsterFocusDialog");
			return obj != null ? obj.GetComponent<MonsterFocusDialog>() : null;
		}
	}

	protected override void CallbackAfterStart() {
		SleepFocusLiteItemAll();
		// Snapping selects the snapped item, so scrolling alone changes the selection that
		// OnButton later reads.
		scrollList.AddItemSnappedDelegate(new UIScrollList.ItemSnappedDelegate(OnItemSnapped));
	}

	protected override void CallbackAfterBringIn() {
		scrollList.RepositionItems();
		firstFrame = true;
	}

	protected override void UpdateStep() {
		// Repeats the reposition on the first update after bring-in; clearing the flag makes this
		// happen once per opening.
		if (firstFrame) {
			scrollList.RepositionItems();
			firstFrame = false;
		}
		// While the panel is animating, the list is re-laid out and jumped to the saved index
		// every frame so it stays on that choice.
		if (panel.IsTransitioning) {
			scrollList.RepositionItems();
			scrollList.ScrollToItem(selectedItem, 0.0f);
		}
	}

	protected override void CallbackBeforeBringIn() {
		fader.FadeOut();
	}

	protected override void CallbackBeforeDismiss() {
		fader.FadeIn();
	}

	private void OnItemSnapped( IUIListObject item ) {
		scrollList.SetSelectedItem(item.Index);
	}

	public void Open( ResponseParameter param ) {
		gameObject.transform.localPosition = MenuVector.modalDialogPos;
		responseParameter = param;
		scrollList.ClearList(false);
		// Items of all groups are parked and deactivated first; only the requested group's items
		// are re-activated and added below.
		SleepFocusLiteItemAll();

		// The four branches are identical apart from the item array and the message key for the
		// description; a FocusKind outside them leaves the list empty.
		if (param.FocusKind == Focus.Attribute) {
			foreach (GameObject item in focusAttributeListItem) {
				item.SetActive(true);
				SpriteText tex = item.GetComponentInChildren<SpriteText>();
				tex.offsetZ = -0.5f;
				scrollList.AddItem(item);
			}
			descText.Text = StaticMessage.GetMessage("$_FOCUS_ATTRIBUTE");
		} else if (param.FocusKind == Focus.Species) {
			foreach (GameObject item in focusSpeciesListItem) {
				item.SetActive(true);
				SpriteText tex = item.GetComponentInChildren<SpriteText>();
				tex.offsetZ = -0.5f;
				scrollList.AddItem(item);
			}
			descText.Text = StaticMessage.GetMessage("$_FOCUS_SPECIES");
		} else if (param.FocusKind == Focus.Rarity) {
			foreach (GameObject item in focusRarityListItem) {
				item.SetActive(true);
				SpriteText tex = item.GetComponentInChildren<SpriteText>();
				tex.offsetZ = -0.5f;
				scrollList.AddItem(item);
			}
			descText.Text = StaticMessage.GetMessage("$_FOCUS_RARITY");
		} else if (param.FocusKind == Focus.Sort) {
			foreach (GameObject item in focusSortListItem) {
				item.SetActive(true);
				SpriteText tex = item.GetComponentInChildren<SpriteText>();
				tex.offsetZ = -0.5f;
				scrollList.AddItem(item);
			}
			descText.Text = StaticMessage.GetMessage("$_SORT_ORDER");
		}
		// The index from the caller is not checked against the number of items added.
		scrollList.SetSelectedItem(param.SelectedItem);
		selectedItem = param.SelectedItem;
		scrollList.ScrollToItem(selectedItem, 0.0f);
		panel.BringIn();
	}

	/// <summary>
	/// The panel is dismissed before the callback runs, and a null callback is skipped; the same
	/// selected index is stored and passed on.
	/// </summary>
	void OnButton() {
		selectedItem = scrollList.SelectedItem.Index;
		panel.Dismiss();
		if(responseParameter.Callback != null) {
			responseParameter.Callback(scrollList.SelectedItem.Index);
		}
	}

	/// <summary>
	/// Moves every item of all four groups back under its own group holder and deactivates it; used
	/// both at start and before each fill.
	/// </summary>
	private void SleepFocusLiteItemAll() {
		foreach(GameObject item in focusAttributeListItem) {
			item.transform.parent = attributeList.transform;
			item.SetActive(false);
		}
		foreach(GameObject item in focusRarityListItem) {
			item.transform.parent = rarityList.transform;
			item.SetActive(false);
		}
		foreach(GameObject item in focusSpeciesListItem) {
			item.transform.parent = speciesList.transform;
			item.SetActive(false);
		}
		foreach(GameObject item in focusSortListItem) {
			item.transform.parent = sortList.transform;
			item.SetActive(false);
		}
	}
}
