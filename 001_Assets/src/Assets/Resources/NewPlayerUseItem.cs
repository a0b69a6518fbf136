/*
 * Uses one item through the server and reports the result. UseItemId must be set before Start,
 * which queues the request, registers a player update callback and posts both. The callback raises
 * OnReceiveResponse with the stored response and then destroys this object.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class PlayerUseItem : MonoBehaviour
{

    public event System.Action<MessageUseItemResponse> OnReceiveResponse;

    public int UseItemId { get; set; }

    MessageUseItemResponse response;

    void Start()
    {

        NetworkManager.Controller.AddRequest(new MessageUseItemRequest(UseItemId),
            (BaseMessage _response) =>
            {
                response = _response as MessageUseItemResponse;
            });

        PlayerUpdater.AddParameterAndResources(new PlayerUpdater.ResponseCallback((bool success) =>
        {

            // The success check and the analytics call run only when a listener is attached.
            if(OnReceiveResponse != null)
            {
                if(response.Result == ResultCode.SUCCESS)
                {
                    AnalyticsManager.ItemUsed(UseItemId);
                }

                OnReceiveResponse(response);
            }
            Destroy (gameObject);
            
        }));

        NetworkManager.Controller.PostRequest ();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
