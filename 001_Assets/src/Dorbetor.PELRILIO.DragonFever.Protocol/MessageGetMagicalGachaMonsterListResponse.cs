/*
 * Converts the reply to the magical gacha monster request between a Hashtable and properties: a
 * result code plus a flat list of integers. FromObject begins from an empty list and appends each
 * array element that is a double, truncated to int, so [7.0, null, 9.5] yields {7, 9}. ToObject
 * copies the list into an ArrayList of boxed ints.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：奇跡のガチャのモンスター情報の取得
  /// </summary>
  public class MessageGetMagicalGachaMonsterListResponse : BaseMessage
  {
    public MessageGetMagicalGachaMonsterListResponse() : base()
    {
      Result = (int)0;
      MonsterInfos = new List<int>();
    }

    /// <summary>
    /// The list is stored by reference, and null makes ToObject throw, because the ArrayList
    /// constructor rejects a null collection.
    /// </summary>
    public MessageGetMagicalGachaMonsterListResponse(
      int result,
      List<int> monsterInfos
    ) : base()
    {
      Result = result;
      MonsterInfos = monsterInfos;
    }

    public override string MessageName
    {
      get { return "get_magical_gacha_monster_list"; }
    }

    public override int Result
    {
      get;
      set;
    }

    public List<int> MonsterInfos
    {
      get;
      set;
    }

    public static MessageGetMagicalGachaMonsterListResponse FromObject(Hashtable rootObject)
    {
      var message = new MessageGetMagicalGachaMonsterListResponse();

      if (rootObject.ContainsKey("result") && rootObject["result"] is double)
      {
        message.Result = (int)((double)rootObject["result"]);
      }

      if (rootObject.ContainsKey("monster_infos"))
      {
        var source_monsterInfos = rootObject["monster_infos"] as ArrayList;
        if (source_monsterInfos != null)
        {
          foreach (var arrayItem in source_monsterInfos)
          {
            if (arrayItem is double)
            {
              message.MonsterInfos.Add((int)((double)arrayItem));
            }
          }
        }
      }

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      rootObject.Add("result", Result);
      rootObject.Add("monster_infos", new ArrayList(MonsterInfos));

      return rootObject;
    }
  }
}
