/*
 * Shows the current count and one HatsutomoButton row per bonus tier, followed by a detail item.
 * Every open fetches the info again. The rows are rebuilt only on the first successful response
 * after start or when the count changed since the last response. The menu opens after any
 * successful response.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class HatsutomoMenu : FriendMenu.Base
{
	public UIScrollList scrollList;
	public UIListItemContainer hatsutomoButtonItem;
	public UIListItemContainer hatsutomoDetailItem;
	public SpriteText currentNum;

	MessageGetHatsutomoInfoResponse responseBak;
	bool updateEnabled = true;

	public override void CallbackAfterStart()
	{
		updateEnabled = true;
	}

	public override void RequestMenuOpen()
	{
		GetHatsutomoInfo();
	}

	private void GetHatsutomoInfo()
	{
		MessageGetHatsutomoInfoRequest request = new MessageGetHatsutomoInfoRequest();
		NetworkManager.Controller.AddRequest(request, (BaseMessage _response) => {
			MessageGetHatsutomoInfoResponse response = _response as MessageGetHatsutomoInfoResponse;
			if (response.Result == ResultCode.SUCCESS) {
				currentNum.Text = string.Format(StaticMessage.GetMessage("$_HATSUTOMO_NUM"), response.HatsutomoNum);

				// Example: after the first build, a previous count of 3 and a new count of 3 leave
				// both flags false, so the existing rows stay.
				bool isUpdate = responseBak == null || responseBak.HatsutomoNum != response.HatsutomoNum;
				responseBak = response;

				if(updateEnabled || isUpdate) {
					// The scroll position is saved and restored so a rebuild does not reset the
					// view.
					float pos = scrollList.ScrollPosition;
					scrollList.ClearList(true);

					foreach (MessageHatsutomoBonusInfo bonusInfo in response.HatsutomoBonuses) {
						UIListItemContainer item = Instantiate(hatsutomoButtonItem, Vector3.zero, Quaternion.identity) as UIListItemContainer;
						HatsutomoButton button = item.GetComponentInChildren<HatsutomoButton>();
						// A tier counts as gotten when its required count is at or below the
						// current count; for example, tier 5 with count 5 is gotten.
						button.Setup(bonusInfo, bonusInfo.HatsutomoNum <= response.HatsutomoNum);
						scrollList.AddItem(item);
					}
					UIListItemContainer detailItem = Instantiate(hatsutomoDetailItem, Vector3.zero, Quaternion.identity) as UIListItemContainer;
					scrollList.AddItem(detailItem);

					scrollList.ScrollPosition = pos;
					updateEnabled = false;
				}
				OpenMenu(HomeMenuController.MenuType.FriendHatsutomo);
			}
		});
		NetworkManager.Controller.PostRequest();
	}
}
