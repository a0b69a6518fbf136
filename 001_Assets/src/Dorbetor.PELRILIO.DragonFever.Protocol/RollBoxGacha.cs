/*
 * Holds the reply to a "roll_box_gacha" call and converts it to and from a loosely typed
 * Hashtable, where numbers arrive as double and nested records arrive as Hashtable inside
 * ArrayList. FromObject starts from a default-constructed message and overwrites a field only when
 * its key exists with the expected type, so missing or mistyped entries leave zero or an empty
 * list. ToObject writes every field back and turns each nested record into a Hashtable through
 * that record's own ToObject.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
  public class MessageRollBoxGachaResponse : BaseMessage {
    /// <summary>
    /// Starts every list empty rather than null, because FromObject appends to these lists and
    /// ToObject iterates them without null checks.
    /// </summary>
    public MessageRollBoxGachaResponse() : base() {
      this.Result = 0;
      this.Monsters = new List<MessageMonsterInfo>();
      this.GachaMonsters = new List<MessageGachaMonsterInfo>();
      this.MonsterCounts = new List<int>();
      this.SupplyButtonEnable = 0;
    }

    /// <summary>
    /// Stores the given lists by reference. If any of them is null, ToObject throws when it
    /// iterates or copies that list.
    /// </summary>
    public MessageRollBoxGachaResponse(int result, List<MessageMonsterInfo> monsters, List<MessageGachaMonsterInfo> gachaMonsters, List<int> monsterCounts, int supplyButtonEnable) {
      this.Result = result;
      this.Monsters = monsters;
      this.GachaMonsters = gachaMonsters;
      this.MonsterCounts = monsterCounts;
      this.SupplyButtonEnable = supplyButtonEnable;
    }

    public override string MessageName {
      get { return "roll_box_gacha"; }
    }

    public override int Result { get; set; }

    public List<MessageMonsterInfo> Monsters { get; set; }

    public List<MessageGachaMonsterInfo> GachaMonsters { get; set; }

    public List<int> MonsterCounts { get; set; }

    public int SupplyButtonEnable { get; set; }

    public static MessageRollBoxGachaResponse FromObject(Hashtable rootObject) {
      MessageRollBoxGachaResponse message = new MessageRollBoxGachaResponse();
      // Numbers are accepted only as double. A boxed int, which is what ToObject writes, fails
      // this test, so passing ToObject's output straight back here leaves Result at 0. The cast
      // drops any fraction: 2.9 becomes 2.
      if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
        message.Result = (int)(double)rootObject["result"];
      }
      if (rootObject.ContainsKey("monsters")) {
        ArrayList monsters = rootObject["monsters"] as ArrayList;
        if (monsters != null) {
          // Elements that are not Hashtable are skipped silently, so Monsters can be shorter than
          // the received array.
          foreach (var monstersElem in monsters) {
            Hashtable monstersDict = monstersElem as Hashtable;
            if (monstersDict != null) {
              message.Monsters.Add(MessageMonsterInfo.FromObject(monstersDict));
            }
          }
        }
      }
      if (rootObject.ContainsKey("gacha_monsters")) {
        ArrayList gacha_monsters = rootObject["gacha_monsters"] as ArrayList;
        if (gacha_monsters != null) {
          foreach (var gacha_monstersElem in gacha_monsters) {
            Hashtable gacha_monstersDict = gacha_monstersElem as Hashtable;
            if (gacha_monstersDict != null) {
              message.GachaMonsters.Add(MessageGachaMonsterInfo.FromObject(gacha_monstersDict));
            }
          }
        }
      }
      if (rootObject.ContainsKey("monster_counts")) {
        ArrayList monster_counts = rootObject["monster_counts"] as ArrayList;
        if (monster_counts != null) {
          foreach (var monster_countsElem in monster_counts) {
            // Non-double entries are dropped, so position i in MonsterCounts may not match
            // position i in the received array.
            if (monster_countsElem is double) {
              message.MonsterCounts.Add((int)(double)monster_countsElem);
            }
          }
        }
      }
      if (rootObject.ContainsKey("supply_button_enable") && rootObject["supply_button_enable"] is double) {
        message.SupplyButtonEnable = (int)(double)rootObject["supply_button_enable"];
      }
      return message;
    }

    public override Hashtable ToObject() {
      var rootObject = new Hashtable();
      rootObject.Add("result", this.Result);
      {
        ArrayList monstersList = new ArrayList();
        foreach (var monstersElem in this.Monsters) {
          monstersList.Add(monstersElem.ToObject());
        }
        rootObject.Add("monsters", monstersList);
      }
      {
        ArrayList gacha_monstersList = new ArrayList();
        foreach (var gacha_monstersElem in this.GachaMonsters) {
          gacha_monstersList.Add(gacha_monstersElem.ToObject());
        }
        rootObject.Add("gacha_monsters", gacha_monstersList);
      }
      {
        // Copies the ints into a new ArrayList, so later edits to MonsterCounts do not reach this
        // table. The values stay boxed int, not double.
        ArrayList monster_countsList = new ArrayList(this.MonsterCounts);
        rootObject.Add("monster_counts", monster_countsList);
      }
      rootObject.Add("supply_button_enable", this.SupplyButtonEnable);
      return rootObject;
    }
  }

}
