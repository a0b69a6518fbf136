/*
 * Builds the empty helpers request: FromObject ignores its table, so null is accepted, and
 * ToObject returns a new Hashtable with no keys, which leaves MessageName as the only content.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：フレンドID交換^寄生関連情報の取得
  /// </summary>
  public class MessageGetHelpersRequest : BaseMessage
  {
    public MessageGetHelpersRequest() : base()
    {
    }

    public override string MessageName
    {
      get { return "get_helpers"; }
    }

    public static MessageGetHelpersRequest FromObject(Hashtable rootObject)
    {
      var message = new MessageGetHelpersRequest();

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      return rootObject;
    }
  }
}
