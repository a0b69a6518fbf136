/*
 * Fetches tutorial progress once on Start, passes a step number to OnReceiveResponse, and then
 * destroys its GameObject.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NetworkTutorialStatus : MonoBehaviour
{
    public event Action<int> OnReceiveResponse;

    void Start()
    {
        ServerConnection.AddRequest(
            new MessageGetTutorialRequest(),
            (BaseMessage _response) =>
            {
                MessageGetTutorialResponse response = _response as MessageGetTutorialResponse;
                if (response.Result == ResultCode.SUCCESS)
                {
                    if (NetworkManager.Instance.tutorialSkip)
                    {
                        // When tutorialSkip is set on NetworkManager, step 12 is reported
                        // regardless of the server's ProgressId.
                        OnReceiveResponse(12);
                    }
                    else
                    {
                        OnReceiveResponse(response.ProgressId);
                    }
                }
                else
                {
                    // Failure reports -1, whereas NetworkGameServices stores 1 on failure.
                    OnReceiveResponse(-1);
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
