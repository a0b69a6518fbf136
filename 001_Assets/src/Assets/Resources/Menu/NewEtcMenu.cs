/*
 * Builds the miscellaneous menu as a scroll list of cloned banners. InitComponents runs once, on
 * the first RequestMenuOpen, and the order of its Add calls is the order of the rows. Each row's
 * click handler loads a scene, opens the option dialog or opens a web page. The nested Base class
 * gives other menus a back button that returns to the Home scene with SceneChange as the first
 * menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EtcMenu : MenuBase
{
	public abstract class Base : MenuBase
	{
		//
		// Event Delegate
		//
		public override void OnBackButton ()
		{
			// The initial menu is set before the load request so that Home opens on it.
			SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.SceneChange;
			SceneLoader.Instance.RequestLoadLevel ("Home", true, 6, true);
		}
	}

	public UIScrollList scrollList;
	public ScrollBar scrollBar;
	public UIListItemContainer bannerSceneChange;

	private List<UIListItemContainer> etcMenuListItem;
	private bool isInitialized = false;

	// Use this for initialization
	private void InitComponents(){
		// Repeated opens reuse the rows already added instead of cloning them again.
		if (isInitialized) {
			return;
		}
		isInitialized = true;

		// フレンド
		AddListItem (StaticMessage.GetMessage ("$_MENU_FRIEND"), HomeMenuController.MenuType.Friend);

		// フレンド承認
		AddListItem (StaticMessage.GetMessage ("$_FRIENDGREETING_RECEIVE"), HomeMenuController.MenuType.Friend, HomeMenuController.MenuType.FriendGreetingReceive);

		// ヘルプ
		AddListItem (StaticMessage.GetMessage ("$_BANNER_HELP"), HomeMenuController.MenuType.HelpTips);

		// wiki
		AddURLListItem ("$_WIKI", GameContext.Instance.WikiUrl);

		// SNS連携
		AddListItem (StaticMessage.GetMessage ("$_SNSCONNECT_TEXT"), HomeMenuController.MenuType.SNSConnect);
		AddListItem (StaticMessage.GetMessage ("$_BANNER_DATAMIGRATION"), HomeMenuController.MenuType.DataMigration);

		// オプションダイアログ
		AddOptionListItem();
		
		// サポート
		AddURLListItem ("$_SUPPORT", GameContext.Instance.SupportUrl);

		// プライバシーポリシー
		AddURLListItem ("$_PRIVACY_POLICY", GameContext.Instance.PrivacyUrl);

		// 利用規約
		AddURLListItem ("$_TOS_BUTTON", GameContext.Instance.TOSUrl);

		// ゲームスタッフクレジット
		AddStaffCreditListItem ();

		// Set up after all rows exist, so the scroll bar sees the full list.
		scrollBar.Setup(scrollList, ScrollBar.scrollBarType.Menu);
	}

	//
	// MenuBase
	//

	public override void RequestMenuOpen ()
	{
        InitComponents();

		// 最初のメニュー
		OpenMenu (HomeMenuController.MenuType.SceneChange);
	}

	public override void RequestMenuClose (HomeMenuController.ResponseParameter param)
	{
		// Closing needs no cleanup and reports Ok with the requested next menu at once.
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	//
	// Function
	//

	// 画面に項目を追加するヒト
	private void AddListItem(string caption, HomeMenuController.MenuType menu) {
		AddListItem (caption, menu, menu);
	}
	
	/// <summary>
	/// The handler captures menu and initialMenu, so each row loads its own target. The friend
	/// greeting row loads the Friend menu but starts on FriendGreetingReceive.
	/// </summary>
	private void AddListItem(string caption, HomeMenuController.MenuType menu, HomeMenuController.MenuType initialMenu) {
		
		var clone = Instantiate(bannerSceneChange, Vector3.zero, Quaternion.identity) as UIListItemContainer;
		
		var banner = clone.GetComponentInChildren<BannerBase>();
		banner.button.Text = caption;
		
		// 下层项目面板的显示关联。
		banner.OnButtonClick += () => {
			SceneLoader.Instance.RequestLoadLevel(menu, initialMenu);
		};
		
		scrollList.AddItem(clone);
	}

	private void AddOptionListItem() {
		
		var clone = Instantiate(bannerSceneChange, Vector3.zero, Quaternion.identity) as UIListItemContainer;
		
		var banner = clone.GetComponentInChildren<BannerBase>();
		banner.button.Text = StaticMessage.GetMessage("$_BANNER_OPTION");
		
		banner.OnButtonClick += () => {
			// The dialog is looked up by name at click time, not when the row is built.
			GameObject optionDialog = GameObject.Find("OptionDialog");
			optionDialog.SendMessage("Open");
		};
		
		scrollList.AddItem(clone);
	}

	private void AddStaffCreditListItem() {
		
		var clone = Instantiate(bannerSceneChange, Vector3.zero, Quaternion.identity) as UIListItemContainer;
		
		var banner = clone.GetComponentInChildren<BannerBase>();
		banner.button.Text = StaticMessage.GetMessage("$_MENU_STAFFCREDIT");
		
		banner.OnButtonClick += () => {
			SceneLoader.Instance.RequestLoadLevel("StaffCredit", true, 6);
		};
		
		scrollList.AddItem(clone);
	}

	private void AddURLListItem(string label, string url) {
		
		var clone = Instantiate(bannerSceneChange, Vector3.zero, Quaternion.identity) as UIListItemContainer;
		
		var banner = clone.GetComponentInChildren<BannerBase>();
		// The label is a message key resolved when the row is built. The URL is captured at the
		// same time, so later changes to the GameContext value do not reach this row.
		banner.button.Text = StaticMessage.GetMessage(label);
		
		banner.OnButtonClick += () => {
			Application.OpenURL(url);
		};
		
		scrollList.AddItem(clone);
	}

}
