/*
 * Queues a parameterless bulk send-gift-card request with an empty handler; nothing here posts the
 * queue.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class CommandBulkSendGiftCard : MonoBehaviour
{
	public void AddRequest()
	{
		MessageBulkSendGiftCardRequest request = new MessageBulkSendGiftCardRequest();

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
