/*
 * Converts request and response messages, plus two nested info records, between typed properties
 * and a Hashtable keyed by snake_case names. Every class overrides MessageName with a fixed
 * string, and a request and its response share the same name. ToObject builds a fresh table
 * holding every property, turning nested records and lists into Hashtables and ArrayLists through
 * each element's own ToObject. The static FromObject starts from the default constructor's values
 * and overwrites only the keys whose value has the expected runtime type. It reads numbers only
 * when they are boxed as double and truncates them to int or long.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol {
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// PvPチーム設定応答メッセージ.
    /// </summary>
    public class MessageSetPvpTeamResponse : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSetPvpTeamResponse() {
            // Zero stays as the Result whenever FromObject finds no usable "result" entry, so a
            // caller cannot tell a missing field from an explicit zero.
            this.Result = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="result">レスポンス結果(HTTP Statusコード).</param>
        public MessageSetPvpTeamResponse(int result) {
            // Stores the code as given; no range check is made, so any int, including negative
            // values, is accepted.
            this.Result = result;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // The same name is returned by the paired request class, so the name alone does
                // not distinguish request from response.
                string name = "set_pvp_team";
                return name;
            }
        }

        /// <summary>
        /// レスポンス結果(HTTP Statusコード).
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSetPvpTeamResponse FromObject(Hashtable rootObject) {
            // Building from the default constructor means every field the table lacks keeps its
            // default, here Result = 0.
            MessageSetPvpTeamResponse msg = new MessageSetPvpTeamResponse();
 
            // Only a boxed double passes this test; a boxed int or long, such as the int that
            // ToObject stores, fails it and leaves Result at 0. A null rootObject throws at
            // ContainsKey before any check runs.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
                // The double is unboxed first and then truncated toward zero, so 200.0 gives 200
                // and 3.7 gives 3; unboxing straight to int would throw for a boxed double.
                msg.Result = (int)(double)rootObject["result"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            // A new table is created per call, so the Add below cannot collide with an existing
            // key.
            Hashtable rootObject = new Hashtable();

            // Result is boxed as int here, not double, so this table differs in number type from
            // what FromObject accepts.
            rootObject.Add("result", this.Result);

            return rootObject;
        }
    }

    /// <summary>
    /// クエスト完了フィニッシュ要求メッセージ.
    /// </summary>
    public class MessageSetRaidFinishRequest : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSetRaidFinishRequest() {
            // Certify starts as an empty string rather than null, so ToObject writes "" when no
            // hash was set.
            this.Certify = string.Empty;
            this.AttackPoint = 0;
            // The list is created here so that FromObject can Add parsed items to it directly; a
            // table without "get_resources" leaves it empty rather than null.
            this.GetResources = new List<MessageResourceInfo>();
            this.RestPurpleCoin = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="certify">バトル結果認証用Hash.</param>
        /// <param name="attackPoint">積み上げたポイント数.</param>
        /// <param name="getResources">獲得した素材情報.</param>
        /// <param name="restPurpleCoin">残りのパープルコイン数.</param>
        public MessageSetRaidFinishRequest(string certify, int attackPoint, List<MessageResourceInfo> getResources, int restPurpleCoin) {
            // All four values are stored without checks; a null getResources is kept as null, and
            // ToObject would then throw when its foreach walks the list.
            this.Certify = certify;
            this.AttackPoint = attackPoint;
            // The caller's list instance is held, not copied, so later changes to that list appear
            // in this message and in its next ToObject output.
            this.GetResources = getResources;
            this.RestPurpleCoin = restPurpleCoin;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Shares "set_raid_finish" with MessageSetRaidFinishResponse.
                string name = "set_raid_finish";
                return name;
            }
        }

        /// <summary>
        /// バトル結果認証用のHash.
        /// </summary>
        public string Certify { get; set; }

        /// <summary>
        /// 積み上げたポイント数.
        /// </summary>
        public int AttackPoint { get; set; }

        /// <summary>
        /// 獲得した素材情報.
        /// </summary>
        public List<MessageResourceInfo> GetResources { get; set; }

        /// <summary>
        /// クエスト中の何らかのアクションで消費した分を除いた残りのパープルコイン数.
        /// </summary>
        public int RestPurpleCoin { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSetRaidFinishRequest FromObject(Hashtable rootObject) {
            // Fields missing from the table stay at the constructor defaults: empty Certify, zero
            // AttackPoint and RestPurpleCoin, and an empty GetResources.
            MessageSetRaidFinishRequest msg = new MessageSetRaidFinishRequest();
 
            // A non-string value, including a number, is ignored and Certify stays empty.
            if (rootObject.ContainsKey("certify") && rootObject["certify"] is string) {
                msg.Certify = (string)rootObject["certify"];
            }

            // Truncation applies, so an "attack_point" of 1500.0 becomes 1500 and 12.9 becomes 12.
            if (rootObject.ContainsKey("attack_point") && rootObject["attack_point"] is double) {
                msg.AttackPoint = (int)(double)rootObject["attack_point"];
            }

            // The key test alone does not confirm the type; the as-cast below turns any
            // non-ArrayList value into null, and that case is skipped.
            if (rootObject.ContainsKey("get_resources")) {
                // Only ArrayList is accepted here; a generic List or an array under this key
                // leaves GetResources empty.
                ArrayList getResourceList = rootObject["get_resources"] as ArrayList;
                if (getResourceList != null) {
                    foreach (object getResourcesItem in getResourceList) {
                        // Each element is tried on its own, so a list such as [ {..}, 5, {..} ]
                        // adds two entries and drops the 5 without raising an error.
                        Hashtable getResourcesRootObject = getResourcesItem as Hashtable;
                        if (getResourcesRootObject != null) {
                            // Items are appended in the order they appear in the source list, so
                            // order is kept.
                            msg.GetResources.Add(MessageResourceInfo.FromObject(getResourcesRootObject));
                        }
                    }
                }
            }

            // Same double-only rule as the other numbers; a missing value leaves RestPurpleCoin at
            // 0.
            if (rootObject.ContainsKey("rest_purple_coin") && rootObject["rest_purple_coin"] is double) {
                msg.RestPurpleCoin = (int)(double)rootObject["rest_purple_coin"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            // Every property is written, even empty or zero ones, so the output always holds the
            // four keys "certify", "attack_point", "get_resources" and "rest_purple_coin".
            Hashtable rootObject = new Hashtable();

            // Hashtable accepts a null value, so a null Certify is written as null rather than
            // skipped.
            rootObject.Add("certify", this.Certify);
            rootObject.Add("attack_point", this.AttackPoint);

            // Each MessageResourceInfo is turned into its own Hashtable, so the result nests
            // tables inside an ArrayList, the same shape FromObject reads back.
            ArrayList getResourcesArrayList = new ArrayList();
            foreach (MessageResourceInfo getResourcesItem in this.GetResources) {
                getResourcesArrayList.Add(getResourcesItem.ToObject());
            }

            // An empty GetResources still produces an empty ArrayList under this key instead of
            // omitting it.
            rootObject.Add("get_resources", getResourcesArrayList);
            rootObject.Add("rest_purple_coin", this.RestPurpleCoin);

            return rootObject;
        }
    }

    /// <summary>
    /// クエスト完了承認応答メッセージ.
    /// </summary>
    public class MessageSetRaidFinishResponse : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSetRaidFinishResponse() {
            // All numeric fields start at 0; given the FinishStatus doc, a response without
            // "finish_status" reads as 0, which means not achieved.
            this.Result = 0;
            this.FinishStatus = 0;
            this.ShareStatus = 0;
            // The four lists are created up front because FromObject only appends to them and
            // never assigns new lists.
            this.GetResources = new List<MessageResourceInfo>();
            this.AttackTime = 0;
            this.GetJoined = new List<MessageResourceInfo>();
            this.GetFound = new List<MessageResourceInfo>();
            this.RankInfo = new List<MessageRankingEventInfo>();
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="result">レスポンス結果(HTTP Statusコード).</param>
        /// <param name="finishStatus">フィニッシュ条件を満たしたかどうか.</param>
        /// <param name="shareStatus">同盟に記録するか否か.</param>
        /// <param name="getResources">獲得したアイテム.</param>
        /// <param name="attackTime">クエスト達成までにかかった時間数.</param>
        /// <param name="getJoined">同盟に貢献して獲得した数.</param>
        /// <param name="getFound">救出で獲得した数.</param>
        /// <param name="rankInfo">クエストランキング最新情報.</param>
        public MessageSetRaidFinishResponse(int result, int finishStatus, int shareStatus, List<MessageResourceInfo> getResources, int attackTime, List<MessageResourceInfo> getJoined, List<MessageResourceInfo> getFound, List<MessageRankingEventInfo> rankInfo) {
            // All eight values are stored as given, and null lists are not replaced, so any null
            // here makes ToObject throw on the matching foreach.
            this.Result = result;
            this.FinishStatus = finishStatus;
            this.ShareStatus = shareStatus;
            this.GetResources = getResources;
            this.AttackTime = attackTime;
            this.GetJoined = getJoined;
            this.GetFound = getFound;
            this.RankInfo = rankInfo;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Same name as the request; which class is built from a table is decided outside
                // these classes.
                string name = "set_raid_finish";
                return name;
            }
        }

        /// <summary>
        /// レスポンス結果(HTTP Statusコード).
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// 0: 未達成、1: 達成、2: 既に報酬獲得済み.
        /// </summary>
        public int FinishStatus { get; set; }

        /// <summary>
        /// 0: シェアしない 、1: シェアした.
        /// </summary>
        public int ShareStatus { get; set; }

        /// <summary>
        /// 獲得したアイテム.
        /// </summary>
        public List<MessageResourceInfo> GetResources { get; set; }

        /// <summary>
        /// クエスト達成までにかかった時間(分数).
        /// </summary>
        public int AttackTime { get; set; }

        /// <summary>
        /// バトル撃破貢献分の報酬アイテム（ユニーク数、パープルコイン数を除く）.
        /// </summary>
        public List<MessageResourceInfo> GetJoined { get; set; }

        /// <summary>
        /// 救出時レアを獲得した場合の報酬リスト.
        /// </summary>
        public List<MessageResourceInfo> GetFound { get; set; }

        /// <summary>
        /// 報酬ランキング情報.
        /// </summary>
        public List<MessageRankingEventInfo> RankInfo { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSetRaidFinishResponse FromObject(Hashtable rootObject) {
            // A table that lacks every key still yields a usable object: zero codes and four empty
            // lists.
            MessageSetRaidFinishResponse msg = new MessageSetRaidFinishResponse();
 
            // Each scalar is checked on its own, so a bad "result" type does not stop the later
            // fields from being read.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
                msg.Result = (int)(double)rootObject["result"];
            }

            // Per the FinishStatus doc, 0, 1 and 2 are the expected values, but no range check is
            // made, so any truncated double is stored.
            if (rootObject.ContainsKey("finish_status") && rootObject["finish_status"] is double) {
                msg.FinishStatus = (int)(double)rootObject["finish_status"];
            }

            // Truncation applies here too, so 1.0 gives 1; other values pass through unchecked.
            if (rootObject.ContainsKey("share_status") && rootObject["share_status"] is double) {
                msg.ShareStatus = (int)(double)rootObject["share_status"];
            }

            // The four list blocks below follow one pattern: take the value as an ArrayList, skip
            // non-Hashtable items, and append each parsed element.
            if (rootObject.ContainsKey("get_resources")) {
                ArrayList getResourceList = rootObject["get_resources"] as ArrayList;
                if (getResourceList != null) {
                    foreach (object getResourcesItem in getResourceList) {
                        Hashtable getResourcesRootObject = getResourcesItem as Hashtable;
                        if (getResourcesRootObject != null) {
                            msg.GetResources.Add(MessageResourceInfo.FromObject(getResourcesRootObject));
                        }
                    }
                }
            }

            // Truncates like the other numbers, so an "attack_time" of 12.5 is stored as 12.
            if (rootObject.ContainsKey("attack_time") && rootObject["attack_time"] is double) {
                msg.AttackTime = (int)(double)rootObject["attack_time"];
            }

            // A missing or non-ArrayList "get_joined" leaves GetJoined empty, not null.
            if (rootObject.ContainsKey("get_joined")) {
                ArrayList getJoinedList = rootObject["get_joined"] as ArrayList;
                if (getJoinedList != null) {
                    foreach (object getJoinedItem in getJoinedList) {
                        Hashtable getJoinedRootObject = getJoinedItem as Hashtable;
                        if (getJoinedRootObject != null) {
                            msg.GetJoined.Add(MessageResourceInfo.FromObject(getJoinedRootObject));
                        }
                    }
                }
            }

            // Same pattern as "get_joined"; GetFound may hold any number of items, including none.
            if (rootObject.ContainsKey("get_found")) {
                ArrayList getFoundList = rootObject["get_found"] as ArrayList;
                if (getFoundList != null) {
                    foreach (object getFoundItem in getFoundList) {
                        Hashtable getFoundRootObject = getFoundItem as Hashtable;
                        if (getFoundRootObject != null) {
                            msg.GetFound.Add(MessageResourceInfo.FromObject(getFoundRootObject));
                        }
                    }
                }
            }

            // Unlike the other three lists, items here are parsed as MessageRankingEventInfo
            // rather than MessageResourceInfo.
            if (rootObject.ContainsKey("rank_info")) {
                ArrayList rankInfoList = rootObject["rank_info"] as ArrayList;
                if (rankInfoList != null) {
                    foreach (object rankInfoItem in rankInfoList) {
                        Hashtable rankInfoRootObject = rankInfoItem as Hashtable;
                        if (rankInfoRootObject != null) {
                            // Ranking entries are appended in source order; no sorting or
                            // de-duplication is done, so duplicate entries are kept.
                            msg.RankInfo.Add(MessageRankingEventInfo.FromObject(rankInfoRootObject));
                        }
                    }
                }
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            // Keys are added in a fixed order, but Hashtable does not keep insertion order when it
            // is enumerated.
            Hashtable rootObject = new Hashtable();

            rootObject.Add("result", this.Result);
            rootObject.Add("finish_status", this.FinishStatus);
            rootObject.Add("share_status", this.ShareStatus);

            // Each list is converted through its element's ToObject into a fresh ArrayList; the
            // original list objects are not placed in the table.
            ArrayList getResourcesArrayList = new ArrayList();
            foreach (MessageResourceInfo getResourcesItem in this.GetResources) {
                getResourcesArrayList.Add(getResourcesItem.ToObject());
            }

            rootObject.Add("get_resources", getResourcesArrayList);
            rootObject.Add("attack_time", this.AttackTime);

            // An empty GetJoined yields an empty ArrayList, so "get_joined" is always present.
            ArrayList getJoinedArrayList = new ArrayList();
            foreach (MessageResourceInfo getJoinedItem in this.GetJoined) {
                getJoinedArrayList.Add(getJoinedItem.ToObject());
            }

            rootObject.Add("get_joined", getJoinedArrayList);

            // Same conversion for GetFound; the key is written even when the list is empty.
            ArrayList getFoundArrayList = new ArrayList();
            foreach (MessageResourceInfo getFoundItem in this.GetFound) {
                getFoundArrayList.Add(getFoundItem.ToObject());
            }

            rootObject.Add("get_found", getFoundArrayList);

            // Ranking entries use MessageRankingEventInfo.ToObject, matching the type FromObject
            // parses them into.
            ArrayList rankInfoArrayList = new ArrayList();
            foreach (MessageRankingEventInfo rankInfoItem in this.RankInfo) {
                rankInfoArrayList.Add(rankInfoItem.ToObject());
            }

            // The finished table always holds all eight keys.
            rootObject.Add("rank_info", rankInfoArrayList);

            return rootObject;
        }
    }

    /// <summary>
    /// スイッチング要求メッセージ.
    /// </summary>
    public class MessageSetSwitchRequest : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSetSwitchRequest() {
            // Passwd starts empty, so ToObject sends an empty string when no password was given.
            this.Passwd = string.Empty;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="passwd">引継ぎパスワード.</param>
        public MessageSetSwitchRequest(string passwd) {
            // The password is stored as given, including null.
            this.Passwd = passwd;
        }

        /// <summary>
        /// HTTPS使用フラグ.
        /// </summary>
        public override bool UseHttps {
            // The getter ignores any assigned value and always reports true, so this request
            // always asks for HTTPS.
            get {
                return true;
            }

            // The setter discards the value, so setting UseHttps to false has no effect.
            set {
            // nop.
            }
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Shares "set_switch" with MessageSetSwitchResponse.
                string name = "set_switch";
                return name;
            }
        }

        /// <summary>
        /// 引継ぎパスワード.
        /// </summary>
        public string Passwd { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSetSwitchRequest FromObject(Hashtable rootObject) {
            // Only "passwd" is read; other keys in the table are ignored.
            MessageSetSwitchRequest msg = new MessageSetSwitchRequest();
 
            // A non-string "passwd" leaves Passwd empty rather than converting the value.
            if (rootObject.ContainsKey("passwd") && rootObject["passwd"] is string) {
                msg.Passwd = (string)rootObject["passwd"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            // The password is placed in the table as plain text; any encryption would have to be
            // done outside this class.
            rootObject.Add("passwd", this.Passwd);

            return rootObject;
        }
    }

    /// <summary>
    /// スイッチング完了メッセージ.
    /// </summary>
    public class MessageSetSwitchResponse : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSetSwitchResponse() {
            // As in the other responses, 0 is what a missing or non-double "result" leaves behind.
            this.Result = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="result">レスポンス結果(HTTP Statusコード).</param>
        public MessageSetSwitchResponse(int result) {
            this.Result = result;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Same message name as the switch request.
                string name = "set_switch";
                return name;
            }
        }

        /// <summary>
        /// レスポンス結果(HTTP Statusコード).
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSetSwitchResponse FromObject(Hashtable rootObject) {
            // The only field read is "result"; the rest of the table is ignored.
            MessageSetSwitchResponse msg = new MessageSetSwitchResponse();
 
            // A "result" stored as int, not double, fails this test and leaves Result at 0.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
                msg.Result = (int)(double)rootObject["result"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            // Written as a boxed int.
            rootObject.Add("result", this.Result);

            return rootObject;
        }
    }

    /// <summary>
    /// チュートリアル処理待ち完了要求メッセージ.
    /// </summary>
    public class MessageSetTutorialFinishRequest : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSetTutorialFinishRequest() {
            // All three ids and counts default to 0, and FromObject keeps 0 for each key it cannot
            // read.
            this.GetGoldCoin = 0;
            this.LeaderMonsterId = 0;
            this.GachaMonsterId = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="getGoldCoin">ゴールドコイン報酬獲得数.</param>
        /// <param name="leaderMonsterId">最後に所持したモンスターのID.</param>
        /// <param name="gachaMonsterId">ステージ3のガチャで入手したモンスターのID.</param>
        public MessageSetTutorialFinishRequest(int getGoldCoin, int leaderMonsterId, int gachaMonsterId) {
            // Values are stored without validation; a zero or negative id is accepted.
            this.GetGoldCoin = getGoldCoin;
            this.LeaderMonsterId = leaderMonsterId;
            this.GachaMonsterId = gachaMonsterId;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Shares "set_tutorial_finish" with the response class.
                string name = "set_tutorial_finish";
                return name;
            }
        }

        /// <summary>
        /// ゴールドコイン報酬獲得数.
        /// </summary>
        public int GetGoldCoin { get; set; }

        /// <summary>
        /// 最後に所持したモンスターのID.
        /// </summary>
        public int LeaderMonsterId { get; set; }

        /// <summary>
        /// ステージ3のガチャで入手したモンスターのID.
        /// </summary>
        public int GachaMonsterId { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSetTutorialFinishRequest FromObject(Hashtable rootObject) {
            // Each of the three keys is read on its own, so a table may supply any subset of them.
            MessageSetTutorialFinishRequest msg = new MessageSetTutorialFinishRequest();
 
            // A fractional coin count is truncated, so 99.9 is stored as 99.
            if (rootObject.ContainsKey("get_gold_coin") && rootObject["get_gold_coin"] is double) {
                msg.GetGoldCoin = (int)(double)rootObject["get_gold_coin"];
            }

            if (rootObject.ContainsKey("leader_monster_id") && rootObject["leader_monster_id"] is double) {
                msg.LeaderMonsterId = (int)(double)rootObject["leader_monster_id"];
            }

            // Monster ids pass through the same double-to-int truncation as counts, so a
            // whole-number double gives the same id.
            if (rootObject.ContainsKey("gacha_monster_id") && rootObject["gacha_monster_id"] is double) {
                msg.GachaMonsterId = (int)(double)rootObject["gacha_monster_id"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            // All three values are written as boxed ints under fixed keys.
            rootObject.Add("get_gold_coin", this.GetGoldCoin);
            rootObject.Add("leader_monster_id", this.LeaderMonsterId);
            rootObject.Add("gacha_monster_id", this.GachaMonsterId);

            return rootObject;
        }
    }

    /// <summary>
    /// チュートリアル処理待ち完了応答メッセージ.
    /// </summary>
    public class MessageSetTutorialFinishResponse : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSetTutorialFinishResponse() {
            // Result defaults to 0 until FromObject or the other constructor sets it.
            this.Result = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="result">レスポンス結果(HTTP Statusコード).</param>
        public MessageSetTutorialFinishResponse(int result) {
            this.Result = result;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Same name as MessageSetTutorialFinishRequest.
                string name = "set_tutorial_finish";
                return name;
            }
        }

        /// <summary>
        /// レスポンス結果(HTTP Statusコード).
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSetTutorialFinishResponse FromObject(Hashtable rootObject) {
            MessageSetTutorialFinishResponse msg = new MessageSetTutorialFinishResponse();
 
            // Same double-only check as the other responses.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
                msg.Result = (int)(double)rootObject["result"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            // The table holds only this one key.
            rootObject.Add("result", this.Result);

            return rootObject;
        }
    }

    /// <summary>
    /// チュートリアル保留要求メッセージ.
    /// </summary>
    public class MessageSetTutorialRequest : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSetTutorialRequest() {
            // A progress id of 0 is both the default and what FromObject leaves when "progress_id"
            // is missing.
            this.ProgressId = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="progressId">現在のチュートリアル進行状態ID.</param>
        public MessageSetTutorialRequest(int progressId) {
            // Stored as given, with no range check.
            this.ProgressId = progressId;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Shares "set_tutorial" with MessageSetTutorialResponse; "set_tutorial_finish" is
                // a different message.
                string name = "set_tutorial";
                return name;
            }
        }

        /// <summary>
        /// 現在のチュートリアル進行状態ID.
        /// </summary>
        public int ProgressId { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSetTutorialRequest FromObject(Hashtable rootObject) {
            MessageSetTutorialRequest msg = new MessageSetTutorialRequest();
 
            // Truncates toward zero, so 4.0 gives 4.
            if (rootObject.ContainsKey("progress_id") && rootObject["progress_id"] is double) {
                msg.ProgressId = (int)(double)rootObject["progress_id"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            // ProgressId is the only value sent.
            rootObject.Add("progress_id", this.ProgressId);

            return rootObject;
        }
    }

    /// <summary>
    /// チュートリアル保留応答メッセージ.
    /// </summary>
    public class MessageSetTutorialResponse : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSetTutorialResponse() {
            // The result code defaults to 0.
            this.Result = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="result">レスポンス結果(HTTP Statusコード).</param>
        public MessageSetTutorialResponse(int result) {
            this.Result = result;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Same name as the request.
                string name = "set_tutorial";
                return name;
            }
        }

        /// <summary>
        /// レスポンス結果(HTTP Statusコード).
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSetTutorialResponse FromObject(Hashtable rootObject) {
            MessageSetTutorialResponse msg = new MessageSetTutorialResponse();
 
            // A missing "result" keeps the default of 0.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
                msg.Result = (int)(double)rootObject["result"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            // Written as a boxed int.
            rootObject.Add("result", this.Result);

            return rootObject;
        }
    }

    /// <summary>
    /// フレンドシェイク申請メッセージ.
    /// </summary>
    public class MessageShakeFriendsRequest : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageShakeFriendsRequest() {
            // Latitude and longitude default to empty strings, not numbers, and are carried as
            // text end to end.
            this.Status = 0;
            this.Lat = string.Empty;
            this.Lon = string.Empty;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="status">現在の状態/エリア/フィルタ.</param>
        /// <param name="lat">緯度.</param>
        /// <param name="lon">経度.</param>
        public MessageShakeFriendsRequest(int status, string lat, string lon) {
            // Coordinates are stored as the strings given; no parsing or format check is done
            // here.
            this.Status = status;
            this.Lat = lat;
            this.Lon = lon;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Shares "shake_friends" with MessageShakeFriendsResponse.
                string name = "shake_friends";
                return name;
            }
        }

        /// <summary>
        /// 現在の状態/エリア/フィルタ.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 緯度.
        /// </summary>
        public string Lat { get; set; }

        /// <summary>
        /// 経度.
        /// </summary>
        public string Lon { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageShakeFriendsRequest FromObject(Hashtable rootObject) {
            MessageShakeFriendsRequest msg = new MessageShakeFriendsRequest();
 
            // Status is numeric and truncated like other ints; the coordinates below are not
            // numeric.
            if (rootObject.ContainsKey("status") && rootObject["status"] is double) {
                msg.Status = (int)(double)rootObject["status"];
            }

            // Coordinates must arrive as strings; a numeric "lat" such as 35.6 fails this check
            // and leaves Lat empty.
            if (rootObject.ContainsKey("lat") && rootObject["lat"] is string) {
                msg.Lat = (string)rootObject["lat"];
            }

            if (rootObject.ContainsKey("lon") && rootObject["lon"] is string) {
                msg.Lon = (string)rootObject["lon"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            // Lat and Lon go out exactly as stored, so their text format is whatever the caller
            // supplied.
            rootObject.Add("status", this.Status);
            rootObject.Add("lat", this.Lat);
            rootObject.Add("lon", this.Lon);

            return rootObject;
        }
    }

    /// <summary>
    /// フレンドシェイク申請レスポンス.
    /// </summary>
    public class MessageShakeFriendsResponse : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageShakeFriendsResponse() {
            // Friends starts as an empty list, ready for FromObject to append to.
            this.Result = 0;
            this.Friends = new List<MessageFriendInfo>();
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="result">レスポンス結果(HTTP Statusコード).</param>
        /// <param name="friends">取得できたフレンド情報リスト.</param>
        public MessageShakeFriendsResponse(int result, List<MessageFriendInfo> friends) {
            this.Result = result;
            // The caller's list is kept by reference; a null list makes ToObject throw.
            this.Friends = friends;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Same name as the request.
                string name = "shake_friends";
                return name;
            }
        }

        /// <summary>
        /// レスポンス結果(HTTP Statusコード).
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// 取得できたフレンド情報リスト.
        /// </summary>
        public List<MessageFriendInfo> Friends { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageShakeFriendsResponse FromObject(Hashtable rootObject) {
            MessageShakeFriendsResponse msg = new MessageShakeFriendsResponse();
 
            if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
                msg.Result = (int)(double)rootObject["result"];
            }

            // Items that are not Hashtables are skipped, so the list can hold fewer friends than
            // the source array.
            if (rootObject.ContainsKey("friends")) {
                ArrayList friendsList = rootObject["friends"] as ArrayList;
                if (friendsList != null) {
                    foreach (object friendsItem in friendsList) {
                        Hashtable friendsRootObject = friendsItem as Hashtable;
                        if (friendsRootObject != null) {
                            // Each friend entry is parsed by MessageFriendInfo.FromObject and
                            // appended in source order.
                            msg.Friends.Add(MessageFriendInfo.FromObject(friendsRootObject));
                        }
                    }
                }
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            rootObject.Add("result", this.Result);

            // Each friend is turned back into a nested Hashtable, and an empty list still produces
            // an empty "friends" array.
            ArrayList friendsArrayList = new ArrayList();
            foreach (MessageFriendInfo friendsItem in this.Friends) {
                friendsArrayList.Add(friendsItem.ToObject());
            }

            rootObject.Add("friends", friendsArrayList);

            return rootObject;
        }
    }

    /// <summary>
    /// ショップ商品情報.
    /// </summary>
    public class MessageShopItemInfo : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageShopItemInfo() {
            // PresentGroupInfo starts as a new, default object rather than null, so ToObject can
            // call its ToObject even when no group info was read.
            this.ShopItemId = 0;
            // FromObject replaces this object only when "present_group_info" holds a Hashtable;
            // otherwise this default stays.
            this.PresentGroupInfo = new MessagePresentGroupInfo();
            this.Price = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="shopItemId">ショップ商品ID.</param>
        /// <param name="presentGroupInfo">商品の情報(アイテム、個数の情報).</param>
        /// <param name="price">商品の値段.</param>
        public MessageShopItemInfo(int shopItemId, MessagePresentGroupInfo presentGroupInfo, int price) {
            this.ShopItemId = shopItemId;
            // A null presentGroupInfo is stored as given and makes ToObject throw at the nested
            // ToObject call.
            this.PresentGroupInfo = presentGroupInfo;
            this.Price = price;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Unlike the request/response pairs, this name belongs to a nested record that
                // appears inside other messages.
                string name = "shop_item_info";
                return name;
            }
        }

        /// <summary>
        /// ショップ商品ID.
        /// </summary>
        public int ShopItemId { get; set; }

        /// <summary>
        /// 商品の情報(アイテム、個数の情報).
        /// </summary>
        public MessagePresentGroupInfo PresentGroupInfo { get; set; }

        /// <summary>
        /// 商品の値段.
        /// </summary>
        public int Price { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageShopItemInfo FromObject(Hashtable rootObject) {
            // Missing keys leave ShopItemId and Price at 0 and PresentGroupInfo at its default
            // instance.
            MessageShopItemInfo msg = new MessageShopItemInfo();
 
            if (rootObject.ContainsKey("shop_item_id") && rootObject["shop_item_id"] is double) {
                msg.ShopItemId = (int)(double)rootObject["shop_item_id"];
            }

            // The type check comes first, so the as-cast below never yields null, and a non-table
            // value keeps the default group info.
            if (rootObject.ContainsKey("present_group_info") && rootObject["present_group_info"] is Hashtable) {
                // The nested table is parsed by MessagePresentGroupInfo's own FromObject, which
                // replaces the default instance made in the constructor.
                msg.PresentGroupInfo = MessagePresentGroupInfo.FromObject(rootObject["present_group_info"] as Hashtable);
            }

            // Price is truncated like every other int, so 120.0 gives 120.
            if (rootObject.ContainsKey("price") && rootObject["price"] is double) {
                msg.Price = (int)(double)rootObject["price"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            rootObject.Add("shop_item_id", this.ShopItemId);
            // The nested record is written as its own Hashtable, the form that FromObject's
            // Hashtable check expects.
            rootObject.Add("present_group_info", this.PresentGroupInfo.ToObject());
            rootObject.Add("price", this.Price);

            return rootObject;
        }
    }

    /// <summary>
    /// SNS認証要求メッセージ.
    /// </summary>
    public class MessageSnsAuthRequest : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSnsAuthRequest() {
            // SnsType defaults to 0, which is also what FromObject leaves when "sns_type" is
            // missing.
            this.SnsType = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="snsType">SNS種別.</param>
        public MessageSnsAuthRequest(int snsType) {
            this.SnsType = snsType;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Shares "sns_auth" with MessageSnsAuthResponse.
                string name = "sns_auth";
                return name;
            }
        }

        /// <summary>
        /// SNS種別.
        /// </summary>
        public int SnsType { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSnsAuthRequest FromObject(Hashtable rootObject) {
            MessageSnsAuthRequest msg = new MessageSnsAuthRequest();
 
            // Only a boxed double is read and is then truncated to int.
            if (rootObject.ContainsKey("sns_type") && rootObject["sns_type"] is double) {
                msg.SnsType = (int)(double)rootObject["sns_type"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            // SnsType is the only value sent.
            rootObject.Add("sns_type", this.SnsType);

            return rootObject;
        }
    }

    /// <summary>
    /// SNS認証応答メッセージ.
    /// </summary>
    public class MessageSnsAuthResponse : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSnsAuthResponse() {
            // AuthUrl defaults to an empty string, so a response without "auth_url" yields ""
            // rather than null.
            this.Result = 0;
            this.AuthUrl = string.Empty;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="result">レスポンス結果(HTTP Statusコード).</param>
        /// <param name="authUrl">認証URL.</param>
        public MessageSnsAuthResponse(int result, string authUrl) {
            // Both values are stored without checks; the URL string is not validated.
            this.Result = result;
            this.AuthUrl = authUrl;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Same name as the request.
                string name = "sns_auth";
                return name;
            }
        }

        /// <summary>
        /// レスポンス結果(HTTP Statusコード).
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// 認証URL.
        /// </summary>
        public string AuthUrl { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSnsAuthResponse FromObject(Hashtable rootObject) {
            MessageSnsAuthResponse msg = new MessageSnsAuthResponse();
 
            // The result code and the URL are read independently; a bad "result" does not block
            // "auth_url".
            if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
                msg.Result = (int)(double)rootObject["result"];
            }

            // A non-string "auth_url" is ignored and AuthUrl stays empty.
            if (rootObject.ContainsKey("auth_url") && rootObject["auth_url"] is string) {
                msg.AuthUrl = (string)rootObject["auth_url"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            rootObject.Add("result", this.Result);
            // A null AuthUrl is written as a null value under "auth_url".
            rootObject.Add("auth_url", this.AuthUrl);

            return rootObject;
        }
    }

    /// <summary>
    /// SNS投稿要求メッセージ.
    /// </summary>
    public class MessageSnsPostRequest : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSnsPostRequest() {
            // Message defaults to empty text and the three numbers to 0.
            this.Message = string.Empty;
            this.SnsType = 0;
            this.PostType = 0;
            // PostTypeId is a long, not an int, so ids larger than int.MaxValue fit.
            this.PostTypeId = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="message">メッセージ本文.</param>
        /// <param name="snsType">SNS種別.</param>
        /// <param name="postType">投稿タイプ.</param>
        /// <param name="postTypeId">投稿タイプID.</param>
        public MessageSnsPostRequest(string message, int snsType, int postType, long postTypeId) {
            this.Message = message;
            this.SnsType = snsType;
            this.PostType = postType;
            // The long is stored as given.
            this.PostTypeId = postTypeId;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Shares "sns_post" with MessageSnsPostResponse.
                string name = "sns_post";
                return name;
            }
        }

        /// <summary>
        /// メッセージ本文.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// SNS種別.
        /// </summary>
        public int SnsType { get; set; }

        /// <summary>
        /// 投稿タイプ.
        /// </summary>
        public int PostType { get; set; }

        /// <summary>
        /// 投稿タイプID.
        /// </summary>
        public long PostTypeId { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSnsPostRequest FromObject(Hashtable rootObject) {
            // Each of the four keys is optional; any that is missing or has the wrong type keeps
            // its default.
            MessageSnsPostRequest msg = new MessageSnsPostRequest();
 
            // The message body must arrive as a string; other types leave it empty.
            if (rootObject.ContainsKey("message") && rootObject["message"] is string) {
                msg.Message = (string)rootObject["message"];
            }

            if (rootObject.ContainsKey("sns_type") && rootObject["sns_type"] is double) {
                msg.SnsType = (int)(double)rootObject["sns_type"];
            }

            if (rootObject.ContainsKey("post_type") && rootObject["post_type"] is double) {
                msg.PostType = (int)(double)rootObject["post_type"];
            }

            // The id arrives as a double, and a double holds integers exactly only up to 2^53, so
            // larger ids may already differ before they reach this cast.
            if (rootObject.ContainsKey("post_type_id") && rootObject["post_type_id"] is double) {
                // Converted to long, not int, so an id such as 3000000000.0 survives as 3000000000
                // instead of exceeding int range.
                msg.PostTypeId = (long)(double)rootObject["post_type_id"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            rootObject.Add("message", this.Message);
            rootObject.Add("sns_type", this.SnsType);
            rootObject.Add("post_type", this.PostType);
            // PostTypeId is written as a boxed long, while the other numbers here are boxed ints.
            rootObject.Add("post_type_id", this.PostTypeId);

            return rootObject;
        }
    }

    /// <summary>
    /// SNS投稿応答メッセージ.
    /// </summary>
    public class MessageSnsPostResponse : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSnsPostResponse() {
            // Url defaults to an empty string.
            this.Result = 0;
            this.Url = string.Empty;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="result">レスポンス結果(HTTP Statusコード).</param>
        /// <param name="url">どこのページに返答するか.</param>
        public MessageSnsPostResponse(int result, string url) {
            this.Result = result;
            this.Url = url;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Same name as the request.
                string name = "sns_post";
                return name;
            }
        }

        /// <summary>
        /// レスポンス結果(HTTP Statusコード).
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// どこのページに返答するか.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSnsPostResponse FromObject(Hashtable rootObject) {
            MessageSnsPostResponse msg = new MessageSnsPostResponse();
 
            // Same double-only rule for the result code.
            if (rootObject.ContainsKey("result") && rootObject["result"] is double) {
                msg.Result = (int)(double)rootObject["result"];
            }

            // A non-string "url" leaves Url empty.
            if (rootObject.ContainsKey("url") && rootObject["url"] is string) {
                msg.Url = (string)rootObject["url"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            rootObject.Add("result", this.Result);
            // The URL is written as stored, including null.
            rootObject.Add("url", this.Url);

            return rootObject;
        }
    }

    /// <summary>
    /// 特殊効果情報.
    /// </summary>
    public class MessageSpecialEffectInfo : BaseMessage {
        /// <summary>
        /// デフォルトコンストラクタ.
        /// </summary>
        public MessageSpecialEffectInfo() {
            // All four values default to 0, and FromObject keeps 0 for any key it cannot read.
            this.ConditionType = 0;
            this.ConditionValue = 0;
            this.EffectType = 0;
            this.EffectValue = 0;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="conditionType">条件タイプ.</param>
        /// <param name="conditionValue">条件の値.</param>
        /// <param name="effectType">効果タイプ.</param>
        /// <param name="effectValue">効果値.</param>
        public MessageSpecialEffectInfo(int conditionType, int conditionValue, int effectType, int effectValue) {
            this.ConditionType = conditionType;
            this.ConditionValue = conditionValue;
            this.EffectType = effectType;
            this.EffectValue = effectValue;
        }

        /// <summary>
        /// メッセージ名.
        /// </summary>
        public override string MessageName {
            get {
                // Like MessageShopItemInfo, this name belongs to a nested record rather than a
                // request/response pair.
                string name = "special_effect_info";
                return name;
            }
        }

        /// <summary>
        /// 条件タイプ.
        /// </summary>
        public int ConditionType { get; set; }

        /// <summary>
        /// 条件の値.
        /// </summary>
        public int ConditionValue { get; set; }

        /// <summary>
        /// 効果タイプ.
        /// </summary>
        public int EffectType { get; set; }

        /// <summary>
        /// 効果値.
        /// </summary>
        public int EffectValue { get; set; }

        /// <summary>
        /// Hashtableから自クラスを生成して返す.
        /// </summary>
        /// <returns>自クラス.</returns>
        /// <param name="rootObject">Hashtableデータ.</param>
        public static MessageSpecialEffectInfo FromObject(Hashtable rootObject) {
            // Condition and effect values are read independently, so a record may come back with
            // only some of them set.
            MessageSpecialEffectInfo msg = new MessageSpecialEffectInfo();
 
            // Each of the four fields goes through the same check: key present, value a boxed
            // double, then truncation toward zero.
            if (rootObject.ContainsKey("condition_type") && rootObject["condition_type"] is double) {
                msg.ConditionType = (int)(double)rootObject["condition_type"];
            }

            if (rootObject.ContainsKey("condition_value") && rootObject["condition_value"] is double) {
                msg.ConditionValue = (int)(double)rootObject["condition_value"];
            }

            if (rootObject.ContainsKey("effect_type") && rootObject["effect_type"] is double) {
                msg.EffectType = (int)(double)rootObject["effect_type"];
            }

            // A fractional effect value loses its fraction, so 1.5 becomes 1.
            if (rootObject.ContainsKey("effect_value") && rootObject["effect_value"] is double) {
                msg.EffectValue = (int)(double)rootObject["effect_value"];
            }

            return msg;
        }

        /// <summary>
        /// 自クラスをHashtableに変換して返す.
        /// </summary>
        /// <returns>自クラスのHashtable.</returns>
        public override Hashtable ToObject() {
            Hashtable rootObject = new Hashtable();

            // All four fields are written as boxed ints under fixed keys.
            rootObject.Add("condition_type", this.ConditionType);
            rootObject.Add("condition_value", this.ConditionValue);
            rootObject.Add("effect_type", this.EffectType);
            rootObject.Add("effect_value", this.EffectValue);

            return rootObject;
        }
    }
}
