/*
 * Holds a "rush_info" message of three integers and maps it to and from a Hashtable keyed by
 * snake_case names. FromObject copies a value only when its key is present and holds a double,
 * truncating it to int, so absent fields stay 0. ToObject writes all three back as boxed int.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
  public class MessageRushInfo : BaseMessage {
    /// <summary>
    /// デフォルトコンストラクタ
    /// </summary>
    public MessageRushInfo() : base() {
      this.TimeRemaining = 0;
      this.Price = 0;
      this.Certify = 0;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="timeRemaining">残り時間（第二単位）
    /// </param>
    /// <param name="price">ラッシュ石
    /// </param>
    /// <param name="certify">認証石
    /// </param>
    public MessageRushInfo(int timeRemaining, int price, int certify) {
      this.TimeRemaining = timeRemaining;
      this.Price = price;
      this.Certify = certify;
    }

    /// <summary>
    /// メッセージ名を取得するプロパティ
    /// </summary>
    public override string MessageName {
      get { return "rush_info"; }
    }

    /// <summary>
    /// 残り時間（第二単位）
    /// </summary>
    public int TimeRemaining { get; set; }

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
    /// <returns>RushInfo
    /// </returns>
    public static MessageRushInfo FromObject(Hashtable rootObject) {
      MessageRushInfo message = new MessageRushInfo();
      // The cast truncates toward zero: 59.9 seconds becomes 59, and -0.5 becomes 0.
      if (rootObject.ContainsKey("time_remaining") && rootObject["time_remaining"] is double) {
        message.TimeRemaining = (int)(double)rootObject["time_remaining"];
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
      var rootObject = new Hashtable();
      // Because these values are boxed int, passing this table straight to FromObject would leave
      // all three fields at 0.
      rootObject.Add("time_remaining", this.TimeRemaining);
      rootObject.Add("price", this.Price);
      rootObject.Add("certify", this.Certify);
      return rootObject;
    }
  }

}
