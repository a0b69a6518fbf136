/*
 * Builds the empty magical gacha list request: FromObject discards its argument, so even null
 * works, and ToObject returns a fresh Hashtable with no keys, which leaves MessageName to identify
 * the call.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：奇跡のガチャ情報の取得
  /// </summary>
  public class MessageGetMagicalGachaListRequest : BaseMessage
  {
    public MessageGetMagicalGachaListRequest() : base()
    {
    }

    public override string MessageName
    {
      get { return "get_magical_gacha_list"; }
    }

    public static MessageGetMagicalGachaListRequest FromObject(Hashtable rootObject)
    {
      var message = new MessageGetMagicalGachaListRequest();

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      return rootObject;
    }
  }
}
