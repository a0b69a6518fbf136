using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

// プッシュ通知: 端末トークンのサーバ登録と、端末のローカル通知の予約
public class PushNotification : MonoBehaviour
{
    public enum NotificationType
    {
        DAILY_BONUS,
        STAMINA_FULL,
    }

    class LocalNotification
    {
        public NotificationType type;
        public string message;
        public DateTime scheduled;
    }

    List<LocalNotification> pendingNotifications = new List<LocalNotification>();

    public static PushNotification Instance { get; private set; }

    // 端末から受け取ったトークン (未登録なら null)
    public string DeviceToken { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    // ゲーム内の設定
    public bool IsPushEnabled()
    {
        return PlayerPrefs.GetInt(PlayerPrefsManager.PushNotificationEnabled, PlayerPrefsManager.On) == PlayerPrefsManager.On;
    }

    // 端末側で通知が許可されているか (トークンを受け取っているか)
    public bool IsPushDeviceEnabled()
    {
        return DeviceToken != null;
    }

    public void AddSetPushTokenRequest(ServerConnection.ResponseCallback callback = null)
    {
        ServerConnection.AddRequest(
            new MessageSetPushNotificationsRequest(IsPushEnabled() ? 1 : 0, DeviceToken ?? string.Empty),
            callback ?? delegate { });
    }

    public void ScheduleLocalNotification(NotificationType type, string message, DateTime scheduled)
    {
        pendingNotifications.Add(new LocalNotification { type = type, message = message, scheduled = scheduled });
        AndroidNotificationManager.ScheduleLocalNotification(string.Empty, message, ((int)(scheduled - DateTime.Now).TotalSeconds).ToString());
    }

    public void CancelPendingLocalNotifications(NotificationType type)
    {
        pendingNotifications.RemoveAll(notification => notification.type == type);
    }

    // 体力の状態が更新されたら、全回復する時刻の通知を予約し直す
    public void SetupPlayerActionStatus()
    {
        CancelPendingLocalNotifications(NotificationType.STAMINA_FULL);
        PlayerParameter param = PlayerDataUtility.PlayerParameter;
        if (param.Stamina < param.StaminaMax)
        {
            string message = string.Format(StaticMessage.GetMessage("$_PUSH_STAMINA_FULL"), param.DisplayName);
            ScheduleLocalNotification(NotificationType.STAMINA_FULL, message, param.FullStaminaLocalTime);
        }
    }

    public void CancelAllPendingLocalNotifications()
    {
        pendingNotifications.Clear();
    }
}
