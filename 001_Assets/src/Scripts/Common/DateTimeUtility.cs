/*
 * Converts Unix seconds to DateTime values and turns remaining or elapsed spans into display
 * strings. A countdown target is stored as an absolute time via LocalTimeAtEnd or CacheTimeAtEnd.
 * TimeSpanFromStartToEnd then measures what is left against the current clock, clamped at zero,
 * and ToDateTimeString, ToRaidDateTimeString or GetMissionBonusString format it. The wording for
 * days, hours, minutes and event labels comes from StaticMessage keys, and a span of zero or less
 * becomes the "--:--:--" placeholder.
 */
using UnityEngine;
using System;
using System.Text;

public static class DateTimeUtility
{
    /// <summary>
    /// The UTC kind lets ToLocalTime in FromUnixTimeToLocalTime convert from UTC instead of
    /// treating the value as already local.
    /// </summary>
    public readonly static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public readonly static string EXPIRED_TIMER = "--:--:--";

    /// <summary>
    /// The result is UTC; for example, 3600 gives one hour past the epoch.
    /// </summary>
    public static DateTime FromUnixTime(long unixTime)
    {
        return UnixEpoch.AddSeconds(unixTime);
    }

    public static DateTime FromUnixTimeToLocalTime(long unixTime)
    {
        return FromUnixTime(unixTime).ToLocalTime();
    }

    public static DateTime LocalTimeAtEnd(long second)
    {
        return DateTime.Now.AddSeconds(second);
    }

    /// <summary>
    /// The offset is added to MessageCacheData.CacheTime instead of to the current time, so the end
    /// time is anchored to that stored instant.
    /// </summary>
    public static DateTime CacheTimeAtEnd(long second)
    {
        return MessageCacheData.CacheTime.AddSeconds(second);
    }

    /// <summary>
    /// The end time is compared with DateTime.Now, which is local time, so the argument should be
    /// local too, such as a value from LocalTimeAtEnd or FromUnixTimeToLocalTime.
    /// </summary>
    public static TimeSpan TimeSpanFromStartToEnd(DateTime localTimeAtEnd)
    {
        DateTime timeAtStart = DateTime.Now;
        long diff = localTimeAtEnd.Ticks - timeAtStart.Ticks;

        // An end time that is past or equal to now gives a zero span, which the formatters show as
        // EXPIRED_TIMER.
        if (diff > 0)
            return new TimeSpan(diff);

        // 0 Tick.
        return new TimeSpan(0);
    }

    public static string ToDateTimeString(TimeSpan t)
    {
        if (t.Ticks > 0)
        {
            // タイマー表示 xx:xx:xx ないし 残り n 日。
            if (2 <= t.Days)
            {
                // Two days or more switches to the day-count message; for example, 2 days 5 hours
                // fills the template with 2.
                return String.Format(StaticMessage.GetMessage("$_TIME_REMAINING_DAYS"), t.Days);
            }
            else
            {
                // Under two days, the days fold into hours: 1 day 3 h 4 min 5 s becomes 27:04:05.
                // The cap of 99 keeps the field at two digits.
                int hour = Mathf.Min(99, (t.Days * 24 + t.Hours));
                return String.Format("{0:D2}:{1:D2}:{2:D2}", hour, t.Minutes, t.Seconds);
            }
        }

        return EXPIRED_TIMER;
    }

    public static string ToRaidDateTimeString(TimeSpan t)
    {
        if (t.Ticks > 0)
        {
            // タイマー表示 xxx:xx:xx
            int hour = Mathf.Min(999, (t.Days * 24 + t.Hours));
            // Days always fold into hours here, with a three-digit cap of 999, so 5 days 2 h shows
            // as 122:mm:ss and the day-count message is never used.
            return String.Format("{0:D3}:{1:D2}:{2:D2}", hour, t.Minutes, t.Seconds);
        }

        return EXPIRED_TIMER;
    }

    // 残り時間によって、xxx 残り n 日なし を判断する。
    public static string GetMissionBonusString(int eventType, TimeSpan t)
    {
        // With a day or more left, the bonus label is followed by the day-count template; for
        // example, 3 days 10 h fills it with 3.
        if (1 <= t.Days)
        {
            StringBuilder buff = new StringBuilder();
            // Event types 1, 3 and 2 map to the experience, stamina and coin labels, and any other
            // type returns an empty string.
            if (eventType == 1)
            {
                buff.Append(StaticMessage.GetMessage("$_MISSION_EVENT_EXP"));
            }
            else if (eventType == 3)
            {
                buff.Append(StaticMessage.GetMessage("$_MISSION_EVENT_STAMINA"));
            }
            else if (eventType == 2)
            {
                buff.Append(StaticMessage.GetMessage("$_MISSION_EVENT_COIN"));
            }
            else 
            {
                return String.Empty;
            }

            buff.Append(' ');
            buff.AppendFormat(StaticMessage.GetMessage("$_MISSION_EVENT_DAY"), t.Days);
            return buff.ToString();
        }
        else if (0 < t.Ticks)
        {
            // Under a day but still positive, the label is followed by the time template filled
            // with ToDateTimeString, for example 05:12:40.
            StringBuilder buff = new StringBuilder();

            if (eventType == 1)
            {
                buff.Append(StaticMessage.GetMessage("$_MISSION_EVENT_EXP"));
            }
            else if (eventType == 3)
            {
                buff.Append(StaticMessage.GetMessage("$_MISSION_EVENT_STAMINA"));
            }
            else if (eventType == 2)
            {
                buff.Append(StaticMessage.GetMessage("$_MISSION_EVENT_COIN"));
            }
            else
            {
                return String.Empty;
            }

            buff.Append(' ');
            buff.AppendFormat(StaticMessage.GetMessage("$_MISSION_EVENT_TIME"), ToDateTimeString(t));
            return buff.ToString();
        }

        // A span of zero or less returns the timer placeholder, not an empty string.
        return EXPIRED_TIMER;
    }

    public static string GetLastPlayedAtString(int second)
    {
        return GetLastPlayedAtString(second, StaticMessage.GetMessage("$_MISSION_HELPER_LASTDATE"));
    }

    public static string GetLastPlayedAtString(int second, string append_text)
    {
        // Only the largest non-zero unit is shown: 90000 seconds is 1 day 1 hour and fills the
        // days template with 1, while 5400 seconds fills the hours template with 1.
        if (second > 0)
        {
            TimeSpan t = new TimeSpan(0, 0, second);
            if (t.Days > 0)
            {
                // The day count is capped at 999.
                int day = Mathf.Min(999, t.Days);
                return append_text + String.Format(StaticMessage.GetMessage("$_MISSION_HELPER_DAYS"), day);
            }
            else if (t.Hours > 0)
            {
                return append_text + String.Format(StaticMessage.GetMessage("$_MISSION_HELPER_HOURS"), t.Hours);
            }
            else if (t.Minutes > 0)
            {
                return append_text + String.Format(StaticMessage.GetMessage("$_MISSION_HELPER_MINUTES"), t.Minutes);
            }
        }

        // Zero, negative input, or less than sixty seconds all fall through to one minute, so the
        // shortest time shown is one minute.
        return append_text + String.Format(StaticMessage.GetMessage("$_MISSION_HELPER_MINUTES"), 1);
    }

    public static string GetReceivedAtString(int second)
    {
        // Uses the same formatting as the last-played text, with the received-at prefix in place
        // of the last-played one.
        return GetLastPlayedAtString(second, StaticMessage.GetMessage("$_FRIENDGREETING_RECEIVEDATE"));
    }
}
