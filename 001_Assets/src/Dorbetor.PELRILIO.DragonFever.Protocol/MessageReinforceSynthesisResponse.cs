/*
 * Carries the outcome of a reinforcement synthesis: a result code, two integer outcome fields and
 * the updated monster as a nested MessageMonsterInfo. FromObject reads the integers from double
 * entries and hands a nested monster table to MessageMonsterInfo.FromObject. ToObject does the
 * reverse through MessageMonsterInfo.ToObject. Unparsed fields fall back to 0 and to an empty
 * monster object.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    /// <summary>
    /// 強化合成受信クラス
    /// </summary>
    public class MessageReinforceSynthesisResponse : BaseMessage
    {
        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReinforceSynthesisResponse()
        {
            Result = default(int);
            SynthesisResult = default(int);
            IsSkillLvUp = default(int);
            // The monster starts as an empty object, not null, so ToObject can nest
            // Monster.ToObject for a default or partly parsed response.
            Monster = new MessageMonsterInfo();
        }

        /// <summary>
        /// コンストラクタです
        /// </summary>
        public MessageReinforceSynthesisResponse(int result, int synthesisResult, int isSkillLvUp, MessageMonsterInfo monster)
        {
            Result = result;
            SynthesisResult = synthesisResult;
            IsSkillLvUp = isSkillLvUp;
            // Monster is stored as passed, and a null here makes ToObject throw at
            // Monster.ToObject.
            Monster = monster;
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
                return "reinforce_synthesis";
            }
        }

        /// <summary>
        /// リザルトを取得または設定します<br />
        /// 受け取ったメッセージのリザルトを取得します<br />
        /// 値は以下の通りです<br />
        /// 1:成功<br />
        /// 30:手持ちが足りない<br />
        /// 51:保持数限界突破<br />
        /// 92:該当引数が存在しない<br />
        /// 99:パラメーター異常
        /// </summary>
        public override int Result
        {
            get;
            set;
        }

        /// <summary>
        /// スキル合成の結果を取得または設定します
        /// </summary>
        /// <value>スキル合成の結果</value>
        public int SynthesisResult
        {
            get;
            set;
        }

        /// <summary>
        /// スキルレベルアップしているかどうかを取得または設定します
        /// </summary>
        /// <value>スキルレベルアップしているかどうか</value>
        public int IsSkillLvUp
        {
            get;
            set;
        }

        /// <summary>
        /// 強化されたモンスターを取得または設定します
        /// </summary>
        /// <value>強化されたモンスター</value>
        public MessageMonsterInfo Monster
        {
            get;
            set;
        }

        /// <summary>
        /// BaseMessage型のrootObjectからMessageReinforceSynthesisResponseの作成を試みます
        /// </summary>
        /// <param name="rootObject">MessageReinforceSynthesisResponseに変換するBaseMessage型のrootObject</param>
        /// <returns>変換がうまくいっていたら変換されたMessageReinforceSynthesisResponse。変換に失敗していたらdefaultの値が</returns>
        public static MessageReinforceSynthesisResponse FromObject(Hashtable rootObject)
        {
            // A null rootObject throws at the first ContainsKey call.
            MessageReinforceSynthesisResponse p = new MessageReinforceSynthesisResponse();

            // result
            if (rootObject.ContainsKey("result") &&
                rootObject["result"] is double)
            {
                p.Result = (int)(double)rootObject["result"];
            }

            // synthesis_result
            if (rootObject.ContainsKey("synthesis_result") &&
                rootObject["synthesis_result"] is double)
            {
                // synthesis_result is truncated from the double like result, and its codes are not
                // interpreted here.
                p.SynthesisResult = (int)(double)rootObject["synthesis_result"];
            }

            // is_skill_lv_up
            if (rootObject.ContainsKey("is_skill_lv_up") &&
                rootObject["is_skill_lv_up"] is double)
            {
                // The flag is kept as a plain number with no range check, so a value of 2 stays 2
                // rather than collapsing to a yes/no value.
                p.IsSkillLvUp = (int)(double)rootObject["is_skill_lv_up"];
            }

            // monster
            if (rootObject.ContainsKey("monster") &&
                rootObject["monster"] is Hashtable)
            {
                // A monster entry that is null or not a table fails the is-test and leaves the
                // empty MessageMonsterInfo in place.
                p.Monster = MessageMonsterInfo.FromObject(rootObject["monster"] as Hashtable);
            }

            // Each of the four fields is parsed on its own, so one missing key does not keep the
            // others from being read.
            return p;
        }

        /// <summary>
        /// MessageReinforceSynthesisResponseをModelとViewの橋渡しとなるントローラー層のオブジェクトに変換します
        /// </summary>
        /// <returns>変換した結果のDictionary</returns>
        public override Hashtable ToObject()
        {
            // Model層の値を返す
            Hashtable rootObject = new Hashtable();

            // result
            rootObject.Add("result", this.Result);

            // synthesis_result
            rootObject.Add("synthesis_result", this.SynthesisResult);

            // is_skill_lv_up
            rootObject.Add("is_skill_lv_up", this.IsSkillLvUp);

            // monster
            rootObject.Add("monster", this.Monster.ToObject());

            // The monster appears as its own nested table, while the three integers are stored as
            // boxed int.
            return rootObject;
        }
    }
}
