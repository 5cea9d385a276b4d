// Stand-in for the Soomla store plug-in and the market behind it (not a billing service). The market
// answers unpaid; only a test's own call (StoreInventory.marketPays) makes it answer paid.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualCurrencyPack[] GetCurrencyPacks();
        NonConsumableItem[] GetNonConsumableItems();
    }

    public class VirtualCurrency
    {
        public VirtualCurrency(string name, string description, string itemId)
        {
        }
    }

    public class VirtualGood
    {
    }

    public class VirtualCategory
    {
    }

    public class PurchasableVirtualItem
    {
        public string ItemId;

        public PurchasableVirtualItem(string itemId)
        {
            ItemId = itemId;
        }
    }

    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType)
            : base(itemId)
        {
        }
    }

    public class NonConsumableItem : PurchasableVirtualItem
    {
        public NonConsumableItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
            : base(itemId)
        {
        }
    }

    public class PurchaseWithMarket
    {
        public PurchaseWithMarket(string productId, double price)
        {
        }

        public PurchaseWithMarket(MarketItem marketItem)
        {
        }
    }

    public class MarketItem
    {
        public enum Consumable { NONCONSUMABLE }

        public MarketItem(string productId, Consumable consumable, double price)
        {
        }
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem, string, string> OnMarketPurchase = delegate { };
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem> OnItemPurchased = delegate { };
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<string> OnUnexpectedErrorInStore = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets assets;

        public static void Initialize(IStoreAssets storeAssets)
        {
            assets = storeAssets;
        }

        public static void StartIabServiceInBg()
        {
        }

        public static void StopIabServiceInBg()
        {
        }

        public static void RestoreTransactions()
        {
            // Reports success at once without asking any market, whereas Soomla learns the result
            // from the billing service later.
            StoreEvents.OnRestoreTransactionsFinished(true);
        }
    }

    public static class StoreInventory
    {
        internal static bool marketPays;
        internal static HashSet<string> owned = new HashSet<string>();

        public static void BuyItem(string itemId)
        {
            List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>(SoomlaStore.assets.GetCurrencyPacks());
            items.AddRange(SoomlaStore.assets.GetNonConsumableItems());
            PurchasableVirtualItem item = items.Find(i => i.ItemId == itemId);
            if (item == null)
            {
                StoreEvents.OnUnexpectedErrorInStore(": no item " + itemId);
                return;
            }
            StoreEvents.OnMarketPurchaseStarted(item);
            if (!marketPays)
            {
                StoreEvents.OnUnexpectedErrorInStore(": the market answered unpaid for " + itemId);
                return;
            }
            if (item is NonConsumableItem)
                owned.Add(itemId);
            StoreEvents.OnMarketPurchase(item, Guid.NewGuid().ToString(), "");
        }

        public static bool NonConsumableItemExists(string itemId)
        {
            // Only items bought through BuyItem in this process count, whereas Soomla keeps owned
            // items in its own stored inventory.
            return owned.Contains(itemId);
        }
    }
}
