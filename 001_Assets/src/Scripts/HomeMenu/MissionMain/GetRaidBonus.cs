/*
 * Asks the player to confirm collecting raid boss bonuses, then requests them and shows the
 * totals. When bossID is 0 the all-bosses wording is used. The coroutine polls IsWaiting each
 * frame while it waits for a dialog or response. It destroys its own GameObject when the player
 * declines or after the result dialog is closed.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class GetRaidBonus : UnityEngine.MonoBehaviour
{
	public delegate void Callback();

	private bool IsOK;

	private bool IsWaiting;

	public GetRaidBonus.Callback ResponseCallback;

	private int joinedBonus;

	private int foundBonus;

	public int bossID
	{
		get;
		set;
	}

	/// <summary>
	/// bossID has to be assigned before Start runs, because the coroutine receives it once here.
	/// </summary>
	private void Start()
	{
		this.StartCoroutine(this.WaitForReceiveBonus(this.bossID));
	}

	public System.Collections.IEnumerator WaitForReceiveBonus(int BossID)
	{
		this.IsWaiting = true;
		string dialogID = (BossID == 0) ? "$_RAIDBOSS_CONFIRM_GET_BONUS_ALL" : "$_RAIDBOSS_CONFIRM_GET_BONUS";
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo, StaticMessage.GetMessage(dialogID), StaticMessage.GetMessage("$_MODALDIALOG_YES"), StaticMessage.GetMessage("$_MODALDIALOG_NO"), delegate()
		{
			this.IsOK = true;
			this.IsWaiting = false;
		}, delegate()
		{
			this.IsOK = false;
			this.IsWaiting = false;
		});
		ModalDialog.Small.Open(param);
		do
		{
			yield return null;
		}
		while (this.IsWaiting);
		// Declining removes the whole object without calling ResponseCallback.
		if (!this.IsOK)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			this.IsWaiting = true;
			// The receiver is added to this same GameObject, so it is destroyed along with it.
			MissionRaidReceiveBonus receiveBonus = GameObjectUtility.CreateWithComponent<MissionRaidReceiveBonus>(base.gameObject);
			receiveBonus.BossId = BossID;
			receiveBonus.OnReceiveResponse += delegate(MessageReceiveRaidBonusResponse response)
			{
				this.IsWaiting = false;
				if (response.Result == ResultCode.SUCCESS)
				{
					// Sums the Num of every resource in each list. For example, joined entries of
					// 100 and 50 give a joinedBonus of 150.
					foreach (MessageResourceInfo messageResourceInfo in response.GetJoined)
					{
						this.joinedBonus += messageResourceInfo.Num;
					}
					foreach (MessageResourceInfo messageResourceInfo2 in response.GetFound)
					{
						this.foundBonus += messageResourceInfo2.Num;
					}
					this.IsOK = true;
				}
				else
				{
					this.IsOK = false;
				}
			};
			do
			{
				yield return null;
			}
			while (this.IsWaiting);
			if (this.IsOK)
			{
				param = new ModalDialog.ResponseParameter(string.Format(StaticMessage.GetMessage("$_RAIDBOSS_GET_BONUS"), CommonUtils.FormatNumber(this.joinedBonus), CommonUtils.FormatNumber(this.foundBonus)), StaticMessage.GetMessage("$_CLOSE"), delegate()
				{
					// ResponseCallback is invoked only after the success dialog is closed, and
					// then the object is destroyed.
					this.ResponseCallback.Invoke();
					UnityEngine.Object.Destroy(base.gameObject);
				});
				ModalDialog.Small.Open(param);
			}
		}
		yield break;
	}
}
