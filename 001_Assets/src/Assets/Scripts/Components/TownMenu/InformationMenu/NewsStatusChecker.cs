/*
 * Sends the status request once from Start and passes the response, cast to
 * MessageGetStatusResponse, to OnReceiveResponse. The object then destroys itself, whether or not
 * anyone subscribed. Subscribers must attach before Start runs for the response to reach them.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NewsStatusChecker : MonoBehaviour
{
	public event System.Action<MessageGetStatusResponse> OnReceiveResponse;
	
	// Use this for initialization
	void Start ()
	{
		var message = new MessageGetStatusRequest();
		NetworkManager.Controller.AddRequest(message, (response) => {
			if (OnReceiveResponse != null) {
				MessageGetStatusResponse message2 = response as MessageGetStatusResponse;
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
