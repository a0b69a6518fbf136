/*
 * Queues a debug request with fixed mission and terrain lists and a tutorial finish request, then
 * sends both in one PostRequest. Only the finish response is reported through OnReceiveResponse,
 * after which the GameObject is destroyed.
 */
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NetworkTutorialSkip : MonoBehaviour
{
    public event Action<bool> OnReceiveResponse;

    static ServerConnection.ResponseCallback rw;

    void Start()
    {
        List<int> Missions = new List<int> { 8 };
        List<int> Terrains = new List<int> { 11 };
        MessageDebugRequest request1 = new MessageDebugRequest(Missions, Terrains);
        // The debug response is ignored, so its result does not affect what is reported.
        ServerConnection.AddRequest(request1,
            (BaseMessage _response) =>
            {
                return;
            }
        );

        // Sends fixed arguments where NetworkTutorialFinish passes the TutorialStatus gold coin,
        // partner monster id and gacha monster id.
        MessageSetTutorialFinishRequest request2 = new MessageSetTutorialFinishRequest(
            0,
            5002,
            5014
            );

        ServerConnection.AddRequest(request2,
            (BaseMessage _response) =>
            {
                MessageSetTutorialFinishResponse response = _response as MessageSetTutorialFinishResponse;
                if (response.Result == ResultCode.SUCCESS)
                {
                    OnReceiveResponse(true);
                }
                else
                {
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
