/*
 * Describes the store catalogue Soomla reads: one market-bought pack granting three units of a
 * virtual currency, and one non-consumable remove-ads item. The product id constants double as
 * item ids, so InApp buys by LIVES_3.ItemId and REMOVE_ADS.ItemId and matches purchase results
 * against the same constants.
 */
using Soomla.Store;

namespace Soomla
{
	/// <summary>
	/// Implements IStoreAssets, so each getter hands Soomla one category of the catalogue.
	/// </summary>
	public class StoreAssets : IStoreAssets {
		
		/** Static Final Members **/
		
		// Virtual Currencies
        public const string GD_CURRENCY_ITEM_ID    = "gd_currency";

        // Currency Packs
        public const string LIVES_3_PRODUCT_ID    = "com.brivatec.lives_3";

        // Non-Consumable
        public const string REMOVE_ADS_PRODUCT_ID    = "com.brivatec.remove_ads";

        public int GetVersion() {
			return 0;
		}
		
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[]{};
		}
		
		public VirtualGood[] GetGoods() {
			return new VirtualGood[]{};
		}
		
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			// The lives pack is the only currency pack offered.
			return new VirtualCurrencyPack[]{LIVES_3};
		}
		
		public VirtualCategory[] GetCategories() {
			return new VirtualCategory[]{};
		}

        public NonConsumableItem[] GetNonConsumableItems()
        {
            // REMOVE_ADS is the only non-consumable; InApp records its purchase in the PlayerPrefs
            // key HideAds.
            return new NonConsumableItem[] { REMOVE_ADS };
        }

        /** Virtual Currencies **/
        public static VirtualCurrency GD_CURRENCY = new VirtualCurrency(
            "g$",   // name
            "",     // description
            GD_CURRENCY_ITEM_ID        // item id
        );

        /** Virtual Goods **/

        //PACKS
        public static VirtualCurrencyPack LIVES_3 = new VirtualCurrencyPack(
            "3 Lives",                    // name
            "Purchase 3 lives.",         // description
            LIVES_3_PRODUCT_ID,                // item id
            3,                        // number of currencies in the pack
            GD_CURRENCY_ITEM_ID,                // the currency associated with this pack
            new PurchaseWithMarket(LIVES_3_PRODUCT_ID, 0.99));

        //Non-Consumable

        public static NonConsumableItem REMOVE_ADS = new NonConsumableItem(
            "Remove Ads",
            "Remove All Ads.",
            REMOVE_ADS_PRODUCT_ID,
            new PurchaseWithMarket(new MarketItem(REMOVE_ADS_PRODUCT_ID, MarketItem.Consumable.NONCONSUMABLE, 0.99)));
    }
}
