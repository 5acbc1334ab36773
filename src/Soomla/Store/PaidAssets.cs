using System.Collections.Generic;
using Soomla.Store;

namespace Soomla.Store
{
	public class PaidAssets : IStoreAssets
	{
		/** Virtual Currencies **/

		//none

		/** Virtual Goods **/
		public const string LIFES_ITEM_ID = "lifes";
		/// <summary>
		/// Each id serves as both the Soomla item id and the market product id, so it must match
		/// the product set up in the store.
		/// </summary>
		public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";
		public const string PREMIUM_PRODUCT_ID = "premium";

		/// <summary>
		/// A LifetimeVG is bought once and stays owned; 0.99 is the locally listed price.
		/// </summary>
		public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
			"No Ads",								// name  
			"No More Ads!",							// description
			NO_ADS_LIFETIME_PRODUCT_ID,				// item id
			new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99));  // purchase type

		public static VirtualGood LIFES_LEMURZIN = new LifetimeVG(
			"Lifes",								// name
			"Lifes for Lemurzin",					// description
			LIFES_ITEM_ID,							// item id
			new PurchaseWithMarket(LIFES_ITEM_ID, 0.99));  // purchase type

		public static VirtualGood PREMIUM = new LifetimeVG(
			"Premium",								// name
			"Premium account",						// description
			PREMIUM_PRODUCT_ID,						// item id
			new PurchaseWithMarket(PREMIUM_PRODUCT_ID, 0.99));  // purchase type

		/** Virtual Currency Packs **/
		//none

		/** Virtual Categories **/

		public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
			"General", new List<string>(new string[] { 
				LIFES_ITEM_ID,
				NO_ADS_LIFETIME_PRODUCT_ID
			})
		);

	/** IStoreAssets **/

	/**
	 * see parent
	 */
	public int GetVersion() {
		// Soomla compares this number to notice changed asset definitions.
		return 0;
	}

	/**
	 * see parent
	 */
	public VirtualGood[] GetGoods() {
        return new[] { LIFES_LEMURZIN, NO_ADS_LTVG, PREMIUM };
	}

	/**
	 * see parent
	 */
	public VirtualCategory[] GetCategories() {
		return new[] { GENERAL_CATEGORY };
	}

	/**
	 * see parent
	 */
	public VirtualCurrency[] GetCurrencies() {
		// No currencies or packs are sold, so empty arrays are returned.
		return new VirtualCurrency[]{};
	}

	/**
	 * see parent
	 */
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}
	}
}
