/*
 * Maps the helpers reply between a Hashtable and a result code plus a list of MessageHelperInfo.
 * FromObject fills a default instance and keeps only the fields whose values have the expected
 * runtime type. It hands each helper table to MessageHelperInfo.FromObject, and ToObject writes
 * the same keys back by calling each helper's ToObject.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：フレンドID交換^寄生関連情報の取得
  /// </summary>
  public class MessageGetHelpersResponse : BaseMessage
  {
    public MessageGetHelpersResponse() : base()
    {
      Result = (int)0;
      Helpers = new List<MessageHelperInfo>();
    }

    /// <summary>
    /// Keeps the caller's list reference, and the list must not be null because ToObject enumerates
    /// it.
    /// </summary>
    public MessageGetHelpersResponse(
      int result,
      List<MessageHelperInfo> helpers
    ) : base()
    {
      Result = result;
      Helpers = helpers;
    }

    public override string MessageName
    {
      get { return "get_helpers"; }
    }

    public override int Result
    {
      get;
      set;
    }

    public List<MessageHelperInfo> Helpers
    {
      get;
      set;
    }

    public static MessageGetHelpersResponse FromObject(Hashtable rootObject)
    {
      var message = new MessageGetHelpersResponse();

      if (rootObject.ContainsKey("result") && rootObject["result"] is double)
      {
        message.Result = (int)((double)rootObject["result"]);
      }

      if (rootObject.ContainsKey("helpers"))
      {
        var source_helpers = rootObject["helpers"] as ArrayList;
        if (source_helpers != null)
        {
          // Entries that are not Hashtables, such as null or a number, are dropped, so a
          // three-item array that holds one number yields two helpers.
          foreach (var arrayItem in source_helpers)
          {
            var item = arrayItem as Hashtable;
            if (item != null)
            {
              message.Helpers.Add(MessageHelperInfo.FromObject(item));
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

      var target_helpers = new ArrayList();
      foreach (var item in Helpers)
      {
        target_helpers.Add(item.ToObject());
      }
      rootObject.Add("helpers", target_helpers);

      return rootObject;
    }
  }
}
