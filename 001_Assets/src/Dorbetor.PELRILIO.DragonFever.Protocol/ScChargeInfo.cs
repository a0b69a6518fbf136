/*
 * Represents an "sc_charge_info" message: a string product ID, two integers, a nested present
 * group and a long expiry value, with conversion to and from Hashtable. FromObject starts from
 * defaults and replaces a field only when the table holds the expected type. That type is string,
 * double, or Hashtable for the nested group, which it hands to MessagePresentGroupInfo.FromObject.
 * ToObject writes every field and calls the nested group's ToObject.
 */
using System;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
  public class MessageScChargeInfo : BaseMessage {
    /// <summary>
    /// デフォルトコンストラクタ
    /// </summary>
    public MessageScChargeInfo() : base() {
      this.ProductId = String.Empty;
      this.ScNum = 0;
      this.ExpiresIn = 0;
      // Present starts as a new instance, so ToObject can call Present.ToObject even when
      // FromObject found no usable present entry.
      this.Present = new MessagePresentGroupInfo();
      this.PresentExpiresAt = 0L;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="productId">SC商品ID
    /// </param>
    /// <param name="scNum">SC受け取り数
    /// </param>
    /// <param name="expiresIn">残り時間（秒）
    /// </param>
    /// <param name="present">バンドルしてもらえるプレゼント情報（バンドル無し時は空配列）&#xA;※scnumは除く
    /// </param>
    /// <param name="presentExpiresAt">プレゼント有効期限
    /// </param>
    public MessageScChargeInfo(string productId, int scNum, int expiresIn, MessagePresentGroupInfo present, long presentExpiresAt) {
      // Values are stored as given. Passing null for present makes ToObject throw when it calls
      // Present.ToObject.
      this.ProductId = productId;
      this.ScNum = scNum;
      this.ExpiresIn = expiresIn;
      this.Present = present;
      this.PresentExpiresAt = presentExpiresAt;
    }

    /// <summary>
    /// メッセージ名を取得するプロパティ
    /// </summary>
    public override string MessageName {
      get { return "sc_charge_info"; }
    }

    /// <summary>
    /// SC商品ID
    /// </summary>
    public string ProductId { get; set; }

    /// <summary>
    /// SC受け取り数
    /// </summary>
    public int ScNum { get; set; }

    /// <summary>
    /// 残り時間（秒）
    /// </summary>
    public int ExpiresIn { get; set; }

    /// <summary>
    /// バンドルしてもらえるプレゼント情報（バンドル無し時は空配列）&#xA;※scnumは除く
    /// </summary>
    public MessagePresentGroupInfo Present { get; set; }

    /// <summary>
    /// プレゼント有効期限
    /// </summary>
    public long PresentExpiresAt { get; set; }

    /// <summary>
    /// ハッシュテーブルからオブジェクトを生成するメソッド
    /// </summary>
    /// <param name="rootObject">ハッシュテーブル
    /// </param>
    /// <returns>ScChargeInfo
    /// </returns>
    public static MessageScChargeInfo FromObject(Hashtable rootObject) {
      MessageScChargeInfo message = new MessageScChargeInfo();
      // A product_id that is not a string, such as a number, is ignored, and the default is kept.
      if (rootObject.ContainsKey("product_id") && rootObject["product_id"] is string) {
        message.ProductId = (string)rootObject["product_id"];
      }
      if (rootObject.ContainsKey("sc_num") && rootObject["sc_num"] is double) {
        message.ScNum = (int)(double)rootObject["sc_num"];
      }
      if (rootObject.ContainsKey("expires_in") && rootObject["expires_in"] is double) {
        message.ExpiresIn = (int)(double)rootObject["expires_in"];
      }
      // If present arrives as an array, including an empty one, or is absent, this test fails and
      // the group instance from the constructor is kept.
      if (rootObject.ContainsKey("present") && rootObject["present"] is Hashtable) {
        message.Present = MessagePresentGroupInfo.FromObject(rootObject["present"] as Hashtable);
      }
      if (rootObject.ContainsKey("present_expires_at") && rootObject["present_expires_at"] is double) {
        // The value is read as a double and then cast to long, so values beyond 2^53 lose
        // exactness: 9007199254740993 reads as 9007199254740992.
        message.PresentExpiresAt = (long)(double)rootObject["present_expires_at"];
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
      rootObject.Add("product_id", this.ProductId);
      rootObject.Add("sc_num", this.ScNum);
      rootObject.Add("expires_in", this.ExpiresIn);
      rootObject.Add("present", this.Present.ToObject());
      // Written as a boxed long, while sc_num and expires_in are written as boxed int.
      rootObject.Add("present_expires_at", this.PresentExpiresAt);
      return rootObject;
    }
  }

}
