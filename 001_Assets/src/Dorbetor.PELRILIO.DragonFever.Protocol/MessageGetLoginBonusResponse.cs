/*
 * Converts the login bonus reply between a Hashtable and typed properties: a result code, three
 * integer fields and two lists, one of present groups and one of schedule entries. FromObject
 * starts from the defaults of the parameterless constructor and overwrites a value only when its
 * key holds the expected type, so absent keys leave zeros and empty lists. Nested tables go to
 * MessagePresentGroupInfo.FromObject and MessageLoginBonusInfo.FromObject. ToObject mirrors this
 * by calling each element's ToObject.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：ログインボーナス情報の取得
  /// </summary>
  public class MessageGetLoginBonusResponse : BaseMessage
  {
    public MessageGetLoginBonusResponse() : base()
    {
      Result = (int)0;
      TotalLoginCount = (int)0;
      BonusType = (int)0;
      NextBigBonusIn = (int)0;
      BonusPresents = new List<MessagePresentGroupInfo>();
      BonusSchedule = new List<MessageLoginBonusInfo>();
    }

    /// <summary>
    /// Both lists are kept by reference, not copied, and passing null for either makes ToObject
    /// throw when it enumerates that list.
    /// </summary>
    public MessageGetLoginBonusResponse(
      int result,
      int totalLoginCount,
      int bonusType,
      int nextBigBonusIn,
      List<MessagePresentGroupInfo> bonusPresents,
      List<MessageLoginBonusInfo> bonusSchedule
    ) : base()
    {
      Result = result;
      TotalLoginCount = totalLoginCount;
      BonusType = bonusType;
      NextBigBonusIn = nextBigBonusIn;
      BonusPresents = bonusPresents;
      BonusSchedule = bonusSchedule;
    }

    public override string MessageName
    {
      get { return "get_login_bonus"; }
    }

    public override int Result
    {
      get;
      set;
    }

    public int TotalLoginCount
    {
      get;
      set;
    }

    public int BonusType
    {
      get;
      set;
    }

    public int NextBigBonusIn
    {
      get;
      set;
    }

    public List<MessagePresentGroupInfo> BonusPresents
    {
      get;
      set;
    }

    public List<MessageLoginBonusInfo> BonusSchedule
    {
      get;
      set;
    }

    public static MessageGetLoginBonusResponse FromObject(Hashtable rootObject)
    {
      var message = new MessageGetLoginBonusResponse();

      if (rootObject.ContainsKey("result") && rootObject["result"] is double)
      {
        message.Result = (int)((double)rootObject["result"]);
      }

      // The int cast truncates toward zero, so 12.0 and 12.6 both give 12. A value boxed as int or
      // long rather than double fails the type test, and the count stays 0.
      if (rootObject.ContainsKey("total_login_count") && rootObject["total_login_count"] is double)
      {
        message.TotalLoginCount = (int)((double)rootObject["total_login_count"]);
      }

      if (rootObject.ContainsKey("bonus_type") && rootObject["bonus_type"] is double)
      {
        message.BonusType = (int)((double)rootObject["bonus_type"]);
      }

      if (rootObject.ContainsKey("next_big_bonus_in") && rootObject["next_big_bonus_in"] is double)
      {
        message.NextBigBonusIn = (int)((double)rootObject["next_big_bonus_in"]);
      }

      // A bonus_presents value that is not an ArrayList, such as a single table, is ignored
      // entirely and leaves BonusPresents empty.
      if (rootObject.ContainsKey("bonus_presents"))
      {
        var source_bonusPresents = rootObject["bonus_presents"] as ArrayList;
        if (source_bonusPresents != null)
        {
          foreach (var arrayItem in source_bonusPresents)
          {
            var item = arrayItem as Hashtable;
            if (item != null)
            {
              message.BonusPresents.Add(MessagePresentGroupInfo.FromObject(item));
            }
          }
        }
      }

      if (rootObject.ContainsKey("bonus_schedule"))
      {
        var source_bonusSchedule = rootObject["bonus_schedule"] as ArrayList;
        if (source_bonusSchedule != null)
        {
          foreach (var arrayItem in source_bonusSchedule)
          {
            var item = arrayItem as Hashtable;
            if (item != null)
            {
              message.BonusSchedule.Add(MessageLoginBonusInfo.FromObject(item));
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
      rootObject.Add("total_login_count", TotalLoginCount);
      rootObject.Add("bonus_type", BonusType);
      rootObject.Add("next_big_bonus_in", NextBigBonusIn);

      // Element order is preserved, so index i in BonusPresents maps to index i in the written
      // array.
      var target_bonusPresents = new ArrayList();
      foreach (var item in BonusPresents)
      {
        target_bonusPresents.Add(item.ToObject());
      }
      rootObject.Add("bonus_presents", target_bonusPresents);

      // bonus_schedule is always written, as an empty array when BonusSchedule has no entries, so
      // the key is present in every table this returns.
      var target_bonusSchedule = new ArrayList();
      foreach (var item in BonusSchedule)
      {
        target_bonusSchedule.Add(item.ToObject());
      }
      rootObject.Add("bonus_schedule", target_bonusSchedule);

      return rootObject;
    }
  }
}
