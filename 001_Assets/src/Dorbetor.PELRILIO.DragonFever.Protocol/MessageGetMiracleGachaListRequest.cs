/*
 * Builds the empty miracle gacha list request: it has no fields, FromObject ignores the table it
 * receives, and ToObject returns a new empty Hashtable on each call.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：奇跡のガチャの取得
  /// </summary>
  public class MessageGetMiracleGachaListRequest : BaseMessage
  {
    public MessageGetMiracleGachaListRequest() : base()
    {
    }

    public override string MessageName
    {
      get { return "get_miracle_gacha_list"; }
    }

    public static MessageGetMiracleGachaListRequest FromObject(Hashtable rootObject)
    {
      var message = new MessageGetMiracleGachaListRequest();

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      return rootObject;
    }
  }
}
