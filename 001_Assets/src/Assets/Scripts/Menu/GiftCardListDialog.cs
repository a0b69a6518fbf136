/*
 * Shows how many gift cards of each kind the player holds, along with a completion monster, in a
 * dialog. Initialize must run first: it hides the panel and creates the monster panels at zero
 * scale. Setup then fills each card slot by position from the response and shows the first monster
 * panel. It fades the background and brings the panel in, laying out the scroll list after the
 * transition. OnOKButton reverses Setup by restoring the fader and dismissing the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// プレゼントカードリスト表示ダイアログ
/// </summary>
public class GiftCardListDialog : MonoBehaviour {
    /// <summary>
    /// モンスターパネルのプレハブ
    /// </summary>
    public GameObject monsterPanelPrefab;

    /// <summary>
    /// リストパネル
    /// </summary>
    public UIPanel panel;

    /// <summary>
    /// モンスター画像用スクロールリスト
    /// </summary>
    public UIScrollList scrollList;

    /// <summary>
    /// モンスター画像用スクロールリストの中身オブジェクト
    /// </summary>
    public GameObject monsterPanelContainer;

    /// <summary>
    /// モンスター名
    /// </summary>
    public SpriteText monsterNameText;

    /// <summary>
    /// モンスターパラメータテキスト
    /// </summary>
    public SpriteText monsterParameterText;

    /// <summary>
    /// 進化前オブジェクト
    /// </summary>
    public GameObject monsterEvolutionBefore;

    /// <summary>
    /// 進化後オブジェクト
    /// </summary>
    public GameObject monsterEvolutionAfter;

    /// <summary>
    /// フェーダ
    /// </summary>
    public Fader fader;

    /// <summary>
    /// カードのリスト
    /// </summary>
    public SimSprite[] cards;

    // 表示用モンスターパネル
    private GameObject[] monsterPanels;

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize()
    {
        // Dismissing here keeps the dialog hidden until Setup brings it in.
        panel.Dismiss();

        monsterPanels = new GameObject[2];
        // Two panels are created under the scroll list container. Zero scale keeps them invisible
        // until Setup scales one up.
        for (int i = 0; i < 2; i++)
        {
            monsterPanels[i] = Instantiate(monsterPanelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            monsterPanels[i].transform.parent = monsterPanelContainer.transform;
            monsterPanels[i].transform.localPosition = Vector3.zero;
            monsterPanels[i].transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// カードリストのセットアップ
    /// </summary>
    /// <param name="response"></param>
    public void Setup(MessageGetGiftInfoResponse response)
    {
        List<MessageGiftCardInfo> cardInfo = response.GiftCards;
        for (int i = 0; i < cards.Length; ++i)
        {
            // Cards are matched to GiftCards by index. Slots past the end of the list show "-" and
            // the blackout state.
            if (i < cardInfo.Count)
            {
                int num = cardInfo[i].Num;
                cards[i].GetComponentInChildren<SpriteText>().Text
                    = string.Format(StaticMessage.GetMessage("$_GIFT_CARD_NUM"), num);
                // A count of 3 shows the normal state; a count of 0 or less shows blackout while
                // still displaying the number.
                if (0 < num)
                {
                    cards[i].SetStateByName("normal");
                } else
                {
                    cards[i].SetStateByName("blackout");
                }
            }
            else
            {
                // 情報がない場合はゼロ枚と判断させる
                cards[i].SetStateByName("blackout");
                cards[i].GetComponentInChildren<SpriteText>().Text = "-";
            }
        }

        // Only the first panel is set up and scaled to full size, using the response's completion
        // monster.
        monsterPanels[0].GetComponent<TutorialMonsterImage>().Setup(response.CompleteMonsterId);
        monsterPanels[0].transform.localScale = Vector3.one;

        fader.FadeOut();
        panel.BringIn();
        // The scroll list is repositioned once the panel transition fires, so items are laid out
        // at the panel's final placement.
        panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition transition)
        {
            scrollList.RepositionItems();
        });
    }

    /// <summary>
    /// OKボタン押下時
    /// </summary>
    public void OnOKButton()
    {
        // Reverses Setup: the fader is restored and the panel is dismissed.
        fader.FadeIn();
        panel.Dismiss();
    }

}
