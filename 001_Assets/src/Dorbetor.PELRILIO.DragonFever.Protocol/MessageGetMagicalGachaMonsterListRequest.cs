/*
 * Carries the monster list request for one magical gacha, identified by two integers, and converts
 * them to and from a Hashtable. FromObject sets a field only when its key holds a double and
 * truncates that value to int, leaving 0 otherwise. ToObject always writes both keys.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
  /// <summary>
  /// メッセージ：奇跡のガチャのモンスター情報の取得
  /// </summary>
  public class MessageGetMagicalGachaMonsterListRequest : BaseMessage
  {
    public MessageGetMagicalGachaMonsterListRequest() : base()
    {
      GachaId = (int)0;
      MagicalGachaType = (int)0;
    }

    public MessageGetMagicalGachaMonsterListRequest(
      int gachaId,
      int magicalGachaType
    ) : base()
    {
      GachaId = gachaId;
      MagicalGachaType = magicalGachaType;
    }

    public override string MessageName
    {
      get { return "get_magical_gacha_monster_list"; }
    }

    public int GachaId
    {
      get;
      set;
    }

    public int MagicalGachaType
    {
      get;
      set;
    }

    /// <summary>
    /// Unlike the keyless requests, this method dereferences rootObject, so a null table throws. An
    /// empty table yields GachaId 0 and MagicalGachaType 0.
    /// </summary>
    public static MessageGetMagicalGachaMonsterListRequest FromObject(Hashtable rootObject)
    {
      var message = new MessageGetMagicalGachaMonsterListRequest();

      if (rootObject.ContainsKey("gacha_id") && rootObject["gacha_id"] is double)
      {
        message.GachaId = (int)((double)rootObject["gacha_id"]);
      }

      if (rootObject.ContainsKey("magical_gacha_type") && rootObject["magical_gacha_type"] is double)
      {
        message.MagicalGachaType = (int)((double)rootObject["magical_gacha_type"]);
      }

      return message;
    }

    public override Hashtable ToObject()
    {
      var rootObject = new Hashtable();

      rootObject.Add("gacha_id", GachaId);
      rootObject.Add("magical_gacha_type", MagicalGachaType);

      return rootObject;
    }
  }
}
