/*
 * Converts the magical gacha list reply between a Hashtable and properties: a result code plus one
 * nested MessageMagicalGachaInfo object rather than a list. The nested object is parsed only when
 * magical_gachas holds a Hashtable, and otherwise the instance created by the constructor remains.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：奇跡のガチャ情報の取得
  /// </summary>
  public class MessageGetMagicalGachaListResponse : BaseMessage
  {
    public MessageGetMagicalGachaListResponse() : base()
    {
      Result = (int)0;
      MagicalGachas = new MessageMagicalGachaInfo();
    }

    public MessageGetMagicalGachaListResponse(
      int result,
      MessageMagicalGachaInfo magicalGachas
    ) : base()
    {
      Result = result;
      MagicalGachas = magicalGachas;
    }

    public override string MessageName
    {
      get { return "get_magical_gacha_list"; }
    }

    public override int Result
    {
      get;
      set;
    }

    public MessageMagicalGachaInfo MagicalGachas
    {
      get;
      set;
    }

    public static MessageGetMagicalGachaListResponse FromObject(Hashtable rootObject)
    {
      var message = new MessageGetMagicalGachaListResponse();

      if (rootObject.ContainsKey("result") && rootObject["result"] is double)
      {
        message.Result = (int)((double)rootObject["result"]);
      }

      if (rootObject.ContainsKey("magical_gachas") && rootObject["magical_gachas"] is Hashtable)
      {
        message.MagicalGachas = MessageMagicalGachaInfo.FromObject(
            (Hashtable)rootObject["magical_gachas"]
        );
      }

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      rootObject.Add("result", Result);
      // MagicalGachas must be non-null here, since its ToObject is called directly. The
      // parameterless constructor and FromObject both ensure this, but the two-argument
      // constructor accepts null.
      rootObject.Add("magical_gachas", MagicalGachas.ToObject());

      return rootObject;
    }
  }
}
