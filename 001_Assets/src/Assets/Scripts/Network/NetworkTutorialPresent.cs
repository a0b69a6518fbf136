/*
 * Asks once on Start which monster the tutorial gift gave, and passes its MonsterId to
 * OnReceiveResponse.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NetworkTutorialPresent : MonoBehaviour
{
    public event Action<int> OnReceiveResponse;

    void Start()
    {
        ServerConnection.AddRequest(
            new MessageGetTutorialGetMonsterRequest(),
            (BaseMessage _response) =>
            {
                MessageGetTutorialGetMonsterResponse response = _response as MessageGetTutorialGetMonsterResponse;
                if (response.Result == ResultCode.SUCCESS)
                {
                    // On failure no event is raised, but the GameObject is still destroyed.
                    OnReceiveResponse(response.MonsterId);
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
