/*
 * Requests service information once on Start with the current uuid, user identifier, version and
 * device type. The outcome is written into NetworkManager.ServiceResponse and
 * Observer.AssetBundleState and reported through OnReceiveResponse, and then the GameObject is
 * destroyed.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NetworkService : MonoBehaviour
{
    public event Action<bool> OnReceiveResponse;

    void Start()
    {
        MessageServiceRequest request = new MessageServiceRequest(
            NetworkManager.Instance.Uuid,
            NetworkManager.Instance.UserIdentifier,
            GameContext.Instance.Version,
            GameContext.Instance.DeviceType
            );

        ServerConnection.AddRequest(request,
            (BaseMessage _response) =>
            {
                MessageServiceResponse response = _response as MessageServiceResponse;
                if (response.Result == ResultCode.SUCCESS)
                {
                    // Setting ServiceResponse raises OnServiceAvailable and switches RequestURI to
                    // the response's Front address.
                    NetworkManager.Instance.ServiceResponse = response;
                    Observer.AssetBundleState.Url = response.AssetBundleUrl;
                    Observer.AssetBundleState.AssetVersion = response.AssetBundleVersionDlc;
                    OnReceiveResponse(true);
                }
                else
                {
                    // Failure clears the response, so RequestURI falls back to the login URI; it
                    // also resets the asset bundle URL to empty and the version to 1.
                    NetworkManager.Instance.ServiceResponse = null;
                    Observer.AssetBundleState.Url = string.Empty;
                    Observer.AssetBundleState.AssetVersion = 1;
                    OnReceiveResponse(false);
                }
                Destroy(this.gameObject);
            }
        );
        StartCoroutine(ServerConnection.PostRequest());
    }

    void Update()
    {
    }
}
