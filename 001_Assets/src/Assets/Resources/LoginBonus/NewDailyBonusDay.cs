/*
 * One day slot in the login bonus grid. Setup stores the day and its bonus info, writes the day
 * label, and shows only the sprites that match the bonus. A null info marks the current day, which
 * shows only the today marker. Tapping a slot that has info opens a dialog describing that day's
 * prizes.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class DailyBonusDay : MonoBehaviour
{
    const float SMALL_SCALE = 0.45f;
    const float BIG_SCALE = 0.65f;

    public SimSprite coinsSprite;
    public SimSprite coinsAndPresentSprite;
    public SimSprite presentSprite;
    public SimSprite gemSprite;
    public SimSprite todaySprite;
    public SpriteText text;

    private MessageLoginBonusInfo info;
    private int day;

    public void Setup(int _day, MessageLoginBonusInfo _info)
    {
        day = _day;
        info = _info;
        text.Text = string.Format(StaticMessage.GetMessage("$_DAILYBONUS_DAY"), _day);

        // For today every prize flag is false, so all prize sprites are hidden.
        bool isTodays = _info == null;
        bool haveCoins = !isTodays && _info.Coins;
        bool havePresent = !isTodays && _info.Present;
        bool haveGem = !isTodays && _info.Gem;
        bool isBig = !isTodays && _info.Big;
        float scale = isBig ? BIG_SCALE : SMALL_SCALE;

        EnableSprite(todaySprite, isTodays);
        // Coins together with a present use the combined sprite and hide the separate ones; the
        // gem sprite is shown independently of the others.
        EnableSprite(coinsAndPresentSprite, haveCoins && havePresent, scale);
        EnableSprite(coinsSprite, haveCoins && !havePresent, scale);
        EnableSprite(presentSprite, havePresent && !haveCoins, scale);
        EnableSprite(gemSprite, haveGem, scale);
    }

    void EnableSprite(SimSprite sprite, bool enabled)
    {
        if (sprite != null)
        {
            sprite.gameObject.SetActive(enabled);
        }
    }

    void EnableSprite(SimSprite sprite, bool enabled, float scale)
    {
        if (sprite != null)
        {
            EnableSprite(sprite, enabled);
            // Scale is applied only to shown sprites, and z stays at 1.
            if (enabled)
            {
                sprite.transform.localScale = new Vector3(scale, scale, 1.0f);
            }
        }
    }

    void OnTap()
    {
        // Today's slot has no info and ignores taps.
        if (info != null)
        {
            animation.Play("ButtonClick");
            SeHandler.Instance.Play(SeID.Decide);

            string detailFormat = StaticMessage.GetMessage("$_DAILYBONUS_NEXT_DETAIL");
            string details = PresentUtils.FormatContents(info.PresentInfo);

            string message = string.Format(detailFormat, day, details);
            ModalDialog.Small.OpenInFront(message);
        }
    }
}
