/*
 * Requests the ranking event monster on Start, passes the response to OnReceiveResponse if a
 * listener is attached, and destroys its GameObject either way; the response is null if the reply
 * is not that message type.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class RankingEventMonsterChecker : MonoBehaviour
{
    public event System.Action<MessageGetRankingEventMonsterResponse> OnReceiveResponse;

    void Start()
    {   
        NetworkManager.Controller.AddRequest(
            new MessageGetRankingEventMonsterRequest(),
            (BaseMessage _response) =>
            {
                MessageGetRankingEventMonsterResponse response = _response as MessageGetRankingEventMonsterResponse;

                if (OnReceiveResponse != null)
                {
                    OnReceiveResponse(response);
                }
                Destroy(gameObject);
            }
        );
        NetworkManager.Controller.PostRequest();
    }

    void Update()
    {
    }
}
