/*
 * Builds the empty lesson list request: no fields are read or written, so FromObject works even
 * with a null table, and ToObject returns a fresh empty Hashtable on each call.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：実験室：レクチャー一覧の取得
  /// </summary>
  public class MessageGetLessonListRequest : BaseMessage
  {
    public MessageGetLessonListRequest() : base()
    {
    }

    public override string MessageName
    {
      get { return "get_lesson_list"; }
    }

    public static MessageGetLessonListRequest FromObject(Hashtable rootObject)
    {
      var message = new MessageGetLessonListRequest();

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      return rootObject;
    }
  }
}
