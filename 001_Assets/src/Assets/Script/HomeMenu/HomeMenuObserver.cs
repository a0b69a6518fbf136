/*
 * Static helpers that game-sequence code uses to reach home-menu objects by name. They enable or
 * disable every button under ShortcutBar through BroadcastMessage, and forward menu requests to
 * HomeMenuController through SendMessage. Each call does nothing when the named object is not
 * found.
 */
using UnityEngine;

/// <summary>
/// HomeMenu関連のオブジェクトを司るObserver。
/// ゲームシーケンスなどで呼び出されます。
/// </summary>
public static class HomeMenuObserver {

    /// <summary>
    /// ショートカットを有効化
    /// </summary>
    public static void ShortcutEnable() {

        GameObject shortcutBar =  GameObject.Find ("ShortcutBar");
        if (shortcutBar != null) {
            shortcutBar.BroadcastMessage ("SetControlState", UIButton.CONTROL_STATE.NORMAL);
        }
    }

    /// <summary>
    /// ショートカットを無効化
    /// </summary>
    public static void ShortcutDisable() {
        GameObject shortcutBar =  GameObject.Find ("ShortcutBar");
        if (shortcutBar != null) {
            shortcutBar.BroadcastMessage ("SetControlState", UIButton.CONTROL_STATE.DISABLED);
        } 
    }

    /// <summary>
    /// 引数でメニューを開く
    /// </summary>
    public static void RequestMenu(HomeMenuController.MenuType menuType) {
        GameObject HomeMenuController =  GameObject.Find ("HomeMenuController"); 
        if (HomeMenuController != null) {
            // Reaches HomeMenuController.RequestMenuOpen, which drops the request while
            // HomeMenuBase.IsBusy is set.
            HomeMenuController.SendMessage ("RequestMenuOpen",menuType);
        }
    }
	
	/// <summary>
    /// 引数でメニューを開く（戻り用）
    /// </summary>
    public static void RequestMenuBack(HomeMenuController.MenuType menuType)
	{
        // Both flags are stored before the request so BringInPanel and DismissPanel find them when
        // the panels switch and play the back transitions.
        ParamBank.Put(ParamBank.Key.MenuBringInBack, new object());
        ParamBank.Put(ParamBank.Key.MenuDismissBack, new object());
        RequestMenu(menuType);
    }
}
