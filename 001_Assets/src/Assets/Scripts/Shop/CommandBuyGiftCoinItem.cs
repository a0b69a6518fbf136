/*
 * Queues a parameterless gift coin item purchase request with an empty handler; nothing here posts
 * the queue.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class CommandBuyGiftCoinItem : MonoBehaviour
{
	public void AddRequest()
	{
		MessageBuyGiftCoinItemRequest request = new MessageBuyGiftCoinItemRequest();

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
