/*
 * Queues a parameterless bulk accept-friends request whose response handler does nothing; nothing
 * here posts the queue.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class CommandBulkAcceptFriends : MonoBehaviour
{
	public void AddRequest()
	{
		MessageBulkAcceptFriendsRequest request = new MessageBulkAcceptFriendsRequest();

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
