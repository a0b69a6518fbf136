/*
 * A menu with the Twitter and Facebook link check boxes. Opening it gives each button its service,
 * and closing answers Ok to the caller with the requested next menu. The exit handler reloads Home
 * unless a server retry is in progress.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SNSConnectMenu : MenuBase 
{
	public SNSConnectCheckButton checkButtonTwitter;
	public SNSConnectCheckButton checkButtonFacebook;
	
	public override void CallbackAfterStart()
	{
	}

	public override void RequestMenuOpen()
	{
		OpenMenu(HomeMenuController.MenuType.SNSConnect);
		checkButtonTwitter.Setup(ConstSns.SNS_TYPE_TWITTER);
		checkButtonFacebook.Setup(ConstSns.SNS_TYPE_FACEBOOK);
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
    }
	
	public void OnExitSNSConnectMenu()
	{
		if (ServerConnection.IsRetrying)
		{
			return;
		}
		
		SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.SceneChange;
		SceneLoader.Instance.RequestLoadLevel("Home", true, 6, true);
	}
}
