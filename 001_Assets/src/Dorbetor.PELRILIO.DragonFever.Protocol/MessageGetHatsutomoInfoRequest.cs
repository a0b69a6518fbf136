/*
 * Builds the empty request for the hatsutomo bonus info call: ToObject yields a Hashtable with no
 * keys. FromObject ignores its argument, so a null table also works, and only MessageName tells
 * this request apart.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：はつともボーナス情報 Request
  /// </summary>
  public class MessageGetHatsutomoInfoRequest : BaseMessage
  {
    public MessageGetHatsutomoInfoRequest() : base()
    {
    }

    public override string MessageName
    {
      get { return "get_hatsutomo_info"; }
    }

    public static MessageGetHatsutomoInfoRequest FromObject(Hashtable rootObject)
    {
      var message = new MessageGetHatsutomoInfoRequest();

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      return rootObject;
    }
  }
}
