/*
 * Builds the empty login bonus request: it carries no fields, and FromObject never touches its
 * table, so null is fine. ToObject returns a new empty Hashtable.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：ログインボーナス情報の取得
  /// </summary>
  public class MessageGetLoginBonusRequest : BaseMessage
  {
    public MessageGetLoginBonusRequest() : base()
    {
    }

    public override string MessageName
    {
      get { return "get_login_bonus"; }
    }

    public static MessageGetLoginBonusRequest FromObject(Hashtable rootObject)
    {
      var message = new MessageGetLoginBonusRequest();

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      return rootObject;
    }
  }
}
