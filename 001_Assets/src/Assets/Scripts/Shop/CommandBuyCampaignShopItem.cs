/*
 * Queues a parameterless campaign shop purchase request on ServerConnection whose response handler
 * does nothing; AddRequest never calls PostRequest.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class CommandBuyCampaignShopItem : MonoBehaviour
{
    public void AddRequest()
    {
        MessageBuyCampaignShopItemRequest request = new MessageBuyCampaignShopItemRequest();

        ServerConnection.AddRequest(request, OnResponse);
    }

    public void OnResponse(BaseMessage _response)
    {
    }

    public void Start()
    {
    }

    public void Update()
    {
    }
}
