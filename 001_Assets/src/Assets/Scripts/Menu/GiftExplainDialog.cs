/*
 * Shows a title and a scrollable explanation text in a dialog. Start makes a scrollbar from the
 * prefab and parents it under the panel's "Parts" child. Update re-lays out the scroll list and
 * rebinds the scrollbar on every frame while the panel is transitioning, plus one more frame after
 * it stops. Setup sets the texts and brings the panel in; OnOKButton dismisses it.
 */
using UnityEngine;

/// <summary>
/// プレゼントオプション説明ダイアログ
/// </summary>
public class GiftExplainDialog : MonoBehaviour {
    /// <summary>
    /// ダイアログパネル
    /// </summary>
    public UIPanel panel;

    /// <summary>
    /// フェーダー(ビューを隠す)
    /// </summary>
    public Fader fader;

    /// <summary>
    /// タイトルテキスト
    /// </summary>
    public SpriteText title;

    /// <summary>
    /// 説明テキスト
    /// </summary>
    public SpriteText explain;


    /// <summary>
    /// 説明テキスト用スクロールリスト
    /// </summary>
    public UIScrollList scrollList;

    /// <summary>
    /// スクロールバーのプレハブ
    /// </summary>
    public ScrollBar scrollBar;
    private ScrollBar scrollBarClone;

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize()
    {
        panel.Dismiss();
    }

    private void Start()
    {
        // The clone is parented under the panel's child named "Parts", so the panel must have such
        // a child.
        scrollBarClone = (ScrollBar)Instantiate(scrollBar);
        Transform parts = panel.transform.FindChild("Parts");
        scrollBarClone.transform.parent = parts.transform;
    }

    /// <summary>
    /// Holds the transition state from the previous frame; Update compares it with the current
    /// state.
    /// </summary>
    private bool befTransition = false;
    private void Update()
    {
        // 非遷移中判定に一定時間掛かる場合があるので、スクロールバー表示前に再計算を行える用な仕組み
        if ((panel.IsTransitioning) || (befTransition && !panel.IsTransitioning))
        {
            // Skipped until Start has created the clone.
            if (scrollBarClone != null)
            {
                scrollList.RepositionItems();
                scrollBarClone.Setup(scrollList);
            }
        }
        // Recorded after the check so the next frame can see the transition ending.
        befTransition = panel.IsTransitioning;
    }

    /// <summary>
    /// 説明ダイアログのセットアップ
    /// </summary>
    /// <param name="titleStr">タイトル</param>
    /// <param name="explainStr">説明文</param>
    public void Setup(string titleStr, string explainStr)
    {
        title.Text = titleStr;
        explain.Text = explainStr;

        fader.FadeOut();
        panel.BringIn();

        // Also repositions once from the transition delegate, in addition to the passes in Update.
        panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition transition)
        {
            scrollList.RepositionItems();

        });
    }

    /// <summary>
    /// OKボタン押下事件
    /// </summary>
    public void OnOKButton()
    {
        // Reverses Setup: the fader is restored and the panel is dismissed.
        fader.FadeIn();
        panel.Dismiss();
    }
}
