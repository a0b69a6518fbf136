/*
 * Binds one summon entry to a tab: Setup sets the icon state from its gacha type, deselects and
 * shows the tab, and a tap, ignored while the summon menu is busy, makes the menu show that entry.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class SummonTab : AbstractTab
{
  public SimSprite icon;
  public SimSprite freeSprite;

  public MessageSummonInfo summonInfo { get; private set; }

  public void Setup(MessageSummonInfo summonInfo)
  {
    this.summonInfo = summonInfo;
    int state = SummonMenu.GetSpriteStateFrom(summonInfo);
    icon.defaultState = state;
    icon.SetState(state);
    SetSelected(false);
    gameObject.SetActive(true);
    // The free badge appears only when a single roll costs 0.
    freeSprite.gameObject.SetActive(summonInfo.SinglePrice.Price == 0);
  }

  private void OnTap()
  {
    if (!SummonMenu.IsBusy)
    {
      icon.gameObject.animation.Play("ButtonClick");
      SeHandler.Instance.Play(14);
      SummonMenu.Instance.Show(summonInfo);
    }
  }
}
