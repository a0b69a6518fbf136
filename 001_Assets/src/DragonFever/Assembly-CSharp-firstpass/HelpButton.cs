/*
 * Acts as one row in the help lists. Setup stores a category id and a tip id. A category click
 * slides to the tips panel and fills it for that category; a tip click opens that tip's dialog.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour
{
    public HelpMenu helpMenu = null;

    public SpriteText caption = null;

    private int helpCategoryID;
    private int helpTipsID;

    public void Setup(string text, int categoryID, int tipsID)
    {
        caption.Text = text;
        helpCategoryID = categoryID;
        helpTipsID = tipsID;

    }

    /// <summary>
    /// カテゴリー名が押された場合
    /// </summary>
    public void OnSelectCategoryButton()
    {
        // UIパネルを遷移する
        helpMenu.panelCategory.Dismiss();
        helpMenu.panelTips.BringIn();

        // The panels start moving before the tips list is rebuilt for the stored category.
        helpMenu.OnChangeViewTipsList(helpCategoryID);
    }

    /// <summary>
    /// TIPS名が押された場合
    /// </summary>
    public void OnSelectTipsButton()
    {
        helpMenu.OnChangeViewTipsDialog(helpCategoryID, helpTipsID);
    }
}
