/*
 * Tells the server the tutorial is over by sending the gold coin, partner monster id and gacha
 * monster id from Observer.TutorialStatus. It then reports the result through OnReceiveResponse
 * and destroys its GameObject.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NetworkTutorialFinish : MonoBehaviour
{
    public event Action<bool> OnReceiveResponse;

    void Start()
    {
        // チュートリアルの終了を通知
        Observer.TutorialStatus.TutorialPlaying = false;

        // TutorialPlaying is already false at this point, before the server replies, and it is not
        // restored if the request fails.
        MessageSetTutorialFinishRequest request = new MessageSetTutorialFinishRequest(
            Observer.TutorialStatus.GoldCoin,
            Observer.TutorialStatus.PartnerMonsterId,
            Observer.TutorialStatus.GachaMonsterId
            );

        ServerConnection.AddRequest(request,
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
