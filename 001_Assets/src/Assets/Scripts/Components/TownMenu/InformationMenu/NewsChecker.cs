/*
 * Sends the notifications request once from Start and passes the response, cast to
 * MessageGetNotificationsResponse, to OnReceiveResponse. The object then destroys itself, whether
 * or not anyone subscribed. Subscribers must attach before Start runs, as InformationMenu does
 * right after creating the component.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NewsChecker : MonoBehaviour
{
	public event System.Action<MessageGetNotificationsResponse> OnReceiveResponse;
	
	// Use this for initialization
	void Start ()
	{
		var message = new MessageGetNotificationsRequest();
		NetworkManager.Controller.AddRequest(message, (response) => {
			if (OnReceiveResponse != null) {
				MessageGetNotificationsResponse message2 = response as MessageGetNotificationsResponse;
				OnReceiveResponse(message2);
			}
			Destroy(gameObject);
		});
		NetworkManager.Controller.PostRequest();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
