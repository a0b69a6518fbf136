/*
 * Logs in once on Start. It builds a login request from the NetworkManager identity, language,
 * version, asset version and device data, posts it, reports success through OnReceiveResponse, and
 * then destroys its GameObject.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NetworkLogin : MonoBehaviour
{
    public event Action<bool> OnReceiveResponse;

    void Start()
    {
        NetworkManager networkManager = NetworkManager.Instance;
        // Reads ServiceResponse.AssetBundleVersionDlc, so a service response must already be
        // stored or this throws NullReferenceException.
        MessageLoginRequest request = new MessageLoginRequest(
            networkManager.Uuid,
            networkManager.UserIdentifier,
            Observer.Instance.Language,
            GameContext.Instance.Version,
            networkManager.ServiceResponse.AssetBundleVersionDlc,
            Application.platform.ToString(),
            GameContext.Instance.Device,
            GameContext.Instance.DeviceType,
            GameContext.Instance.DeviceModel
            );

        ServerConnection.AddRequest(request,
            (BaseMessage _response) =>
            {
                MessageLoginResponse response = _response as MessageLoginResponse;
                // The event is raised without a null check, so it needs a subscriber before the
                // response arrives.
                OnReceiveResponse(response.Result == ResultCode.SUCCESS);
                Destroy(this.gameObject);
            }
        );
        StartCoroutine(ServerConnection.PostRequest());
    }

    void Update()
    {
    }
}
