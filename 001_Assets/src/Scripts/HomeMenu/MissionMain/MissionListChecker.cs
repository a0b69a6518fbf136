/*
 * Sends one area list request when started, passes the response to OnReceiveResponse, and then
 * destroys itself. Subscribers must attach before Start runs.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionListChecker : UnityEngine.MonoBehaviour
{
	public event Action<MessageGetAreaListResponse> OnReceiveResponse;

	private void Start()
	{
		NetworkManager.Controller.AddRequest(new MessageGetAreaListRequest(), delegate(BaseMessage _response)
		{
			MessageGetAreaListResponse obj = _response as MessageGetAreaListResponse;
			this.OnReceiveResponse.Invoke(obj);
			UnityEngine.Object.Destroy(base.gameObject);
		});
		NetworkManager.Controller.PostRequest();
	}

	private void Update()
	{
	}
}
