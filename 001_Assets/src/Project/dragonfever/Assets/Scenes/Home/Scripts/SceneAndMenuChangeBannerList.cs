/*
 * Fills a scroll list with four banner buttons, for the friend, help, social-connect and
 * data-migration menus. Each button is made from the prefab, with a caption looked up by message
 * key. A click re-shows the menu through HomeMenuObserver when SceneLoader already holds it as the
 * extra menu; otherwise it asks SceneLoader to load that menu.
 */
using UnityEngine;

public class SceneAndMenuChangeBannerList : MonoBehaviour
{
	public Object prefab;
	public UIScrollList scrollList;
	
	// Use this for initialization
	void Start ()
	{
		AddListItem(StaticMessage.GetMessage("$_MENU_FRIEND"),			HomeMenuController.MenuType.Friend);
		AddListItem(StaticMessage.GetMessage("$_BANNER_HELP"),			HomeMenuController.MenuType.HelpTips);
		AddListItem(StaticMessage.GetMessage("$_SNSCONNECT_TEXT"),		HomeMenuController.MenuType.SNSConnect);
		AddListItem(StaticMessage.GetMessage("$_BANNER_DATAMIGRATION"),	HomeMenuController.MenuType.DataMigration);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}	

	void AddListItem(string caption, HomeMenuController.MenuType menu)
	{
		// 先にボタンを作る
		GameObject button;
		button = Instantiate(prefab) as GameObject;			
		BannerBase banner = button.GetComponentInChildren<BannerBase>();
		banner.button.Text = caption;
		// Each handler captures the menu value of its own call, so the four buttons stay distinct.
		banner.OnButtonClick += () =>
		{
			if(SceneLoader.Instance.RequestExtraMenu == menu)
			{	// すでにシーンが表示されていた
				// シーン切り替えを行わず、表示を切り替える
				HomeMenuObserver.RequestMenu(menu);
			}
			else	// Not active
			{	// 通常のシーン切り替え
				// Scene切り替え
		      	SceneLoader.Instance.RequestLoadLevel(menu);	// 通常はメニューと置き換えるだけ
			}
		};
		scrollList.AddItem(button);
	}
}
