/*
 * Sends the device push token with the isEnable flag once on Start, reports success through
 * OnReceiveResponse, and destroys its GameObject.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NetworkPushNotification : MonoBehaviour
{
    public event Action<bool> OnReceiveResponse;
    /// <summary>
    /// Sent as given; 0 means off and 1 means on.
    /// </summary>
    public int isEnable = 1; // 0:OFF 1:ON

    void Start()
    {
        string token = PushNotification.Instance.DeviceToken;
        // With no token, the event fires with false at once and nothing is sent.
        if (token != null)
        {
            ServerConnection.AddRequest(
                new MessageSetPushNotificationsRequest(isEnable, token),
                (BaseMessage _response) =>
                {
                    MessageSetPushNotificationsResponse response = _response as MessageSetPushNotificationsResponse;
                    OnReceiveResponse(response.Result == ResultCode.SUCCESS);
                    Destroy(this.gameObject);
                }
            );
            StartCoroutine(ServerConnection.PostRequest());
        }
        else
        {
            OnReceiveResponse(false);
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
    }
}
