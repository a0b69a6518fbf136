/*
 * Converts the hatsutomo bonus info reply between a Hashtable and typed properties. FromObject
 * starts from the parameterless constructor's defaults, which are zero counts and an empty list.
 * It overwrites a field only when its key is present with the expected type, so missing or
 * malformed fields keep their defaults instead of throwing. Each bonus entry goes to
 * MessageHatsutomoBonusInfo.FromObject, and ToObject reverses the walk by calling each entry's
 * ToObject. MessageName matches the request's, which pairs the two.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：はつともボーナス情報 Response
  /// </summary>
  public class MessageGetHatsutomoInfoResponse : BaseMessage
  {
    public MessageGetHatsutomoInfoResponse() : base()
    {
      Result = (int)0;
      HatsutomoNum = (int)0;
      HatsutomoBonuses = new List<MessageHatsutomoBonusInfo>();
    }

    /// <summary>
    /// Stores the given list reference as is, without copying it, and a null list makes ToObject
    /// throw when it walks HatsutomoBonuses.
    /// </summary>
    public MessageGetHatsutomoInfoResponse(
      int result,
      int hatsutomoNum,
      List<MessageHatsutomoBonusInfo> hatsutomoBonuses
    ) : base()
    {
      Result = result;
      HatsutomoNum = hatsutomoNum;
      HatsutomoBonuses = hatsutomoBonuses;
    }

    public override string MessageName
    {
      get { return "get_hatsutomo_info"; }
    }

    public override int Result
    {
      get;
      set;
    }

    public int HatsutomoNum
    {
      get;
      set;
    }

    public List<MessageHatsutomoBonusInfo> HatsutomoBonuses
    {
      get;
      set;
    }

    public static MessageGetHatsutomoInfoResponse FromObject(Hashtable rootObject)
    {
      var message = new MessageGetHatsutomoInfoResponse();

      if (rootObject.ContainsKey("result") && rootObject["result"] is double)
      {
        // Numbers must arrive boxed as double: 2.9 is truncated toward zero to 2, and a value
        // boxed as int fails the type test, so Result stays 0.
        message.Result = (int)((double)rootObject["result"]);
      }

      if (rootObject.ContainsKey("hatsutomo_num") && rootObject["hatsutomo_num"] is double)
      {
        message.HatsutomoNum = (int)((double)rootObject["hatsutomo_num"]);
      }

      if (rootObject.ContainsKey("hatsutomo_bonuses"))
      {
        var source_hatsutomoBonuses = rootObject["hatsutomo_bonuses"] as ArrayList;
        if (source_hatsutomoBonuses != null)
        {
          foreach (var arrayItem in source_hatsutomoBonuses)
          {
            var item = arrayItem as Hashtable;
            if (item != null)
            {
              message.HatsutomoBonuses.Add(MessageHatsutomoBonusInfo.FromObject(item));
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
      rootObject.Add("hatsutomo_num", HatsutomoNum);

      var target_hatsutomoBonuses = new ArrayList();
      foreach (var item in HatsutomoBonuses)
      {
        target_hatsutomoBonuses.Add(item.ToObject());
      }
      rootObject.Add("hatsutomo_bonuses", target_hatsutomoBonuses);

      return rootObject;
    }
  }
}
