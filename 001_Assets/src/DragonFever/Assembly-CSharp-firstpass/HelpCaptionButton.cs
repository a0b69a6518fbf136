/*
 * Is the help menu's caption and back button. HelpMenu calls Setup again whenever the view
 * changes.
 */
using UnityEngine;

public class HelpCaptionButton : MonoBehaviour
{
    public HelpMenu helpMenu = null;

    public SpriteText caption = null;

    private int helpCategoryID;

    public void Setup(string text, int categoryID)
    {
        caption.Text = text;
        helpCategoryID = categoryID;
    }

    /// <summary>
    /// 戻るボタンが押された場合
    /// </summary>
    public void OnSelectBackButton()
    {
        // A negative id is set while the category list shows, so back leaves help; any other id
        // reverses to the category list.
        if (helpCategoryID < 0)
        {
            helpMenu.OnExitHelp();
        }
        else
        { 
            helpMenu.panelTips.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
            helpMenu.panelCategory.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
            helpMenu.OnChangeViewCategoryList();
        }
    }
}
