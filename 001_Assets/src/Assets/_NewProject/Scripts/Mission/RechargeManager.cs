using System;
using System.Collections;

using UnityEngine;

using Dorbetor.PELRILIO.DragonFever.Protocol;

// ----------------------------------------------------------------------------
// Prompts user to recharge their stamina/guts. Spawned/Destroyed at runtime.
// ----------------------------------------------------------------------------
public class RechargeManager : MonoBehaviour
{
	// =========================================================================
	// Variables
	// =========================================================================

	public int useItemId;
	/// <summary>
	/// Invoked only after an item is used. Cleared before the object is destroyed.
	/// </summary>
	public Action callback;

	private SequentialControl mySequentialControl = new SequentialControl();

	// =========================================================================
	// Methods
	// =========================================================================

	private IEnumerator InternalLogic()
	{
		// Pause comes before the prompt, so Wait blocks until Yes or No is chosen.
		mySequentialControl.Pause();
		PromptToUseItem();
		yield return StartCoroutine(mySequentialControl.Wait());

		// Cancelling skips both the item use and the callback.
		if (!mySequentialControl.IsCancel) {
			mySequentialControl.Pause();
			UseItem();
			yield return StartCoroutine(mySequentialControl.Wait());
			// Runs after any item-use response arrives, whatever its content.
			callback.Invoke();
		}

		callback = null;
		Destroy(gameObject);
		yield break;
	}

	private void Start()
	{
		StartCoroutine(InternalLogic());
	}

	private void PromptToUseItem()
	{
		int itemCount = GetNumResources(useItemId);
		ModalDialog.ResponseParameter parameter =
			new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo, string.Format(
					StaticMessage.GetMessage(useItemId == ConstResourceType.STAMINA_MEDICINE
						? "$_MISSION_LACK_STAMINA"
						: "$_RAIDBOSS_LACK_GUTS"),
					itemCount),
				StaticMessage.GetMessage("$_USE"), StaticMessage.GetMessage("$_CANCEL"),
				delegate() {
					mySequentialControl.Resume();
				},
				delegate() {
					mySequentialControl.Cancel();
				});
		ModalDialog.Small.Open(parameter);
	}

	// Use allotted amount of stamina or guts.
	private void UseItem()
	{
		GameObject root = new GameObject("PlayerUseItem");
		root.transform.parent = gameObject.transform;
		PlayerUseItem newPlayerItem = root.AddComponent("PlayerUseItem") as PlayerUseItem;
		newPlayerItem.UseItemId = useItemId;
		newPlayerItem.OnReceiveResponse += delegate(MessageUseItemResponse response) {
			// Item counts changed, so the shop and charge caches are expired.
			MessageCacheData.SetExpired(MessageCacheData.Key.Shop);
			MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);
			mySequentialControl.Resume();
		};
	}

	private static int GetNumResources(int resType)
	{
		return PlayerDataUtility.PlayerParameter.GetNumResources(resType);
	}

	private static void OfferToPurchase(int useItemId, Action callback)
	{
		int numItems = GetNumResources(useItemId);
		// With no items, only the shop prompt appears and the callback is never called.
		if (numItems <= 0) {
			// Ask the user if he wants to be sent to the Shop.
			ModalDialog.ResponseParameter parameter =
				new ModalDialog.ResponseParameter(
					ModalDialog.Button.YesNo,
					StaticMessage.GetMessage(
						useItemId == ConstResourceType.STAMINA_MEDICINE
							? "$_MISSION_NONE_STAMINA"
							: "$_RAIDBOSS_BUY_GUTS"),
					StaticMessage.GetMessage("$_BUY"), StaticMessage.GetMessage("$_CANCEL"),
					delegate() {
						HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Shop);
					},
					delegate() {});
			ModalDialog.Small.Open(parameter);
		} else {
			// The manager lives under Observer, so it survives menu changes until it destroys
			// itself.
			GameObject root = new GameObject("RechargeManager");
			root.transform.parent = Observer.Instance.transform;
			RechargeManager manager = root.AddComponent("RechargeManager") as RechargeManager;
			manager.useItemId = useItemId;
			manager.callback  = callback;
		}
	}

	/// <summary>
	/// Ensures player has the specified amount of Courage.
	/// Calls the callback right away if there is enough,
	/// else offers to use an item or to go to the shop.
	/// The callback is called once an item has been used.
	/// </summary>
	public static void EnsureCourage(int amount, Action callback)
	{
		PlayerParameter playerParam = PlayerDataUtility.PlayerParameter;
		if (playerParam.Guts >= amount) {
			callback();
			return;
		} else {
			OfferToPurchase(ConstResourceType.GUTS_MEDICINE, callback);
		}
	}

	/// <summary>
	/// Ensures player has the specified amount of Stamina.
	/// Calls the callback right away if there is enough,
	/// else offers to use an item or to go to the shop.
	/// The callback is called once an item has been used.
	/// </summary>
	public static void EnsureStamina(int amount, Action callback)
	{
		PlayerParameter playerParam = PlayerDataUtility.PlayerParameter;
		if (playerParam.Stamina >= amount) { // there is enough in the first place
			callback();
			return;
		} else if (playerParam.StaminaMax < amount) { // it is impossible due to a maximum limit
			ModalDialog.Small.Open(
				new ModalDialog.ResponseParameter(
					StaticMessage.GetMessage("$_NEVER_ENOUGH_STAMINA")));
		} else { // recharging can make it enough
			OfferToPurchase(ConstResourceType.STAMINA_MEDICINE, callback);
		}
	}
}
