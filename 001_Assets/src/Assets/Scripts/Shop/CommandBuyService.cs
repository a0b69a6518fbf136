/*
 * Queues a parameterless buy-service request with an empty response handler; nothing in this
 * component posts the queue.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class CommandBuyService : MonoBehaviour
{
    public void AddRequest()
    {
        MessageBuyServiceRequest request = new MessageBuyServiceRequest();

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
