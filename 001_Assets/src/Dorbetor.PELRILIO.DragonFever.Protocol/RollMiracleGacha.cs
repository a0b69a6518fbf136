/*
 * Holds the "roll_miracle_gacha" request and reply, which match the roll_gacha pair field for
 * field. Five integers go out, and a result code comes back with lists of monsters, present items
 * and present monsters. Both classes follow the same pattern: FromObject starts from defaults and
 * overwrites only the fields the table supplies with the right type, and ToObject emits every key.
 * Request and reply return the same message name, so that name alone does not say which class a
 * table belongs to.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
  public class MessageRollMiracleGachaRequest : BaseMessage {
    /// <summary>
    /// All five fields start at zero, which is also the value FromObject leaves when a key is
    /// missing.
    /// </summary>
    public MessageRollMiracleGachaRequest() : base() {
      this.GachaId = 0;
      this.Count = 0;
      this.ResourceType = 0;
      this.ServiceType = 0;
      this.Price = 0;
    }

    public MessageRollMiracleGachaRequest(int gachaId, int count, int resourceType, int serviceType, int price) {
      this.GachaId = gachaId;
      this.Count = count;
      this.ResourceType = resourceType;
      this.ServiceType = serviceType;
      this.Price = price;
    }

    public override string MessageName {
      get { return "roll_miracle_gacha"; }
    }

    public int GachaId { get; set; }

    public int Count { get; set; }

    public int ResourceType { get; set; }

    public int ServiceType { get; set; }

    public int Price { get; set; }

    public static MessageRollMiracleGachaRequest FromObject(Hashtable rootObject) {
      MessageRollMiracleGachaRequest message = new MessageRollMiracleGachaRequest();
      // Only double values are taken; a string such as "5" or a boxed int is ignored. For example,
      // {gacha_id: 7.0, count: "10"} yields GachaId 7 and Count 0.
      if (rootObject.ContainsKey("gacha_id") && rootObject["gacha_id"] is double) {
        message.GachaId = (int)(double)rootObject["gacha_id"];
      }
      if (rootObject.ContainsKey("count") && rootObject["count"] is double) {
        message.Count = (int)(double)rootObject["count"];
      }
      if (rootObject.ContainsKey("resource_type") && rootObject["resource_type"] is double) {
        message.ResourceType = (int)(double)rootObject["resource_type"];
      }
      if (rootObject.ContainsKey("service_type") && rootObject["service_type"] is double) {
        message.ServiceType = (int)(double)rootObject["service_type"];
      }
      if (rootObject.ContainsKey("price") && rootObject["price"] is double) {
        message.Price = (int)(double)rootObject["price"];
      }
      return message;
    }

    /// <summary>
    /// Every key is written as a boxed int, including the ones that are zero.
    /// </summary>
    public override Hashtable ToObject() {
      var rootObject = new Hashtable();
      rootObject.Add("gacha_id", this.GachaId);
      rootObject.Add("count", this.Count);
      rootObject.Add("resource_type", this.ResourceType);
      rootObject.Add("service_type", this.ServiceType);
      rootObject.Add("price", this.Price);
      return rootObject;
    }
  }

  public class MessageRollMiracleGachaResponse : BaseMessage {
    /// <summary>
    /// Non-null empty lists are needed by FromObject, which appends to them, and by ToObject, which
    /// iterates them.
    /// </summary>
    public MessageRollMiracleGachaResponse() : base() {
      this.Result = 0;
      this.Monsters = new List<MessageMonsterInfo>();
      this.PresentItems = new List<MessageResourceInfo>();
      this.PresentMonsters = new List<MessageMonsterInfo>();
    }

    /// <summary>
    /// If any list is passed as null, ToObject throws in the foreach over that list.
    /// </summary>
    public MessageRollMiracleGachaResponse(int result, List<MessageMonsterInfo> monsters, List<MessageResourceInfo> presentItems, List<MessageMonsterInfo> presentMonsters) {
      this.Result = result;
      this.Monsters = monsters;
      this.PresentItems = presentItems;
      this.PresentMonsters = presentMonsters;
    }

    public override string MessageName {
      get { return "roll_miracle_gacha"; }
    }

    public override int Result { get; set; }

    public List<MessageMonsterInfo> Monsters { get; set; }

    public List<MessageResourceInfo> PresentItems { get; set; }

    public List<MessageMonsterInfo> PresentMonsters { get; set; }

    public static MessageRollMiracleGachaResponse FromObject(Hashtable rootObject) {
      MessageRollMiracleGachaResponse message = new MessageRollMiracleGachaResponse();
      if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
        message.Result = (int)(double)rootObject["result"];
      }
      // When the key is absent or its value is not an ArrayList, Monsters stays as the empty list
      // set by the constructor.
      if (rootObject.ContainsKey("monsters")) {
        ArrayList monsters = rootObject["monsters"] as ArrayList;
        if (monsters != null) {
          foreach (var monstersElem in monsters) {
            Hashtable monstersDict = monstersElem as Hashtable;
            if (monstersDict != null) {
              message.Monsters.Add(MessageMonsterInfo.FromObject(monstersDict));
            }
          }
        }
      }
      if (rootObject.ContainsKey("present_items")) {
        ArrayList present_items = rootObject["present_items"] as ArrayList;
        if (present_items != null) {
          foreach (var present_itemsElem in present_items) {
            Hashtable present_itemsDict = present_itemsElem as Hashtable;
            if (present_itemsDict != null) {
              // Each element is parsed by MessageResourceInfo.FromObject, and non-Hashtable
              // elements are skipped without error.
              message.PresentItems.Add(MessageResourceInfo.FromObject(present_itemsDict));
            }
          }
        }
      }
      if (rootObject.ContainsKey("present_monsters")) {
        ArrayList present_monsters = rootObject["present_monsters"] as ArrayList;
        if (present_monsters != null) {
          foreach (var present_monstersElem in present_monsters) {
            Hashtable present_monstersDict = present_monstersElem as Hashtable;
            if (present_monstersDict != null) {
              message.PresentMonsters.Add(MessageMonsterInfo.FromObject(present_monstersDict));
            }
          }
        }
      }
      return message;
    }

    /// <summary>
    /// Output arrays keep list order, and empty lists are still written as empty arrays rather than
    /// left out.
    /// </summary>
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
        ArrayList present_itemsList = new ArrayList();
        foreach (var present_itemsElem in this.PresentItems) {
          present_itemsList.Add(present_itemsElem.ToObject());
        }
        rootObject.Add("present_items", present_itemsList);
      }
      {
        ArrayList present_monstersList = new ArrayList();
        foreach (var present_monstersElem in this.PresentMonsters) {
          present_monstersList.Add(present_monstersElem.ToObject());
        }
        rootObject.Add("present_monsters", present_monstersList);
      }
      return rootObject;
    }
  }

}
