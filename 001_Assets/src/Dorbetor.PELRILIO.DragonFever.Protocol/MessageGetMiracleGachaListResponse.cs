/*
 * Converts the miracle gacha list reply between a Hashtable and a result code plus two lists,
 * gacha entries and rare entries. FromObject fills a default instance and reads each list only
 * when its key holds an ArrayList. It keeps just the elements that are Hashtables, which go to
 * MessageMiracleGachaInfo.FromObject and MessageGachaRareInfo.FromObject. ToObject writes result,
 * gachas and rare_infos, serialising each element through its own ToObject in list order.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：奇跡のガチャの取得
  /// </summary>
  public class MessageGetMiracleGachaListResponse : BaseMessage
  {
    public MessageGetMiracleGachaListResponse() : base()
    {
      Result = (int)0;
      Gachas = new List<MessageMiracleGachaInfo>();
      RareInfos = new List<MessageGachaRareInfo>();
    }

    /// <summary>
    /// Both lists are stored by reference, and either being null makes ToObject throw when it
    /// enumerates that list.
    /// </summary>
    public MessageGetMiracleGachaListResponse(
      int result,
      List<MessageMiracleGachaInfo> gachas,
      List<MessageGachaRareInfo> rareInfos
    ) : base()
    {
      Result = result;
      Gachas = gachas;
      RareInfos = rareInfos;
    }

    public override string MessageName
    {
      get { return "get_miracle_gacha_list"; }
    }

    public override int Result
    {
      get;
      set;
    }

    public List<MessageMiracleGachaInfo> Gachas
    {
      get;
      set;
    }

    public List<MessageGachaRareInfo> RareInfos
    {
      get;
      set;
    }

    public static MessageGetMiracleGachaListResponse FromObject(Hashtable rootObject)
    {
      var message = new MessageGetMiracleGachaListResponse();

      if (rootObject.ContainsKey("result") && rootObject["result"] is double)
      {
        message.Result = (int)((double)rootObject["result"]);
      }

      if (rootObject.ContainsKey("gachas"))
      {
        var source_gachas = rootObject["gachas"] as ArrayList;
        if (source_gachas != null)
        {
          foreach (var arrayItem in source_gachas)
          {
            var item = arrayItem as Hashtable;
            if (item != null)
            {
              message.Gachas.Add(MessageMiracleGachaInfo.FromObject(item));
            }
          }
        }
      }

      // The two lists are parsed independently, so a malformed gachas value still leaves
      // rare_infos readable, and the two lengths need not match.
      if (rootObject.ContainsKey("rare_infos"))
      {
        var source_rareInfos = rootObject["rare_infos"] as ArrayList;
        if (source_rareInfos != null)
        {
          foreach (var arrayItem in source_rareInfos)
          {
            var item = arrayItem as Hashtable;
            if (item != null)
            {
              message.RareInfos.Add(MessageGachaRareInfo.FromObject(item));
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

      var target_gachas = new ArrayList();
      foreach (var item in Gachas)
      {
        target_gachas.Add(item.ToObject());
      }
      rootObject.Add("gachas", target_gachas);

      // rare_infos is written even when RareInfos is empty, as an empty ArrayList.
      var target_rareInfos = new ArrayList();
      foreach (var item in RareInfos)
      {
        target_rareInfos.Add(item.ToObject());
      }
      rootObject.Add("rare_infos", target_rareInfos);

      return rootObject;
    }
  }
}
