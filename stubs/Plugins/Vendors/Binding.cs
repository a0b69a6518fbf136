// Stand-in for the store/native plugin `Binding` (in-app billing, product info, advertising ids, local
// notifications). Plain: no store is reached and nothing is ever paid. A products request is answered "success"
// for the identifiers asked for, with no title or description (the game shows its own) and "-" as the price;
// every BuyProduct is answered "failed", and nothing is restored. Answers reach the observer object named in
// CreateInAppPurchase by SendMessage on the next frame, as the native side's UnitySendMessage would.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Binding : MonoBehaviour
{
	private static Binding instance;

	private string observerName;

	private readonly List<string> requested = new List<string>();

	private readonly List<string> products = new List<string>();

	public static Binding Instance
	{
		get
		{
			if (!instance)
			{
				GameObject go = new GameObject("Binding");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Binding>();
			}
			return instance;
		}
	}

	public void CreateInAppPurchase(string gameObjectName)
	{
		observerName = gameObjectName;
	}

	public void ResetPaymentQueueDelegate()
	{
	}

	public void ClearProductsIdentifier()
	{
		requested.Clear();
	}

	public void AddProductsIdentifier(string productId)
	{
		requested.Add(productId);
	}

	public void RequestProductsInfo()
	{
		products.Clear();
		products.AddRange(requested);
		Send("OnProductsRequested", "success");
	}

	public bool CanMakePayments()
	{
		return true;
	}

	public void BuyProduct(string productId)
	{
		Send("OnPurchaseFinishedFailed", productId);
	}

	public string GetProductInfoTitle(string productId)
	{
		return null;
	}

	public string GetProductInfoDescription(string productId)
	{
		return null;
	}

	public string GetProductInfoPrice(string productId)
	{
		return products.Contains(productId) ? "-" : string.Empty;
	}

	public string GetAdvertisingId()
	{
		return null;
	}

	public string GetVendorId()
	{
		return null;
	}

	public void ScheduleLocalNotification(string title, string message, string seconds)
	{
	}

	private void Send(string method, string message)
	{
		StartCoroutine(SendNextFrame(method, message));
	}

	private IEnumerator SendNextFrame(string method, string message)
	{
		yield return null;
		GameObject target = observerName == null ? null : GameObject.Find(observerName);
		if (target != null)
		{
			target.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
