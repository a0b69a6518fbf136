/*
 * Animates the experience bar on the result screen from the old rank and experience to the new
 * ones, one rank per pass, and opens the rank-up dialog through the open delegate. ResultStatus
 * turns rank and experience values into bar fractions using the player rank table. Callers set
 * skip to jump to the final state, and set dialogWaiting false once the dialog is closed so the
 * coroutine continues. DialogOpen starts true and becomes false after a skip or after the rank-up
 * dialog has been waited on.
 */
using System.Collections;
using UnityEngine;

public class ResultExp : MonoBehaviour
{
    public UIProgressBar expBar;
    public SpriteText expText;

    // ベベル版.
    public SpriteText expTextBevel;
    public SpriteText expRestText;

    private bool rankupFlag;

    public ResultExp.rankupDialog open;

    public bool skip;

    private bool dialogOpen = true;

    /// <summary>
    /// Same flag as rankupFlag. It is set true when the rank-up dialog opens, and ExpBarMove waits
    /// until something sets it false.
    /// </summary>
    public bool dialogWaiting
    {
        get
        {
            return this.rankupFlag;
        }

        set
        {
            this.rankupFlag = value;
        }
    }

    public bool DialogOpen
    {
        get
        {
            return this.dialogOpen;
        }
    }

    /// <summary>
    /// Writes current/max to both text copies, and writes max minus current through the
    /// $_RESULT_PRE_EXP message format.
    /// </summary>
    private void setExpLabel(int current, int max)
    {
        string expStr = string.Format("{0}/{1}", CommonUtils.FormatNumber(current), CommonUtils.FormatNumber(max));
        this.expText.Text = expStr;
        this.expTextBevel.Text = expStr;

        string restExpStr = string.Format(StaticMessage.GetMessage("$_RESULT_PRE_EXP"), max - current);
        this.expRestText.Text = restExpStr;
    }

    /// <summary>
    /// Waits half a second first, then in each pass moves the bar toward its target. On a rank
    /// below newRank the bar is pushed until it fills, and the next pass restarts it at zero for
    /// the next rank. Passes continue until oldRank has gone past newRank.
    /// </summary>
    public IEnumerator ExpBarMove(int newRank, int newExp, int oldRank, int oldExp)
    {
        int roopCount = 0;
        ResultStatus rs = new ResultStatus();
        rs.Setup(newRank, newExp, oldRank, oldExp);

        expBar.Value = rs.start;

        this.setExpLabel(oldExp, rs.needExp);

        /**
         * メッセージダイアログが開いた状態なので
         * 少し経ってから動かす.
         */
        float wait = 0.5f;
        while (wait >= 0f)
        {
            wait -= Time.deltaTime;
            if (this.skip == true)
            {
            	// Giving new values on both sides places start and target at the final rank's
            	// fraction before the bar is snapped there.
            	rs.Setup(newRank, newExp, newRank, newExp);
                StopExpBarMove(rs);
                yield break;
            }
            yield return null; //1フレーム待つ
        }

        while (true)
        {
            bool exit = false;

            // The first pass reuses the Setup done at the start; later passes recompute with
            // oldRank raised and oldExp reset to zero.
            if (roopCount != 0)
            {
                rs.Setup(newRank, newExp, oldRank, oldExp);
                expBar.Value = rs.start;
            }

            while (!exit)
            {
                if (this.skip == true)
                {
                    rs.Setup(newRank, newExp, newRank, newExp);
                    StopExpBarMove(rs);
                    yield break;
                }

                // Each frame closes 1 - e^(-6·dt) of the gap, about 9.5% at 60 fps. This applies
                // only on the final rank once within 0.2 of the target; otherwise the step is that
                // fraction of 0.3.
                if (newRank == oldRank && rs.target - expBar.Value < 0.2f)
                {
                    expBar.Value += (rs.target - expBar.Value) * (1.0f - Mathf.Exp(-6.0f * Time.deltaTime));
                }
                else
                {
                    expBar.Value += 0.3f * (1.0f - Mathf.Exp(-6.0f * Time.deltaTime));
                }

                // oldExp is overwritten with the amount the bar shows, so the label follows the
                // bar.
                oldExp = (int)(expBar.Value * rs.needExp);
                this.setExpLabel(oldExp, rs.needExp);

                if (Mathf.Abs(rs.target - expBar.Value) < 0.01f) //目的値に非常に近ければ完了
                {
                    // True only on the pass that starts one rank below newRank, that is, the pass
                    // that ends at the new rank.
                    if (newRank - oldRank == 1) //1だけランクが変わった場合
                    {
                        this.rankupFlag = true;
                        this.open();

                        while (this.rankupFlag == true)
                        {
                            yield return null;
                        }

                        this.dialogOpen = false;
                    }

                    exit = true;
                    expBar.Value = rs.target;
                    this.setExpLabel(rs.destExp, rs.needExp);
                }

                yield return null; //1フレーム待つ
            }

            roopCount++;

            //次のループのためにオブジェクトを更新
            ++oldRank;
            oldExp = 0;

            // Example: oldRank 3 and newRank 5 run passes at ranks 3, 4 and 5. The dialog opens at
            // the end of the pass at 4, and the pass at 5 eases to newExp.
            if ((newRank - oldRank) < 0)
            {
                break;
            }
        }
    }

    private void StopExpBarMove(ResultStatus rs)
    {
        expBar.Value = rs.target;
        this.setExpLabel(rs.destExp, rs.needExp);
        this.dialogOpen = false;
    }

    public delegate void rankupDialog();

    public class ResultStatus
    {
        public float start;
        public float target;
        public int destExp;
        public int restExp;
        public int needExp;

        /// <summary>
        /// needExp is the span of rank oldRank: the next_exp of oldRank+1 minus that of oldRank.
        /// destExp is that full span when a later rank is the goal, and newExp otherwise. Example:
        /// next_exp values of 100 and 250 give needExp 150, so oldExp 30 starts the bar at 0.2.
        /// Everything is zero when the table has no entry for oldRank+1.
        /// </summary>
        public void Setup(int newRank, int newExp, int oldRank, int oldExp)
        {
            var oldEntity = DataTableUtility.GetPlayerRankData(oldRank + 1);
            if (oldEntity != null)
            {
                needExp = DataTableUtility.GetPlayerRankData(oldRank + 1).next_exp - DataTableUtility.GetPlayerRankData(oldRank).next_exp;
                destExp = newRank > oldRank ? needExp : newExp;
                restExp = needExp - newExp;
                start = oldExp / (float)needExp;
                target = destExp / (float)needExp;
            }
            else
            {
                needExp = destExp = restExp = 0;
                start = target = 0;
            }
        }
    }
}
