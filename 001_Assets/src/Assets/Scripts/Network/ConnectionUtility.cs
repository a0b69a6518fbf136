/*
 * Lets holders of this component queue requests on the static ServerConnection and start sending
 * them. PostRequest runs as a coroutine on this MonoBehaviour, so the send stops if the object is
 * destroyed or its GameObject is deactivated.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class ConnectionUtility : MonoBehaviour
{
    public void AddRequest(BaseMessage body, ServerConnection.ResponseCallback callback)
    {
        ServerConnection.AddRequest(body, callback);
    }

    public void AddRequest(BaseMessage body, ServerConnection.ResponseCallback callback, ServerConnection.ResponseCallback callbackBeforeDialog)
    {
        ServerConnection.AddRequest(body, callback, callbackBeforeDialog);
    }

    public void PostRequest()
    {
        StartCoroutine(ServerConnection.PostRequest());
    }
}
