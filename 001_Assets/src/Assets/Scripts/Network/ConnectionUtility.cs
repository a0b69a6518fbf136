using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class ConnectionUtility : MonoBehaviour
{
    public void AddRequest(BaseMessage body, ServerConnection.ResponseCallback callback)
    {
        ServerConnection.AddRequest(body, callback);
    }

    public void AddRequest(BaseMessage body, ServerConnection.ResponseCallback callback, ServerConnection.ResponseCallback callbackB)
    {
        ServerConnection.AddRequest(body, callback, callbackB);
    }

    public void PostRequest()
    {
        StartCoroutine(ServerConnection.PostRequest());
    }
}
