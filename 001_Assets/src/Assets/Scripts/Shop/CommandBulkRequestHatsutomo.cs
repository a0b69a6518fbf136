/*
 * Queues a parameterless MessageBulkRequestHatsutomoRequest with an empty response handler;
 * AddRequest does not call PostRequest.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class CommandBulkRequestHatsutomo : MonoBehaviour
{
	public void AddRequest()
	{
		MessageBulkRequestHatsutomoRequest request = new MessageBulkRequestHatsutomoRequest();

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
