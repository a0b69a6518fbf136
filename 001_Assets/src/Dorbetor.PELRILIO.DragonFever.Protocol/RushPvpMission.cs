/*
 * Defines the "rush_pvp_mission" request, which carries a mission ID and two integer amounts, and
 * its reply, which carries only a result code. Both classes share the message name and the same
 * conversion pattern. FromObject overwrites the defaults only with keys present as double,
 * truncated to int. ToObject writes every field as a boxed int.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
  public class MessageRushPvpMissionRequest : BaseMessage {
    /// <summary>
    /// デフォルトコンストラクタ
    /// </summary>
    public MessageRushPvpMissionRequest() : base() {
      // FromObject also leaves 0 for a missing mission_id, so a MissionId of zero may mean the key
      // was absent.
      this.MissionId = 0;
      this.Price = 0;
      this.Certify = 0;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="missionId">ミッションＩＤ
    /// </param>
    /// <param name="price">ラッシュ石
    /// </param>
    /// <param name="certify">認証石
    /// </param>
    public MessageRushPvpMissionRequest(int missionId, int price, int certify) {
      this.MissionId = missionId;
      this.Price = price;
      this.Certify = certify;
    }

    /// <summary>
    /// メッセージ名を取得するプロパティ
    /// </summary>
    public override string MessageName {
      get { return "rush_pvp_mission"; }
    }

    /// <summary>
    /// ミッションＩＤ
    /// </summary>
    public int MissionId { get; set; }

    /// <summary>
    /// ラッシュ石
    /// </summary>
    public int Price { get; set; }

    /// <summary>
    /// 認証石
    /// </summary>
    public int Certify { get; set; }

    /// <summary>
    /// ハッシュテーブルからオブジェクトを生成するメソッド
    /// </summary>
    /// <param name="rootObject">ハッシュテーブル
    /// </param>
    /// <returns>RushPvpMissionRequest
    /// </returns>
    public static MessageRushPvpMissionRequest FromObject(Hashtable rootObject) {
      MessageRushPvpMissionRequest message = new MessageRushPvpMissionRequest();
      // Keys are read independently, so a mistyped mission_id still lets price and certify be
      // read. For example, {mission_id: 3.0, price: 100.0} gives MissionId 3, Price 100 and
      // Certify 0.
      if (rootObject.ContainsKey("mission_id") && rootObject["mission_id"] is double) {
        message.MissionId = (int)(double)rootObject["mission_id"];
      }
      if (rootObject.ContainsKey("price") && rootObject["price"] is double) {
        message.Price = (int)(double)rootObject["price"];
      }
      if (rootObject.ContainsKey("certify") && rootObject["certify"] is double) {
        message.Certify = (int)(double)rootObject["certify"];
      }
      return message;
    }

    /// <summary>
    /// ハッシュテーブルオブジェクトに変換するメソッド
    /// </summary>
    /// <returns>ハッシュテーブル
    /// </returns>
    public override Hashtable ToObject() {
      // All three keys are always written, even when they are zero.
      var rootObject = new Hashtable();
      rootObject.Add("mission_id", this.MissionId);
      rootObject.Add("price", this.Price);
      rootObject.Add("certify", this.Certify);
      return rootObject;
    }
  }

  public class MessageRushPvpMissionResponse : BaseMessage {
    /// <summary>
    /// デフォルトコンストラクタ
    /// </summary>
    public MessageRushPvpMissionResponse() : base() {
      // Starts at 0, the documented success code, so after FromObject a reply with no numeric
      // result reads the same as a success.
      this.Result = 0;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="result">0 正常
    /// </param>
    public MessageRushPvpMissionResponse(int result) {
      this.Result = result;
    }

    /// <summary>
    /// メッセージ名を取得するプロパティ
    /// </summary>
    public override string MessageName {
      get { return "rush_pvp_mission"; }
    }

    public override int Result { get; set; }

    /// <summary>
    /// ハッシュテーブルからオブジェクトを生成するメソッド
    /// </summary>
    /// <param name="rootObject">ハッシュテーブル
    /// </param>
    /// <returns>RushPvpMissionResponse
    /// </returns>
    public static MessageRushPvpMissionResponse FromObject(Hashtable rootObject) {
      MessageRushPvpMissionResponse message = new MessageRushPvpMissionResponse();
      // A result sent as a string, or as anything else that is not a double, leaves Result at 0.
      if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
        message.Result = (int)(double)rootObject["result"];
      }
      return message;
    }

    /// <summary>
    /// ハッシュテーブルオブジェクトに変換するメソッド
    /// </summary>
    /// <returns>ハッシュテーブル
    /// </returns>
    public override Hashtable ToObject() {
      var rootObject = new Hashtable();
      rootObject.Add("result", this.Result);
      return rootObject;
    }
  }

}
