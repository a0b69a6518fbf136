/*
 * Queues a parameterless MessageBuyScRequest with an empty response handler; AddRequest does not
 * call PostRequest.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class CommandBuySc : MonoBehaviour
{
	public void AddRequest()
	{
		MessageBuyScRequest request = new MessageBuyScRequest();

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
