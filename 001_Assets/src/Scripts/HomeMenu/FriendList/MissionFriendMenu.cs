/*
 * The helper list menu keeps a fixed pool of 20 row objects created at start and reuses them for
 * each helper list. The helper list comes from MessageCacheData, with a server request only when
 * the cache has expired. The scroll list is rebuilt from the pool when fresh data arrives or the
 * first time the menu opens. Back navigation returns to the raid, mission select or mission menu
 * depending on which ParamBank key is present.
 */
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionFriendMenu : MenuBase
{
	public UnityEngine.GameObject PoolList{get; private set;}

	public List<UnityEngine.GameObject> FriendListItemList{get; private set;}

	public UIPanel panel;

	public UIScrollList scrollList;

	public UnityEngine.GameObject itemPrefab;

	/// <summary>
	/// Holds the previous step's IsTransitioning value, so one last reposition runs on the step
	/// after a transition ends.
	/// </summary>
	private bool befTransitioning;

	/// <summary>
	/// Counts how many times the menu has opened since the last fetch. Only a count of zero
	/// rebuilds the list.
	/// </summary>
	private int listUpdateCount;

	public override void CallbackAfterStart()
	{
		this.PoolList = new UnityEngine.GameObject("PoolList");
		this.PoolList.transform.parent = base.gameObject.transform;
		this.FriendListItemList = new List<UnityEngine.GameObject>();
		// Pooled rows wait at the standby position under PoolList until Setup places them in the
		// scroll list.
		for (int i = 0; i < 20; i++)
		{
			UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(this.itemPrefab) as UnityEngine.GameObject;
			gameObject.transform.parent = this.PoolList.transform;
			gameObject.transform.localPosition = MenuVector.standbyPos;
			this.FriendListItemList.Add(gameObject);
		}
		this.listUpdateCount = 0;
	}

	public override void UpdateStep()
	{
		if (this.panel.IsTransitioning || this.befTransitioning)
		{
			this.scrollList.RepositionItems();
		}
		this.befTransitioning = this.panel.IsTransitioning;
	}

	public override void RequestMenuOpen()
	{
		if (MessageCacheData.Expired(MessageCacheData.Key.Helpers))
		{
			NetworkManager.Controller.AddRequest(new MessageGetHelpersRequest(), delegate(BaseMessage _response)
			{
				MessageGetHelpersResponse messageGetHelpersResponse = _response as MessageGetHelpersResponse;
				if (messageGetHelpersResponse.Result == ResultCode.SUCCESS)
				{
					MessageCacheData.Add(MessageCacheData.Key.Helpers, messageGetHelpersResponse);
					// Fresh data resets the count so the list is rebuilt. Reopening with cached
					// data afterwards keeps the existing rows.
					this.listUpdateCount = 0;
					this.Setup(messageGetHelpersResponse, this.listUpdateCount <= 0);
					this.listUpdateCount++;
					base.OpenMenu(HomeMenuController.MenuType.MissionFriend);
				}
			});
			NetworkManager.Controller.PostRequest();
		}
		else
		{
			this.Setup(MessageCacheData.Get<MessageGetHelpersResponse>(MessageCacheData.Key.Helpers), this.listUpdateCount <= 0);
			this.listUpdateCount++;
			base.OpenMenu(HomeMenuController.MenuType.MissionFriend);
		}
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	private void Setup(MessageGetHelpersResponse response, bool listUpdate)
	{
		if (listUpdate)
		{
			this.scrollList.ClearList(false);
			// At most 20 helpers are shown. For example, with 25 helpers rows 0–19 are filled and
			// the rest are dropped. With 5 helpers, pool rows 5–19 go back to standby.
			int i = UnityEngine.Mathf.Min(this.FriendListItemList.Count, response.Helpers.Count);
			int j;
			for (j = 0; j < i; j++)
			{
				UnityEngine.GameObject gameObject = this.FriendListItemList[j];
				gameObject.SetActive(true);
				gameObject.transform.localPosition = UnityEngine.Vector3.zero;
				FriendListItem componentInChildren = gameObject.GetComponentInChildren<FriendListItem>();
				componentInChildren.Setup(response.Helpers[j]);
				this.scrollList.AddItem(gameObject);
			}
			while (j < this.FriendListItemList.Count)
			{
				UnityEngine.GameObject gameObject2 = this.FriendListItemList[j];
				gameObject2.SetActive(true);
				gameObject2.transform.parent = this.PoolList.transform;
				gameObject2.transform.localPosition = MenuVector.standbyPos;
				j++;
			}
		}
	}

	public override void OnBackButton()
	{
		// Retrieve is used here, where the rows use Peek. The raid key is checked first, then the
		// normal mission key, and otherwise the mission menu opens.
		MissionRaidSelectParameter param = ParamBank.Retrieve<MissionRaidSelectParameter>(ParamBank.Key.SelectRaidMission, null);
		if (param != null)
		{
			HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionRaid);
		}
		else
		{
			object param2 = ParamBank.Retrieve<object>(ParamBank.Key.SelectNormalMission, null);
			if (param2 != null)
			{
				HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionSelect);
			}
			else
			{
				HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Mission);
			}
		}
	}
}
