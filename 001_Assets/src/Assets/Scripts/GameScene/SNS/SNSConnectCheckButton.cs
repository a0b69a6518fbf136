/*
 * A check box for linking one SNS account, Twitter or Facebook, chosen by snsType. The box is
 * shown when the player parameters mark that service as linked. Tapping an unlinked one asks the
 * server for an auth URL and shows it in a reused web view dialog, which calls Reload so the box
 * is redrawn.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SNSConnectCheckButton : MonoBehaviour 
{
	public SNSWebViewDialog webViewDialog;
	
	void Start()
	{
		UpdateCheckBox();
	}
	
	public void Setup(int snsType)
	{
		this.snsType = snsType;
		UpdateCheckBox();
	}
	
	public void OnCheck()
	{
		// A service that is already linked does nothing on tap.
		if (IsEnabled())
		{
			return;
		}
		
		NetworkManager.Controller.AddRequest(new MessageSnsAuthRequest(snsType),
			(_response) => {
				MessageSnsAuthResponse response  = _response as MessageSnsAuthResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					CreateWebViewObject(response.AuthUrl);
				}
			}
		);
		NetworkManager.Controller.PostRequest();
	}
	
	private bool IsEnabled()
	{
		// Any snsType other than Twitter reads the Facebook flag.
		return snsType == ConstSns.SNS_TYPE_TWITTER ? PlayerDataUtility.PlayerParameter.IsTwitterEnable : PlayerDataUtility.PlayerParameter.IsFacebookEnable;
	}
	
	private void UpdateCheckBox()
	{
		GameObject checkBox = transform.Find("CheckBoxBG").gameObject;
		if (checkBox != null)
		{
			checkBox.SetActive(IsEnabled());
		}
	}
	
	private void CreateWebViewObject(string url)
	{
		if (dialog == null)
		{
			dialog = Instantiate(webViewDialog) as SNSWebViewDialog;
		}
		dialog.Setup(url, Reload, snsType);
	}
	
	public void Reload()
	{
		UpdateCheckBox();
	}
	
	private int snsType;
	private SNSWebViewDialog dialog;
}
