// Stand-in for Unibill (in-app billing), written from the game's calls, not from the library's
// source. Every purchase the game starts is answered unpaid (onPurchaseFailed); only a test's own
// call to Unibiller.CompletePurchaseForTest completes one.
using System;
using System.Collections.Generic;
using UnityEngine;
using Unibill;

namespace Unibill
{
	public class PurchasableItem
	{
		public string Id;
		public string localizedPriceString;
		public string isoCurrencySymbol;
	}

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem;
	}

	public class PurchaseFailedEvent
	{
	}
}

public static class Unibiller
{
	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	static Unibiller()
	{
		Engine.OnReset += () =>
		{
			onPurchaseFailed = null;
			onPurchaseCompleteEvent = null;
		};
	}

	public static void Initialise(string config)
	{
	}

	/// <summary>The item with this id, priced alike for every id the game's store asks for; null
	/// for no id.</summary>
	public static PurchasableItem GetPurchasableItemById(string id)
	{
		if (id == null)
			return null;
		PurchasableItem item;
		if (!items.TryGetValue(id, out item))
			items[id] = item = new PurchasableItem { Id = id, localizedPriceString = "$0.99", isoCurrencySymbol = "USD" };
		return item;
	}

	/// <summary>Always answered unpaid: says so and raises onPurchaseFailed.</summary>
	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Engine.Say("[Store] purchase of " + (item == null ? "an unknown item" : item.Id + " (" + item.localizedPriceString + ")")
				   + " not paid");
		var handler = onPurchaseFailed;
		if (handler != null)
			handler(new PurchaseFailedEvent());
	}

	// ---- test handle (nothing in the host or stand-ins calls it) ----

	/// <summary>Completes a purchase of the item with this id: raises onPurchaseCompleteEvent.</summary>
	public static void CompletePurchaseForTest(string id)
	{
		var item = GetPurchasableItemById(id);
		var handler = onPurchaseCompleteEvent;
		if (handler != null)
			handler(new PurchaseEvent { PurchasedItem = item });
	}
}
