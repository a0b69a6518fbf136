using UnityEngine;

public class AndroidNotificationManager
{

    // Toast の短さを指定
    public const int LENGTH_SHORT = 0;
    // Toast の長さを指定
    public const int LENGTH_LONG = 1;

    /// <summary>
    /// ローカル通知をスケジュールする
    /// </summary>
    /// <param name="title">通知タイトル</param>
    /// <param name="message">通知のメッセージ</param>
    /// <param name="seconds">通知送信ID(通知を上書きするため重複しないように)</param>
    public static void ScheduleLocalNotification(string title, string message, string seconds)
    {
        // The seconds argument is passed on as the notification id; a repeated id overwrites the
        // earlier notification.
        Binding.Instance.ScheduleLocalNotification(title, message, seconds);
    }
}
