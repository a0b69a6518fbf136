/*
 * Holds the stage settings returned for get_party_mission_detail: result and status codes, names
 * and strings, several integer stage parameters, and three nested lists of round, chance box and
 * gimmick entries. FromObject builds a default message and then overwrites each field only when
 * its key holds a value of the expected type. It hands each nested table to the element type's own
 * FromObject. ToObject writes every key back and turns each nested list into an ArrayList of
 * tables produced by the element types' ToObject. The response reports the same message name as
 * its request class, so the name alone does not tell the two apart.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// パーティーダンジョン詳細情報取得メッセージ RESPONSE
    /// </summary>
    public class MessageGetPartyMissionDetailResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageGetPartyMissionDetailResponse()
        {
            this.Result = 0;
            this.Status = 0;
            this.Name = string.Empty;
            this.Certify = string.Empty;
            this.BgmId = 0;
            this.BgmBossId = 0;
            this.BackgroundImage = string.Empty;
            this.StageModelId = 0;
            this.DispositionCoin = 0;
            this.DispositionSkillBox = 0;
            this.Speed = 0;
            this.EdgeAngle = 0;
            this.PusherMaterial = 0;
            // All three lists start empty rather than null. This lets FromObject append to them
            // and lets ToObject iterate them even when the server sent no array.
            this.Rounds = new System.Collections.Generic.List<MessageRoundInfo>();
            this.StartRoundNo = 0;
            this.ChanceBox = new System.Collections.Generic.List<MessageChanceBoxInfo>();
            this.Gimmicks = new System.Collections.Generic.List<MessageGimmickInfo>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="result">レスポンスステータス</param>
        /// <param name="status">地雷チェック</param>
        /// <param name="name">パーティーダンジョン名</param>
        /// <param name="certify">ボス認証用文字列</param>
        /// <param name="bgmId">BGM id</param>
        /// <param name="bgmBossId">ボス戦闘BGM id</param>
        /// <param name="backgroundImage">背景画像id</param>
        /// <param name="stageModelId">ステージモデルid</param>
        /// <param name="dispositionCoin">コイン配置形態番号</param>
        /// <param name="dispositionSkillBox">アタックチャンス配置形態番号</param>
        /// <param name="speed">ステージ全体に影響を与えるスピード</param>
        /// <param name="edgeAngle">ゴール付近の壁の角度</param>
        /// <param name="pusherMaterial">プッシャーマテリアル</param>
        /// <param name="rounds">ラウンド配列</param>
        /// <param name="startRoundNo">開始時点ラウンド番号</param>
        /// <param name="chanceBox">アタックチャンスBOX配列</param>
        /// <param name="gimmicks">ギミック配列</param>
        public MessageGetPartyMissionDetailResponse(int result, int status, string name, string certify, int bgmId, int bgmBossId, string backgroundImage, int stageModelId, int dispositionCoin, int dispositionSkillBox, int speed, int edgeAngle, int pusherMaterial, System.Collections.Generic.List<MessageRoundInfo> rounds, int startRoundNo, System.Collections.Generic.List<MessageChanceBoxInfo> chanceBox, System.Collections.Generic.List<MessageGimmickInfo> gimmicks)
        {
            this.Result = result;
            this.Status = status;
            this.Name = name;
            this.Certify = certify;
            this.BgmId = bgmId;
            this.BgmBossId = bgmBossId;
            this.BackgroundImage = backgroundImage;
            this.StageModelId = stageModelId;
            this.DispositionCoin = dispositionCoin;
            this.DispositionSkillBox = dispositionSkillBox;
            this.Speed = speed;
            this.EdgeAngle = edgeAngle;
            this.PusherMaterial = pusherMaterial;
            // The lists are stored by reference, not copied, so later changes by the caller show
            // up in this message. Passing null for any of the three makes ToObject throw when it
            // loops over that list.
            this.Rounds = rounds;
            this.StartRoundNo = startRoundNo;
            this.ChanceBox = chanceBox;
            this.Gimmicks = gimmicks;
        }

        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get { return "get_party_mission_detail"; }
        }

        /// <summary>
        /// レスポンスステータス
        /// </summary>
        public override int Result { get; set; }

        /// <summary>
        /// 地雷チェック
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// パーティーダンジョン名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// ボス認証用文字列
        /// </summary>
        public string Certify { get; set; }

        /// <summary>
        /// BGM id
        /// </summary>
        public int BgmId { get; set; }

        /// <summary>
        /// ボス戦闘BGM id
        /// </summary>
        public int BgmBossId { get; set; }

        /// <summary>
        /// 背景画像id
        /// </summary>
        public string BackgroundImage { get; set; }

        /// <summary>
        /// ステージモデルid
        /// </summary>
        public int StageModelId { get; set; }

        /// <summary>
        /// コイン配置形態番号
        /// </summary>
        public int DispositionCoin { get; set; }

        /// <summary>
        /// アタックチャンス配置形態番号
        /// </summary>
        public int DispositionSkillBox { get; set; }

        /// <summary>
        /// ステージ全体に影響を与えるスピード
        /// </summary>
        public int Speed { get; set; }

        /// <summary>
        /// ゴール付近の壁の角度
        /// </summary>
        public int EdgeAngle { get; set; }

        /// <summary>
        /// プッシャーマテリアル
        /// </summary>
        public int PusherMaterial { get; set; }

        /// <summary>
        /// ラウンド配列
        /// </summary>
        public System.Collections.Generic.List<MessageRoundInfo> Rounds { get; set; }

        /// <summary>
        /// 開始時点ラウンド番号
        /// </summary>
        public int StartRoundNo { get; set; }

        /// <summary>
        /// アタックチャンスBOX配列
        /// </summary>
        public System.Collections.Generic.List<MessageChanceBoxInfo> ChanceBox { get; set; }

        /// <summary>
        /// ギミック配列
        /// </summary>
        public System.Collections.Generic.List<MessageGimmickInfo> Gimmicks { get; set; }

        /// <summary>
        /// Hashtableからオブジェクトの生成
        /// </summary>
        /// <param name="rootObject">Hashtable</param>
        public static MessageGetPartyMissionDetailResponse FromObject(System.Collections.Hashtable rootObject)
        {
            MessageGetPartyMissionDetailResponse msg = new MessageGetPartyMissionDetailResponse();

            // Every numeric field follows this pattern. The value must be a boxed double and is
            // truncated toward zero, so 2.0 gives 2 and 2.9 also gives 2. A missing key or a value
            // of another type leaves the constructor default of 0.
            if (rootObject.ContainsKey("result") && (rootObject["result"] is double)) {  msg.Result = (int)(double)rootObject["result"]; }

            if (rootObject.ContainsKey("status") && (rootObject["status"] is double)) {  msg.Status = (int)(double)rootObject["status"]; }

            // Strings are accepted only as string, so a null or numeric value under name leaves
            // Name as the empty string from the constructor.
            if (rootObject.ContainsKey("name") && (rootObject["name"] is string)) {  msg.Name = (string)rootObject["name"]; }

            if (rootObject.ContainsKey("certify") && (rootObject["certify"] is string)) {  msg.Certify = (string)rootObject["certify"]; }

            if (rootObject.ContainsKey("bgm_id") && (rootObject["bgm_id"] is double)) {  msg.BgmId = (int)(double)rootObject["bgm_id"]; }

            if (rootObject.ContainsKey("bgm_boss_id") && (rootObject["bgm_boss_id"] is double)) {  msg.BgmBossId = (int)(double)rootObject["bgm_boss_id"]; }

            if (rootObject.ContainsKey("background_image") && (rootObject["background_image"] is string)) {  msg.BackgroundImage = (string)rootObject["background_image"]; }

            if (rootObject.ContainsKey("stage_model_id") && (rootObject["stage_model_id"] is double)) {  msg.StageModelId = (int)(double)rootObject["stage_model_id"]; }

            if (rootObject.ContainsKey("disposition_coin") && (rootObject["disposition_coin"] is double)) {  msg.DispositionCoin = (int)(double)rootObject["disposition_coin"]; }

            if (rootObject.ContainsKey("disposition_skill_box") && (rootObject["disposition_skill_box"] is double)) {  msg.DispositionSkillBox = (int)(double)rootObject["disposition_skill_box"]; }

            if (rootObject.ContainsKey("speed") && (rootObject["speed"] is double)) {  msg.Speed = (int)(double)rootObject["speed"]; }

            if (rootObject.ContainsKey("edge_angle") && (rootObject["edge_angle"] is double)) {  msg.EdgeAngle = (int)(double)rootObject["edge_angle"]; }

            if (rootObject.ContainsKey("pusher_material") && (rootObject["pusher_material"] is double)) {  msg.PusherMaterial = (int)(double)rootObject["pusher_material"]; }

            // An absent key, a value that is not an ArrayList, or an empty array all leave Rounds
            // as an empty list. FromObject never replaces the list; it only appends to it.
            if (rootObject.ContainsKey("rounds"))
            {
                System.Collections.ArrayList innerArray = rootObject["rounds"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                        // Elements that are not tables, such as a number or null inside the array,
                        // are dropped silently. The result can therefore be shorter than the
                        // incoming array, while the remaining entries keep their order.
                        System.Collections.Hashtable tb = innerItem as System.Collections.Hashtable;
                        if(tb != null)
                        {
                            // MessageRoundInfo.FromObject decides how each round table is read;
                            // this method only passes the table through.
                            msg.Rounds.Add(MessageRoundInfo.FromObject(tb));
                        }                            
                    }
                }
            }
            
            // Keys are read independently, so start_round_no is taken as sent even if it matches
            // no entry in Rounds; no cross-check is made here.
            if (rootObject.ContainsKey("start_round_no") && (rootObject["start_round_no"] is double)) {  msg.StartRoundNo = (int)(double)rootObject["start_round_no"]; }

            // Handled the same way as rounds: only Hashtable elements are converted, each by
            // MessageChanceBoxInfo.FromObject, and anything else is skipped.
            if (rootObject.ContainsKey("chance_box"))
            {
                System.Collections.ArrayList innerArray = rootObject["chance_box"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                        System.Collections.Hashtable tb = innerItem as System.Collections.Hashtable;
                        if(tb != null)
                        {
                            msg.ChanceBox.Add(MessageChanceBoxInfo.FromObject(tb));
                        }                            
                    }
                }
            }
            
            // Gimmicks follow the same rule, with each table handed to
            // MessageGimmickInfo.FromObject.
            if (rootObject.ContainsKey("gimmicks"))
            {
                System.Collections.ArrayList innerArray = rootObject["gimmicks"] as System.Collections.ArrayList;
                if (innerArray != null)
                {
                    foreach (object innerItem in innerArray)
                    {
                        System.Collections.Hashtable tb = innerItem as System.Collections.Hashtable;
                        if(tb != null)
                        {
                            msg.Gimmicks.Add(MessageGimmickInfo.FromObject(tb));
                        }                            
                    }
                }
            }
            
            
            return msg;
        }

        /// <summary>
        /// メッセージオブジェクトをHashtableに変換する
        /// </summary>
        /// <returns>Hashtable</returns>
        public override System.Collections.Hashtable ToObject()
        {
            // A fresh table is built on each call, so callers can modify the result without
            // touching this message.
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

                // Numbers are added as boxed int, not double, so FromObject would skip them if
                // given this table directly. Hashtable.Add throws on a repeated key, but each key
                // here is written once.
                hashtable.Add("result", this.Result);
                    hashtable.Add("status", this.Status);
                    // String fields are written even when null, since a Hashtable accepts null
                    // values, so name can appear with a null value.
                    hashtable.Add("name", this.Name);
                    hashtable.Add("certify", this.Certify);
                    hashtable.Add("bgm_id", this.BgmId);
                    hashtable.Add("bgm_boss_id", this.BgmBossId);
                    hashtable.Add("background_image", this.BackgroundImage);
                    hashtable.Add("stage_model_id", this.StageModelId);
                    hashtable.Add("disposition_coin", this.DispositionCoin);
                    hashtable.Add("disposition_skill_box", this.DispositionSkillBox);
                    hashtable.Add("speed", this.Speed);
                    hashtable.Add("edge_angle", this.EdgeAngle);
                    hashtable.Add("pusher_material", this.PusherMaterial);
                            // Each element's ToObject output is collected in list order, giving an
                            // ArrayList of tables in the same shape FromObject reads.
                            System.Collections.ArrayList array391 = new System.Collections.ArrayList();
                        foreach(object item392 in this.Rounds)
                        {
                            // The cast cannot fail because Rounds is typed as a list of
                            // MessageRoundInfo. A null element would still throw here when
                            // ToObject is called on it.
                            array391.Add(((MessageRoundInfo)item392).ToObject());
                        }
                    hashtable.Add("rounds", array391);
                    // A Hashtable does not keep insertion order, so the order of these Add calls
                    // fixes no key order in the output.
                    hashtable.Add("start_round_no", this.StartRoundNo);
                            // Chance box and gimmick lists are converted the same way as rounds,
                            // each element through its own ToObject.
                            System.Collections.ArrayList array393 = new System.Collections.ArrayList();
                        foreach(object item394 in this.ChanceBox)
                        {
                            array393.Add(((MessageChanceBoxInfo)item394).ToObject());
                        }
                    hashtable.Add("chance_box", array393);
                            System.Collections.ArrayList array395 = new System.Collections.ArrayList();
                        foreach(object item396 in this.Gimmicks)
                        {
                            array395.Add(((MessageGimmickInfo)item396).ToObject());
                        }
                    hashtable.Add("gimmicks", array395);
            
            

            return hashtable;
        }
    }
}
