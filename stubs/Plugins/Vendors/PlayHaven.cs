// Stand-in for the PlayHaven (Upsight) content and virtual-goods-promotion SDK: PlayHavenManager, Purchase,
// PurchaseResolution, DismissType, Error. Plain: no content server is reached, so every content request ends at
// once with OnErrorContentRequest (no content), no purchase is ever presented and tracking requests go nowhere.
using System;
using UnityEngine;

namespace PlayHaven
{
	public enum DismissType
	{
		CLOSE,
		ACTION,
		GAP,
		FAIL,
		BACK_BUTTON,
		UNKNOWN,
		HTML_ACTION,
		APPLICATION_TRIGGER,
		ERROR,
		NO_CONTENT
	}

	public enum PurchaseResolution
	{
		COMPLETE,
		CANCEL,
		ERROR
	}

	public class Purchase
	{
		public string productIdentifier;
		public int quantity;
	}

	public class Error
	{
	}

	public class PlayHavenManager : MonoBehaviour
	{
		private static PlayHavenManager instance;

		private int lastRequestId;

		public string badgeMoreGamesPlacement = "more_games";

		public event Action<int, Purchase> OnPurchasePresented;
		public event Action<int, DismissType> OnDismissContent;
		public event Action<int, Error> OnErrorContentRequest;
		public event Action<int> OnWillDisplayContent;

		public static PlayHavenManager Instance
		{
			get
			{
				if (!instance)
				{
					GameObject go = new GameObject("PlayHavenManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<PlayHavenManager>();
				}
				return instance;
			}
		}

		public void ContentRequest(string placement)
		{
			lastRequestId++;
			if (OnErrorContentRequest != null)
			{
				OnErrorContentRequest(lastRequestId, new Error());
			}
		}

		public void CancelAllPendingRequests()
		{
		}

		public void ProductPurchaseTrackingRequest(Purchase purchase, PurchaseResolution resolution, byte[] receiptData)
		{
		}
	}
}
