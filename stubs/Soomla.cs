// Stand-in for Soomla Store, the billing service: it completes no purchase and answers unpaid.
// Only a test's own call sets a balance (StoreInventory.balances) or raises StoreEvents.OnItemPurchased.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class VirtualItem { }

	public static class StoreEvents
	{
		public static Action<VirtualItem, string> OnItemPurchased;
	}

	public static class StoreInventory
	{
		internal static Dictionary<string, int> balances = new Dictionary<string, int>();

		public static void BuyItem(string itemId)
		{
			Debug.Log("StoreInventory.BuyItem " + itemId + ": not paid");
		}

		public static int GetItemBalance(string itemId)
		{
			int balance;
			balances.TryGetValue(itemId, out balance);
			return balance;
		}
	}
}
