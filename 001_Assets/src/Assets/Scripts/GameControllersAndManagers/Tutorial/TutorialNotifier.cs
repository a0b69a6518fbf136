/*
 * Sends the next tutorial step to the server on Start. The response raises OnReceiveResponse with
 * its success flag, advances the local step, logs it to analytics and destroys this object.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class TutorialNotifier : MonoBehaviour
{
	public event System.Action<bool> OnReceiveResponse;

	private void Start()
	{
		NetworkManager.Controller.AddRequest(
			new MessageSetTutorialRequest(Observer.TutorialStatus.Step + 1),
			new ServerConnection.ResponseCallback(
				(BaseMessage _response) => {
					MessageSetTutorialResponse response = _response as MessageSetTutorialResponse;
					// The event is invoked without a null check, so a handler must already be
					// attached. The step advances whatever the result.
					OnReceiveResponse(response.Result == ResultCode.SUCCESS);
					Observer.TutorialStatus.Step++;
					AnalyticsManager.TutorialStep(Observer.TutorialStatus.Step);
					Destroy(this.gameObject);
				}
			)
		);
		NetworkManager.Controller.PostRequest();
	}
}
