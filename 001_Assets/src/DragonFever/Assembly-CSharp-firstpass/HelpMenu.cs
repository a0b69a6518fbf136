/*
 * Builds a two-level help browser: a fixed table of six categories and tips from DataTipTable. The
 * category list is built once at start, and the tips list is rebuilt each time a category is
 * chosen. HelpButton rows call back into the list and dialog methods, and the shared caption
 * button is set up again on each view change so its back action knows whether to return to
 * categories or exit to the Home scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpMenu : EtcMenu.Base
{
    #region 定義
    [UnityEngine.SerializeField] public UIPanel panelCategory = null;
    [UnityEngine.SerializeField] public UIScrollList scrollListCategory = null;
    [UnityEngine.SerializeField] public UIListItemContainer categoryItem = null;

    [UnityEngine.SerializeField] public UIPanel panelTips = null;
    [UnityEngine.SerializeField] public UIScrollList scrollListTips = null;
    [UnityEngine.SerializeField] public UIListItemContainer tipsItem = null;

    [UnityEngine.SerializeField] public HelpCaptionButton captionButton = null;

    /// <summary>
    /// Static, so it is shared by every instance and survives menu reloads. CreateTable fills it
    /// once, and later calls return early while it holds rows.
    /// </summary>
    public static DataCategoryRow[] data { get; private set; }
    public static void CreateTable()
    {
        if (data != null && data.Length > 0) {
            return;
        }

        data = new DataCategoryRow[]{ 
            new DataCategoryRow(1, "$_TIPS_CATEGORY_1"),
            new DataCategoryRow(2, "$_TIPS_CATEGORY_2"),
            new DataCategoryRow(3, "$_TIPS_CATEGORY_3"),
            new DataCategoryRow(4, "$_TIPS_CATEGORY_4"),
            new DataCategoryRow(5, "$_TIPS_CATEGORY_5"),
            new DataCategoryRow(6, "$_TIPS_CATEGORY_6")
        };
    }

    #endregion //定義
 
    #region Helpメニュー

    /// <summary>
    /// While either panel is moving, its scroll list is repositioned on every step so the items
    /// follow the panel.
    /// </summary>
    public override void UpdateStep()
    {
        if (panelCategory.IsTransitioning)
        {
            scrollListCategory.RepositionItems();
        }

        if (panelTips.IsTransitioning)
        {
            scrollListTips.RepositionItems();
        }
    }

    public override void CallbackAfterStart()
    {
        // テーブルデータ作成
        CreateTable();
        // Both tables are built before any rows, because the category rows and later tips lists
        // read them.
        DataTipTable.CreateTable();

        // カテゴリリストの作成
        foreach(DataCategoryRow category in data)
        {
            // カテゴリを作成
            UIListItemContainer item = Instantiate(categoryItem, Vector3.zero, Quaternion.identity) as UIListItemContainer;
            HelpButton itemButton = item.GetComponentInChildren<HelpButton>();
            itemButton.helpMenu = this;
            // Category rows pass 0 as the tip id; their click handler uses only the category id.
            itemButton.Setup(category.title, category.category_id, 0);

            // スクロールリストに作成したアイテムを登録
            scrollListCategory.AddItem(item);
        }

        // 画面初期化
        OnChangeViewCategoryList();
    }


    public override void RequestMenuOpen()
    {
        OpenMenu(HomeMenuController.MenuType.HelpTips);
    }

    public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
    {
        param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
    }

    /// <summary>
    /// カテゴリリストを表示
    /// </summary>
    public void OnChangeViewCategoryList()
    {
        // Returns to the category view by clearing the tips list, toggling which list is active
        // and setting the caption id to -1 so back exits help.
        scrollListTips.ClearList(true);

        scrollListCategory.gameObject.SetActive(true);
        scrollListTips.gameObject.SetActive(false);

        captionButton.Setup("$_TIPS_TITLE", -1);
    }

    /// <summary>
    /// TIPSリストを表示
    /// </summary>
    public void OnChangeViewTipsList(int categoryID)
    {
        scrollListTips.ClearList(true);

        // This local list hides the static data field inside this method, which is why the
        // category loop below uses HelpMenu.data explicitly.
        List<DataTipRow> data = new List<DataTipRow>();
        foreach (DataTipRow tips in DataTipTable.Data)
        {
            if (tips.category_id == categoryID)
            {
                data.Add(tips);
            }
        }

        // With no tips in the category, only the clear above takes effect: the active lists and
        // the caption stay as they were.
        if (0 < data.Count)
        {
            // TIPSリストを作成
            foreach (DataTipRow tips in data)
            {
                // TIPSを作成
                UIListItemContainer item = Instantiate(tipsItem, Vector3.zero, Quaternion.identity) as UIListItemContainer;
                HelpButton itemButton = item.GetComponentInChildren<HelpButton>();
                itemButton.helpMenu = this;
                itemButton.Setup(tips.title, tips.category_id, tips.tips_id);

                // スクロールリストに作成したアイテムを登録
                scrollListTips.AddItem(item);
            }

            scrollListCategory.gameObject.SetActive(false);
            scrollListTips.gameObject.SetActive(true);

            // The caption takes the matching category's title and id, so back now returns to the
            // category list.
            foreach (DataCategoryRow category in HelpMenu.data)
            {
                if (category.category_id == categoryID)
                {
                    captionButton.Setup(category.title, categoryID);
                }
            }
        }
    }

    /// <summary>
    /// TIPSメッセージ表示
    /// </summary>
    public void OnChangeViewTipsDialog(int categoryID, int tipsID)
    {
        // The tip is looked up by tipsID alone, and no dialog opens when no row is found.
        // Otherwise its desc key is localized and shown with an empty title and a close label.
        DataTipRow d = DataTableUtility.GetTipsRow(tipsID);
        if (d != null)
        {
            var text = StaticMessage.GetMessage(d.desc);
            var dialog = new ModalDialogSNS.ResponseParameterSNS(string.Empty, text);
            dialog.yesButtonText = StaticMessage.GetMessage("$_CLOSE");
            ModalDialog.SNS.Open(dialog); 
        }
    }

    /// <summary>
    /// 戻る
    /// </summary>
    public void OnExitHelp()
    {
        SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.SceneChange;
        // Sets the initial menu first, so the Home scene opens with that menu type after loading.
        SceneLoader.Instance.RequestLoadLevel("Home", true, 6, true);
    }
    
    public override void OnBackButton()
    {
        // The device back key goes through the caption button, so it acts the same as the
        // on-screen back button.
        captionButton.OnSelectBackButton();
    }

    /// <summary>
    /// カテゴリマスタ定義
    /// </summary>
    public class DataCategoryRow
    {
        public int    category_id = 0;
        /// <summary>
        /// Holds a message key such as "$_TIPS_CATEGORY_1", which is passed unchanged to the button
        /// captions.
        /// </summary>
        public string title = null;

        public DataCategoryRow(int category_id, string title)
        {
            this.category_id = category_id;
            this.title = title;
        }
    }

#endregion
}
