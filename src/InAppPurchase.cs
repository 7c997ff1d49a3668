/*
 * Awake registers three product ids and sends restored ones through Owned, and BuyProduct sends a
 * paid one there too, so both grant the same reward and differ only in the event raised.
 * BuyProduct returns false and grants nothing if the store isn't ready, the id is unknown or
 * payment fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchase : MonoBehaviour
{
	public static InAppPurchase Instance;
	public static event Action<string> OnPurchaseSuccessEvent;
	public static event Action<string> OnRestorePurchaseSuccessEvent;

	void Awake()
	{
		Instance = this;
		Store.Initialize(new[] { "removead", "removeadoffer", "unlockskins_ad" }, id => Owned(id, OnRestorePurchaseSuccessEvent));
	}

	public bool IsInitialized() { return Store.Products != null; }
	public string GetItemPrice(string id) { return GetItemByName(id)?.priceText; }

	public StoreProduct GetItemByName(string id) { return Store.Products.GetValueOrDefault(id); }

	public bool BuyProduct(string id)
	{
		if (!IsInitialized() || GetItemByName(id) == null || !Store.Purchase(id))
			return false;
		Owned(id, OnPurchaseSuccessEvent);
		return true;
	}

	void Owned(string id, Action<string> onSuccess)
	{
		// Both removead ids match, so either one sets adsRemoved.
		if (id.StartsWith("removead"))
			Stats.Instance.SetParam("adsRemoved", 1);
		onSuccess?.Invoke(id);
	}
}
