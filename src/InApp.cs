/*
 * Wraps store purchases through Soomla: RemoveAds, BuyLives and Restore pass store item ids to the
 * store, and the success handlers record the ads flag in PlayerPrefs and raise static events that
 * GUIManager listens to. A remove-ads purchase or a restore sets HideAds to 1 and raises hideAds,
 * which opens the options screen; a lives purchase raises livesPurchased, which GUIManager answers
 * with a retry.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla;

public class InApp : MonoBehaviour
{
    public static InApp instance;

    public delegate void HideAds();
    public static event HideAds hideAds;

    public delegate void LivesPurchased();
    public static event LivesPurchased livesPurchased;

    private static Dictionary<string, int> dl;
    private static Dictionary<string, int> dm;

    void Awake()
    {
        instance = this;

        Soomla.Store.SoomlaStore.StartIabServiceInBg();
        Soomla.Store.SoomlaStore.StopIabServiceInBg();
    }

    public void RemoveAds()
    {
        BuyItem("RemoveAds");
    }

    public void Restore()
    {
        Debug.Log("Calling Restore");
        Soomla.Store.SoomlaStore.RestoreTransactions();
    }

    public void RestoreSuccess()
    {
        Debug.Log("Restore Success");

        PlayerPrefs.SetInt("HideAds", 1);
        // Events are null until something subscribes, so raising one without this check would
        // throw.
        if (hideAds != null)
        {
            hideAds();
        }
    }

    public void BuyLives()
    {
        BuyItem("Lives_3");
    }

    public void BuyItem(string item)
    {
        // A name that matches no case buys nothing.
        switch (item)
        {
            case "RemoveAds":
                Soomla.Store.StoreInventory.BuyItem(StoreAssets.REMOVE_ADS.ItemId);
                break;
            case "Lives_3":
                Soomla.Store.StoreInventory.BuyItem(StoreAssets.LIVES_3.ItemId);
                break;
        }
    }

    public void ItemBuySuccess(string item)
    {
        // Matched against store product ids, not the short names BuyItem takes; any other id is
        // ignored.
        switch (item)
        {
            case StoreAssets.REMOVE_ADS_PRODUCT_ID:
                PlayerPrefs.SetInt("HideAds", 1);
                if (hideAds != null)
                {
                    hideAds();
                }
                break;
            case StoreAssets.LIVES_3_PRODUCT_ID:
                if (livesPurchased != null)
                {
                    livesPurchased();
                }
                break;
        }
    }
}
