/*
 * Static helpers for result-screen number animations. Two coroutines step a text from zero to a
 * final value over about 30 frames, and SetTimerText formats milliseconds as minutes, seconds and
 * milliseconds. The shared static skip flag, when set, makes any running count write its final
 * value at once.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// リザルト画面の数値演出用クラス.
/// </summary>
public static class ResultCountup
{
    private const float DIVIDE_NUM = 30; // 何回に分けて数値テクスト変更するか.
    private const float MS_PER_SECOND = 1000f;
    private const float MS_PER_MINUTE = MS_PER_SECOND * 60;
    private const string TIME_FORMAT = "{0:D2}:{1:D2}.{2:D3}";

    public static bool skip = false;

	public static IEnumerator CountUpDirection(SpriteText numText, int num, string format)
    {
        bool exit = false;
        int Count = 0;
        // The step per frame is num/30. For num 90 the text shows 0, 3, 6 and so on up to 90. For
        // num 0 the loop ends on its first pass, after one frame.
        float addCount = num / DIVIDE_NUM;
        float fCount = 0;
        do
        {
            // When skip is set, the loop does not yield, so the final value is written in the same
            // frame.
            if (skip == false)
            {
                yield return null;

                // 前回から、増えた数値を見せる.
                numText.Text = Count.ToString(format);

                fCount += addCount;
                Count = (int)(fCount);
            }

            if ((skip == true) || (Count >= num))
            {
                numText.Text = num.ToString(format);
                exit = true;
            }
        } while (exit == false);

    }

    /// <summary>
    /// タイマーテクストをセットする.
    /// </summary>
    public static void SetTimerText(SpriteText text, float ms)
    {
        // Example: 125432.5 ms gives 2 min, 5 s and 432 ms, shown as 02:05.432; the remainder is
        // truncated, not rounded.
        int min = 0;
        if (ms >= MS_PER_MINUTE)
        {
            min = (int) (ms / MS_PER_MINUTE);
            ms = ms - (min * MS_PER_MINUTE);
        }

        int sec = 0;
        if (ms >= MS_PER_SECOND)
        {
            sec = (int) (ms / MS_PER_SECOND);
            ms = ms - (sec * MS_PER_SECOND);
        }

        text.Text = string.Format(TIME_FORMAT, min, sec, (int) ms);
    }

    /// <summary>
	/// ミリ秒表示分のカウントアップ処理.
	/// </summary>
	public static IEnumerator CountUpTimer(SpriteText text, int totalMs)
    {
        float current = 0f;
        float interval = totalMs / DIVIDE_NUM;

        // The loop runs for roughly 30 frames, and the last frame may show a value slightly past
        // totalMs because of float steps.
        while (skip == false && current <= totalMs)
        {
            yield return null;
            current += interval;
            SetTimerText(text, current);
        }

        // 誤差で合わない事があるのでここで設定しなおす.
        SetTimerText(text, totalMs);
    }
}
