/*
 * Shows a raid boss's attack history in a pooled scroll list. Open(message) builds the components
 * once, fills in the boss name, then requests the histories; only a successful response fills the
 * list and slides the panel in. The list reuses ten prebuilt items, so at most ten entries are
 * shown. While the panel is open and transitioning, Update repositions the items and refreshes the
 * cloned scroll bar; closing dismisses the panel, and its end delegate moves the object to the
 * standby position.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections.Generic;

public class MissionRaidLog : MonoBehaviour
{
	public GameObject dialogBGPrefab;
	public GameObject logItemPrefab;

	public GameObject panelObj;
	public SpriteText bossName;
	public UIScrollList scrollList;
	public UIPanel panel;
	public Fader fader;
	public ScrollBar scrollBar;

	// ScrollBar can not be reuse.
	// So instantiate and setup it when Panel is displaied.
	private ScrollBar scrollBarClone;

	/// <summary>
	/// Parent of the pooled items, placed 10000 units up so they stay out of view.
	/// </summary>
	private GameObject listItemPoolList;
	private List<GenericPair<GameObject, MissionRaidLogListItem>> listItem;
	private State state;
	/// <summary>
	/// Guards InitComponents so the pool, background and scroll bar clone are created only on the
	/// first Open.
	/// </summary>
	private bool isInitialized;

	private enum State
	{
		Open,
		Close,
	}

	private void InitComponents()
	{
		if (isInitialized) {
			return;
		}

		isInitialized = true;

		GameObject dlgBg = Instantiate(dialogBGPrefab) as GameObject;
		dlgBg.transform.parent = panelObj.transform;
		dlgBg.transform.localPosition = new Vector3(0, 185.0f, 0);

		listItemPoolList = new GameObject("ListItemPoolList");
		listItemPoolList.transform.parent = gameObject.transform;
		listItemPoolList.transform.localPosition = new Vector3(0, 10000.0f, 0);
		listItem = new List<GenericPair<GameObject, MissionRaidLogListItem>>();
		for (int i = 0; i < 10; i++) {
			GameObject item = Instantiate(logItemPrefab) as GameObject;
			item.transform.parent = listItemPoolList.transform;
			item.transform.localPosition = Vector3.zero;
			MissionRaidLogListItem logItem = item.GetComponentInChildren<MissionRaidLogListItem>();

			listItem.Add(new GenericPair<GameObject, MissionRaidLogListItem>(item, logItem));
		}

		EZTransition gotoBackTransition = panel.GetTransition("Dismiss Forward");
		gotoBackTransition.AddTransitionEndDelegate((EZTransition _transition) => {
			gameObject.transform.localPosition = MenuVector.standbyPos;
		});

		scrollBarClone = (ScrollBar)Instantiate((Object)scrollBar);
		scrollBarClone.transform.parent = panel.transform;

		state = State.Close;
	}
	private void Update()
	{
		if (!isInitialized) {
			return;
		}

		if (state != State.Close && panel.IsTransitioning) {
			scrollList.RepositionItems();
			if (scrollBarClone != null) {
				scrollBarClone.Setup(scrollList);
			}
		}
	}

	private void OnButton()
	{
		Close();
	}

	public void Open(MessageRaidInfo message)
	{
		InitComponents();

		// ボス情報
		var monsterData = DataTableUtility.GetMonsterData(message.BossMonsterId);
		if (monsterData != null) {
			bossName.Text = string.Format(StaticMessage.GetMessage("$_RAIDBOSS_BOSSNAME"), MonsterViewName.Name(monsterData), message.BossLevel);
		}

		NetworkManager.Controller.AddRequest(new MessageGetRaidAttackHistoriesRequest(message.BossId), (_response) => {
			var response = _response as MessageGetRaidAttackHistoriesResponse;
			// A failed or missing response leaves the panel closed and the list unchanged.
			if (response != null && response.Result == ResultCode.SUCCESS) {
				Setup(response);
				Open();
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	private void Setup(MessageGetRaidAttackHistoriesResponse response)
	{
		// 結果一覧
		scrollList.ClearList(false);
		// Example: 14 histories fill only the 10 pooled items, while 3 histories add just three
		// items.
		int count = Mathf.Min(response.AttackHistories.Count, listItem.Count);
		for (int i = 0; i < count; i++) {
			GameObject item = listItem[i].A;
			MissionRaidLogListItem logItem = listItem[i].B;

			logItem.Setup(response.AttackHistories[i]);
			scrollList.AddItem(item);
		}
		scrollList.RepositionItems();
		scrollList.ScrollToItem(0, 0.0f);

		state = State.Open;
	}

	private void Open()
	{
		// The object is moved to the origin before the panel animates in; the Dismiss Forward
		// delegate moves it back to standby after closing.
		gameObject.transform.localPosition = Vector3.zero;
		state = State.Open;
		panel.BringIn();
		fader.FadeOut();
	}

	private void Close()
	{
		state = State.Close;
		panel.Dismiss();
		fader.FadeIn();
	}
}
