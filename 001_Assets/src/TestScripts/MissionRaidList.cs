/*
 * Requests the raid list once in Start, hands the response to OnReceiveResponse subscribers, then
 * destroys its own GameObject; subscribers must therefore attach before Start runs.
 */
using UnityEngine;
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionRaidListChecker : MonoBehaviour
{
	#region Callbacks

	public event Action<Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetRaidListResponse> OnReceiveResponse;

	#endregion

	private void Start()
	{
		NetworkManager.Controller.AddRequest(new MessageGetRaidListRequest(), (_response) => {
			var response = _response as Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetRaidListResponse;

			OnReceiveResponse(response);

			Destroy(gameObject);
		});
		NetworkManager.Controller.PostRequest();
	}

	private void Update()
	{
	}
}
