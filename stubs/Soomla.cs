// Stand-in of the Soomla.Store billing plugin: nothing is ever bought here, so every balance is 0
// unless a test gives an item with its own call.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		static readonly Dictionary<string, int> saldos = new Dictionary<string, int>();
		public static int GetItemBalance(string itemId) => saldos.TryGetValue(itemId, out int n) ? n : 0;
		public static void GiveItem(string itemId, int amount) => saldos[itemId] = GetItemBalance(itemId) + amount;
	}
}
