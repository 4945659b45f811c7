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
	// The ids of src/Constants.cs kPurchaseKeys (this assembly cannot see the game's Constants).
	static readonly string[] ids =
	{
		"com.selterex.gv.unlockallplayers",
		"com.selterex.gv.unlockallmoves",
		"com.selterex.gv.kidsmode",
		"com.selterex.gv.speedboost",
		"com.selterex.gv.jumpboost",
		"com.selterex.gv.landboost",
		"com.selterex.gv.flipboost",
		"com.selterex.gv.tramptricks",
		"com.selterex.gv.tramplanding",
		"com.selterex.gv.trampjump",
		"com.selterex.gv.trampcenter",
		"com.selterex.gv.trampendless",
		"com.selterex.gv.beammoves",
		"com.selterex.gv.beamlanding",
		"com.selterex.gv.beambalance",
		"com.selterex.gv.beamendless",
	};

	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();

	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	static Unibiller()
	{
		foreach (var id in ids)
			items[id] = new PurchasableItem { Id = id, localizedPriceString = "$0.99", isoCurrencySymbol = "USD" };
		Engine.OnReset += () =>
		{
			onPurchaseFailed = null;
			onPurchaseCompleteEvent = null;
		};
	}

	public static void Initialise(string config)
	{
	}

	/// <summary>The item with this id, or null when there is none.</summary>
	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		return id != null && items.TryGetValue(id, out item) ? item : null;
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
		if (item == null)
			throw new ArgumentException("no purchasable item with id " + id, "id");
		var handler = onPurchaseCompleteEvent;
		if (handler != null)
			handler(new PurchaseEvent { PurchasedItem = item });
	}
}
