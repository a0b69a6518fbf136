/*
 * Appends a mission's ranking result text to a StringBuilder: points gained with the current rank
 * and total, an optional line about the next target, and a closing detail line.
 */
using System.Collections.Generic;
using System.Text;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class RankingUtils
{
    /// <summary>
    /// ランキング結果情報を構築する。
    /// </summary>
    public static void AppendRankingResults(StringBuilder sb, List<MessageRankingEventInfo> rankInfos, bool lineAfter)
    {
        // Only the first entry is used; null or empty input appends nothing.
        if (rankInfos != null && rankInfos.Count > 0)
        {
            AppendRankingResults(sb, rankInfos[0], lineAfter);
        }
    }

    /// <summary>
    /// ランキング結果情報を構築する。
    /// </summary>
    public static void AppendRankingResults(StringBuilder sb, MessageRankingEventInfo rankInfo, bool lineAfter)
    {
        if (rankInfo != null)
        {
            sb.AppendLine(string.Format(StaticMessage.GetMessage("$_RANKING_POINT_GET_AFTER_MISSION"),
                CommonUtils.FormatNumber(rankInfo.GetPoint),
                CommonUtils.FormatRank(rankInfo.NowRank),
                CommonUtils.FormatNumber(rankInfo.NowPoint)));
            if (rankInfo.TargetRank > 0 && rankInfo.TargetPoint > 0)
            {
                // Shown only when target rank and point are both positive; the gap, e.g. target
                // 5000 with 4200 now giving 800, also picks the plural form.
                var point = rankInfo.TargetPoint - rankInfo.NowPoint;
                sb.AppendLine(string.Format(StaticMessage.GetMessage("$_RANKING_POINT_TARGET_AFTER_MISSION"),
                    CommonUtils.FormatRank(rankInfo.TargetRank),
                    CommonUtils.FormatNumber(point),
                    CommonUtils.Pluralize(rankInfo.ResType, point)));
            }
            sb.AppendLine();
            sb.AppendLine(StaticMessage.GetMessage("$_RANKING_POINT_DETAIL_AFTER_MISSION"));
            // A trailing blank line is added only when the caller asks for one.
            if (lineAfter)
            {
                sb.AppendLine();
            }
        }
    }
}
