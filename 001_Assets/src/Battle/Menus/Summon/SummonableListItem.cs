/*
 * Fills one grid tile of the summonable-monster list from a monster id and opens that monster's
 * detail dialog when tapped.
 */
using UnityEngine;

public class SummonableListItem : MonoBehaviour
{
  public UIButton tile;
  public SimpleSprite monsterSprite;
  public SpriteText monsterNumber;

  public int MonsterId{ get; private set; }

  public void Setup(int monsterId)
  {
    MonsterId = monsterId;

    // The tile stays hidden and disabled when the id is 0 or less, which is how the summonable
    // list pads empty slots, or when no data row exists for it.
    bool show = false;
    if (monsterId > 0)
    {
      DataMonsterRow monster = DataTableUtility.GetMonsterData(monsterId);
      if (monster != null)
      {
        monsterSprite.SetMaterial(ResidentModule.Instance.MaterialBank.GetMonsterIconMaterial(monster.icon_no));
        monsterSprite.SetLowerLeftPixel(MonsterMenuUtility.LowerLeftPixel(monster.icon_no));
        // Shows the monster's book number, not its id.
        monsterNumber.Text = monster.book_id.ToString();
        show = true;
      }
    }

    monsterSprite.gameObject.SetActive(show);
    monsterNumber.gameObject.SetActive(show);
    tile.SetControlState((show) ? UIButton.CONTROL_STATE.ACTIVE : UIButton.CONTROL_STATE.DISABLED);
  }

  private void OnTap()
  {
    if (MonsterId > 0)
    {
      MonsterDetailDialog.Instance.ShowDialog(MonsterId);
    }
  }
}
