/*
 * Carries the outcome of a PvP battle between a key-value table and typed properties: five integer
 * counters plus a nested ranking block. FromObject starts from a default instance. It copies over
 * only the entries whose key is present and whose value is a double, so a partial table yields
 * zeros and an empty MessageRankingEventInfo for whatever is missing. ToObject goes the other way,
 * writing every property under the same snake_case keys and passing the nested block to
 * MessageRankingEventInfo.ToObject. Both directions must keep the same key spellings, because
 * nothing else ties a property to its key.
 */
using System;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// PVP結果受信クラス
    /// </summary>
    public class MessageReceivePvpResultsResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReceivePvpResultsResponse()
        {
            this.Result = default(System.Int32);
            this.Wins = default(System.Int32);
            this.Losses = default(System.Int32);
            this.CoinsWon = default(System.Int32);
            this.CoinsLost = default(System.Int32);
            // Starting with a real object rather than null lets ToObject call RankInfo.ToObject
            // without a check when no rank_info entry was parsed.
            this.RankInfo = new MessageRankingEventInfo();
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReceivePvpResultsResponse(System.Int32 result, System.Int32 wins, System.Int32 losses, System.Int32 coinsWon, System.Int32 coinsLost, MessageRankingEventInfo rankInfo)
        {
            this.Result = result;
            this.Wins = wins;
            this.Losses = losses;
            this.CoinsWon = coinsWon;
            this.CoinsLost = coinsLost;
            // The reference is stored as given, so a null here makes ToObject throw when it
            // reaches RankInfo.ToObject.
            this.RankInfo = rankInfo;
        }

        /// <summary>
        /// メッセージ名を取得します。<br />
        /// このメッセージ名は、送受信処理で使用される事に注意してください。
        /// </summary>
        /// <value>メッセージ名</value>
        public override string MessageName
        {
            get
            {
                return "receive_pvp_results";
            }
        }

        /// <summary>
        /// リザルトを取得します<br />
        /// 受け取ったメッセージのリザルトを取得します<br />
        /// 値は以下の通りです<br />
        /// 1:成功<br />
        /// 51:保持数限界突破<br />
        /// 92:該当引数が存在しない<br />
        /// 99:パラメーター異常
        /// </summary>
        public override System.Int32 Result
        {
            get;
            set;
        }

        /// <summary>
        /// 対戦での勝利数を取得または設定します
        /// </summary>
        public System.Int32 Wins
        {
            get;
            set;
        }

        /// <summary>
        /// 対戦での敗北数を取得または設定します
        /// </summary>
        public System.Int32 Losses
        {
            get;
            set;
        }

        /// <summary>
        /// 対戦で得たコイン数を取得または設定します
        /// </summary>
        public System.Int32 CoinsWon
        {
            get;
            set;
        }

        /// <summary>
        /// 対戦で失ったコイン数を取得または設定します
        /// </summary>
        public System.Int32 CoinsLost
        {
            get;
            set;
        }

        /// <summary>
        /// PVPランク情報を取得または設定します
        /// </summary>
        public MessageRankingEventInfo RankInfo
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageReceivePvpResultsResponseの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageReceivePvpResultsResponseに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageReceivePvpResultsResponse。変換に失敗していたらdefaultの値が</returns>
        public static MessageReceivePvpResultsResponse FromObject(Hashtable rootObject)
        {
            // Every field keeps its constructor default unless the matching entry passes the type
            // test below, and a null rootObject throws at the first ContainsKey.
            MessageReceivePvpResultsResponse Protocol = new MessageReceivePvpResultsResponse();

            // result
            if (rootObject.ContainsKey("result") &&
                rootObject["result"] is double)
            {
                // The cast truncates the double toward zero, so 3.0 gives 3 and 2.9 would give 2,
                // while a value outside the int range converts to an unspecified number.
                Protocol.Result = (int)(double)rootObject["result"];
            }

            // wins
            if (rootObject.ContainsKey("wins") &&
                rootObject["wins"] is double)
            {
                Protocol.Wins = (int)(double)rootObject["wins"];
            }

            // losses
            if (rootObject.ContainsKey("losses") &&
                rootObject["losses"] is double)
            {
                Protocol.Losses = (int)(double)rootObject["losses"];
            }

            // coins_won
            if (rootObject.ContainsKey("coins_won") &&
                rootObject["coins_won"] is double)
            {
                Protocol.CoinsWon = (int)(double)rootObject["coins_won"];
            }

            // coins_lost
            if (rootObject.ContainsKey("coins_lost") &&
                rootObject["coins_lost"] is double)
            {
                Protocol.CoinsLost = (int)(double)rootObject["coins_lost"];
            }

            // rank_info
            if (rootObject.ContainsKey("rank_info") &&
                rootObject["rank_info"] is Hashtable)
            {
                // The is-test already rejects a null or non-table value, so the as-cast here
                // cannot yield null; a rejected value leaves the empty info from the constructor
                // in place.
                Protocol.RankInfo = MessageRankingEventInfo.FromObject(rootObject["rank_info"] as Hashtable);
            }

            return Protocol;
        }

        /// <summary>
        /// MessageReceivePvpResultsResponseをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            // Model層の値を返す
            Hashtable rootObject = new Hashtable();

            // result
            rootObject.Add("result", this.Result);

            // wins
            rootObject.Add("wins", this.Wins);

            // losses
            rootObject.Add("losses", this.Losses);

            // coins_won
            rootObject.Add("coins_won", this.CoinsWon);

            // coins_lost
            rootObject.Add("coins_lost", this.CoinsLost);

            // rank_info
            rootObject.Add("rank_info", this.RankInfo.ToObject());

            // Numbers are added as boxed int rather than double, so FromObject would skip them if
            // this table were handed back to it unchanged.
            return rootObject;
        }
    }
}
