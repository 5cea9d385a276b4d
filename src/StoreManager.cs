/*
 * Sets up the Soomla store with StoreAssets and subscribes handlers to its purchase,
 * initialization, restore and error events. Purchase events pass the item id to
 * InApp.instance.ItemBuySuccess. A finished restore calls InApp.instance.RestoreSuccess only when
 * it succeeded and the remove-ads non-consumable is owned. Every handler writes to the Unity log
 * and appends to storeEventLog.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

public class StoreManager : MonoBehaviour
{
    /// <summary>
    /// Starts as "&lt;nothing&gt;"; each handler appends its entry right after the previous one,
    /// with no separator.
    /// </summary>
    private string storeEventLog = "<nothing>";

    // Use this for initialization
    void Start()
    {
        SoomlaStore.Initialize(new StoreAssets());
        // Start runs once per component, so each handler is added once and is never removed in
        // this class.
        StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased += OnItemPurchased;
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
        StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
    }

    public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
        Debug.Log("OnMarketPurchaseStarted: " + pvi.ItemId);
        storeEventLog += "OnMarketPurchaseStarted: " + pvi.ItemId;
    }

    public void OnMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, string payLoad)
    {
        Debug.Log("OnMarketPurchase: " + pvi.ItemId);
        Debug.Log("Purchase Token: " + purchaseToken);
        Debug.Log("Payload: " + payLoad);
        // A purchase reported through both this event and OnItemPurchased calls ItemBuySuccess
        // once for each event.
        InApp.instance.ItemBuySuccess(pvi.ItemId);
        storeEventLog += "OnMarketPurchase: " + pvi.ItemId;
    }

    public void OnItemPurchaseStarted(PurchasableVirtualItem pvi)
    {
        Debug.Log("OnItemPurchaseStarted: " + pvi.ItemId);
        storeEventLog += "OnItemPurchaseStarted: " + pvi.ItemId;
    }

    public void OnItemPurchased(PurchasableVirtualItem pvi)
    {
        Debug.Log("OnItemPurchased: " + pvi.ItemId);
        InApp.instance.ItemBuySuccess(pvi.ItemId);
        storeEventLog += "OnItemPurchased: " + pvi.ItemId;
    }

    public void OnSoomlaStoreInitialized()
    {
        Debug.Log("OnSoomlaStoreInitialized");
        storeEventLog += "OnSoomlaStoreInitialized";
    }

    public void OnRestoreTransactionsFinished(bool success)
    {
        Debug.Log("OnRestoreTransactionsFinished" + success);
        // On a failed restore, or when remove-ads is not owned, only the log entry is written.
        if(success)
        {
            if (StoreInventory.NonConsumableItemExists(StoreAssets.REMOVE_ADS_PRODUCT_ID))
            {
                InApp.instance.RestoreSuccess();
            }
        }
        storeEventLog += "OnRestoreTransactionsFinished: " + success;
    }

    public void OnUnexpectedErrorInStore(string err)
    {
        Debug.Log("OnUnexpectedErrorInStore" + err);
        storeEventLog += "OnUnexpectedErrorInStore" + err;
    }
}
