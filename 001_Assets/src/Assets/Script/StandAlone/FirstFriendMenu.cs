/*
 * Shows one dialog per first-friend entry in firstFriendInfoList, waiting for each to close before
 * the next. It then tells Callback whether any entry named a present, and destroys its GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using SRPG;

/// <summary>
/// 初友ボーナス表示.
/// </summary>
public class FriendFirstFriend : MonoBehaviour
{
	public List<MessageFirstFriendInfo> firstFriendInfoList;

	int firstFriendInfoIndex;

	public event Action<bool> Callback;


	IEnumerator Start()
	{
		bool getBonus = false;
		if (firstFriendInfoList != null)
		{
			while (firstFriendInfoIndex < firstFriendInfoList.Count)
			{
				var info = firstFriendInfoList[firstFriendInfoIndex];
				++firstFriendInfoIndex;

				string presentName;
				string msg;
				if (CommonUtils.TryGetPresentViewName(info.PresentGroupInfo, out presentName))
				{
					// A count of zero gives the present-only message; otherwise the friend and
					// present lines each end with two line breaks, and one more line is added when
					// the count is below 20.
					if (info.Count == 0)
					{
						msg = string.Format(StaticMessage.GetMessage("$_HATSUTOMO_BONUS_MSG4"), presentName);
					}
					else
					{
						msg = string.Format(StaticMessage.GetMessage("$_HATSUTOMO_BONUS_MSG1"), info.Name) + CommonUtils.NewLine(2);

						msg += string.Format(StaticMessage.GetMessage("$_HATSUTOMO_BONUS_MSG2"), presentName) + CommonUtils.NewLine(2);

						if (info.Count < 20)
						{
							msg += StaticMessage.GetMessage("$_HATSUTOMO_BONUS_MSG3");
						}
					}
					getBonus = true;
				}
				else
				{
					// Without a present name, the entry leaves getBonus unchanged.
					msg = string.Format(StaticMessage.GetMessage("$_HATSUTOMO_BONUS_MSG1"), info.Name) + CommonUtils.NewLine(2);

					if (info.Count < 20)
					{
						msg += StaticMessage.GetMessage("$_HATSUTOMO_BONUS_MSG3");
					}
				}

				bool isBusy = true;
				ModalDialogSNS.ResponseParameterSNS param = new ModalDialogSNS.ResponseParameterSNS();
				param.text = msg;
				param.yesButtonCallback = () =>
				{
					isBusy = false;
				};
				param.alignmentType = SpriteText.Alignment_Type.Center;
				ModalDialog.SNS.Open(param);
				
				// The yes button clears isBusy; until then the coroutine yields one frame at a
				// time.
				while (isBusy)
				{
					yield return null;
				}
			}

		}
		if (Callback != null)
		{
			Callback(getBonus);
		}
	
		Destroy(gameObject);
	}

}
