/*
 * Queues a parameterless Google Play purchase request on ServerConnection whose response handler
 * does nothing; AddRequest never calls PostRequest.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class CommandBuyScFromGooglePlay : MonoBehaviour
{
    public void AddRequest()
    {
        MessageBuyScFromGooglePlayRequest request = new MessageBuyScFromGooglePlayRequest();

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
