/*
 * Carries a "roll_magical_gacha" request and its reply. The request lists material monster IDs
 * alongside a gacha id, a resource type and a price. The reply holds a result code and the
 * resulting monsters. In each class, FromObject copies into a default instance only the keys
 * present with the expected type, and ToObject writes every field back into a Hashtable.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
  public class MessageRollMagicalGachaRequest : BaseMessage {
    public MessageRollMagicalGachaRequest() : base() {
      this.GachaId = 0;
      // An empty list rather than null lets FromObject add IDs and lets ToObject build its
      // ArrayList copy without a null check.
      this.MaterialMonsterIds = new List<long>();
      this.ResourceType = 0;
      this.Price = 0;
    }

    /// <summary>
    /// Stores materialMonsterIds by reference, so later edits to the caller's list show up in
    /// ToObject. Passing null makes the ArrayList constructor in ToObject throw.
    /// </summary>
    public MessageRollMagicalGachaRequest(int gachaId, List<long> materialMonsterIds, int resourceType, int price) {
      this.GachaId = gachaId;
      this.MaterialMonsterIds = materialMonsterIds;
      this.ResourceType = resourceType;
      this.Price = price;
    }

    public override string MessageName {
      get { return "roll_magical_gacha"; }
    }

    public int GachaId { get; set; }

    public List<long> MaterialMonsterIds { get; set; }

    public int ResourceType { get; set; }

    public int Price { get; set; }

    public static MessageRollMagicalGachaRequest FromObject(Hashtable rootObject) {
      MessageRollMagicalGachaRequest message = new MessageRollMagicalGachaRequest();
      if (rootObject.ContainsKey("gacha_id") && rootObject["gacha_id"] is double) {
        message.GachaId = (int)(double)rootObject["gacha_id"];
      }
      if (rootObject.ContainsKey("material_monster_ids")) {
        ArrayList material_monster_ids = rootObject["material_monster_ids"] as ArrayList;
        if (material_monster_ids != null) {
          foreach (var material_monster_idsElem in material_monster_ids) {
            // IDs arrive as double and are cast to long. A double holds whole numbers exactly only
            // up to 2^53, so an ID of 9007199254740993 is read as 9007199254740992. Non-double
            // entries are skipped, and duplicate IDs are kept.
            if (material_monster_idsElem is double) {
              message.MaterialMonsterIds.Add((long)(double)material_monster_idsElem);
            }
          }
        }
      }
      if (rootObject.ContainsKey("resource_type") && rootObject["resource_type"] is double) {
        message.ResourceType = (int)(double)rootObject["resource_type"];
      }
      if (rootObject.ContainsKey("price") && rootObject["price"] is double) {
        message.Price = (int)(double)rootObject["price"];
      }
      return message;
    }

    public override Hashtable ToObject() {
      var rootObject = new Hashtable();
      rootObject.Add("gacha_id", this.GachaId);
      {
        // The new ArrayList holds boxed long values copied from the list.
        ArrayList material_monster_idsList = new ArrayList(this.MaterialMonsterIds);
        rootObject.Add("material_monster_ids", material_monster_idsList);
      }
      rootObject.Add("resource_type", this.ResourceType);
      rootObject.Add("price", this.Price);
      return rootObject;
    }
  }

  public class MessageRollMagicalGachaResponse : BaseMessage {
    public MessageRollMagicalGachaResponse() : base() {
      this.Result = 0;
      this.Monsters = new List<MessageMonsterInfo>();
    }

    public MessageRollMagicalGachaResponse(int result, List<MessageMonsterInfo> monsters) {
      this.Result = result;
      this.Monsters = monsters;
    }

    public override string MessageName {
      get { return "roll_magical_gacha"; }
    }

    public override int Result { get; set; }

    public List<MessageMonsterInfo> Monsters { get; set; }

    public static MessageRollMagicalGachaResponse FromObject(Hashtable rootObject) {
      MessageRollMagicalGachaResponse message = new MessageRollMagicalGachaResponse();
      // Result stays 0 when the key is missing or is not a double, which is indistinguishable from
      // a received result of 0.
      if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
        message.Result = (int)(double)rootObject["result"];
      }
      if (rootObject.ContainsKey("monsters")) {
        ArrayList monsters = rootObject["monsters"] as ArrayList;
        if (monsters != null) {
          foreach (var monstersElem in monsters) {
            Hashtable monstersDict = monstersElem as Hashtable;
            if (monstersDict != null) {
              // Non-Hashtable elements are skipped, so Monsters can be shorter than the received
              // array.
              message.Monsters.Add(MessageMonsterInfo.FromObject(monstersDict));
            }
          }
        }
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
      return rootObject;
    }
  }

}
