/*
 * Holds the settings of one gacha offer and turns a click into a roll. The click opens a
 * confirmation dialog; on yes it queues a roll request and a monster status refresh, then sends
 * both together. Setup must run before the first click, because the request is built from the
 * values it stores.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class GachaButton : MonoBehaviour
{
    public int GachaId { get; private set; }
    public int GachaType { get; private set; }
    public int Count { get; private set; }
    public int ServiceType { get; private set; }
    public int ResourceType { get; private set; }
    public int Price { get; private set; }

	public SpriteText buttonText;

    public void Setup(GachaMenu gachaMenu, int gachaId, int gachaType, int count, int serviceType, int resourceType, int price, string buttonText)
    {
        GachaId = gachaId;
        GachaType = gachaType;
        Count = count;
        ServiceType = serviceType;
        ResourceType = resourceType;
        Price = price;
		this.buttonText.Text = buttonText;
    }
	
	private void OnClick()
	{
		ModalDialog.Small.Open(new ModalDialog.ResponseParameter("Roll Gacha?", delegate()
		{
			// The last argument is the total cost, unit price times count: Price 50 with Count 10
			// sends 500.
			MessageRollGachaRequest messageRollGachaRequest = new MessageRollGachaRequest(this.GachaId, this.Count, this.ResourceType, this.ServiceType, this.Price * this.Count);
			NetworkManager.Controller.AddRequest(messageRollGachaRequest, delegate(Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response)
			{
				MessageRollGachaResponse messageRollGachaResponse = _response as MessageRollGachaResponse;
				if (messageRollGachaResponse.Result == ResultCode.SUCCESS)
				{
				}
			});
			// Both requests are only queued until PostRequest sends them, so the status refresh
			// goes out in the same batch as the roll.
			PlayerUpdater.AddRequestMonsterStatus();
			NetworkManager.Controller.PostRequest();
		}, null));
	}
}
