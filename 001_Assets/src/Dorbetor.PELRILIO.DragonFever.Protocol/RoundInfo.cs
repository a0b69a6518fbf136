/*
 * Describes one round under the message name "round_info": its number, a rare-gem flag value and
 * its enemies. FromObject fills a default instance from keys present with the expected type and
 * hands each enemy record to MessageEnemyInfo.FromObject. ToObject reverses this, writing each
 * enemy through that enemy's own ToObject.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
  public class MessageRoundInfo : BaseMessage {
    /// <summary>
    /// デフォルトコンストラクタ
    /// </summary>
    public MessageRoundInfo() : base() {
      this.RoundNo = 0;
      this.IsRareGem = 0;
      this.Enemies = new List<MessageEnemyInfo>();
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="roundNo">ラウンド番号&#xA;1以上
    /// </param>
    /// <param name="isRareGem">０：希少石ドロップ無し&#xA;１：希少石が出る可能性あり
    /// </param>
    /// <param name="enemies">敵情報
    /// </param>
    public MessageRoundInfo(int roundNo, int isRareGem, List<MessageEnemyInfo> enemies) {
      this.RoundNo = roundNo;
      this.IsRareGem = isRareGem;
      this.Enemies = enemies;
    }

    /// <summary>
    /// メッセージ名を取得するプロパティ
    /// </summary>
    public override string MessageName {
      get { return "round_info"; }
    }

    /// <summary>
    /// ラウンド番号&#xA;1以上
    /// </summary>
    public int RoundNo { get; set; }

    /// <summary>
    /// ０：希少石ドロップ無し&#xA;１：希少石が出る可能性あり
    /// </summary>
    public int IsRareGem { get; set; }

    /// <summary>
    /// 敵情報
    /// </summary>
    public List<MessageEnemyInfo> Enemies { get; set; }

    /// <summary>
    /// ハッシュテーブルからオブジェクトを生成するメソッド
    /// </summary>
    /// <param name="rootObject">ハッシュテーブル
    /// </param>
    /// <returns>RoundInfo
    /// </returns>
    public static MessageRoundInfo FromObject(Hashtable rootObject) {
      MessageRoundInfo message = new MessageRoundInfo();
      // The documented range of 1 or more is not checked here. A missing key leaves RoundNo at 0,
      // which is outside that range.
      if (rootObject.ContainsKey("round_no") && rootObject["round_no"] is double) {
        message.RoundNo = (int)(double)rootObject["round_no"];
      }
      // Stored as int, not bool, so any received number passes through after truncation, not just
      // 0 and 1.
      if (rootObject.ContainsKey("is_rare_gem") && rootObject["is_rare_gem"] is double) {
        message.IsRareGem = (int)(double)rootObject["is_rare_gem"];
      }
      if (rootObject.ContainsKey("enemies")) {
        ArrayList enemies = rootObject["enemies"] as ArrayList;
        if (enemies != null) {
          foreach (var enemiesElem in enemies) {
            Hashtable enemiesDict = enemiesElem as Hashtable;
            if (enemiesDict != null) {
              // Enemies keep their received order, and non-Hashtable elements are dropped.
              message.Enemies.Add(MessageEnemyInfo.FromObject(enemiesDict));
            }
          }
        }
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
      rootObject.Add("round_no", this.RoundNo);
      rootObject.Add("is_rare_gem", this.IsRareGem);
      {
        // An empty enemy list is written as an empty array, but a null list throws in this
        // foreach.
        ArrayList enemiesList = new ArrayList();
        foreach (var enemiesElem in this.Enemies) {
          enemiesList.Add(enemiesElem.ToObject());
        }
        rootObject.Add("enemies", enemiesList);
      }
      return rootObject;
    }
  }

}
