using UnityEngine;
using Soomla.Store;

/// <summary>
/// Store asset list with a single Coin currency and four coin packs bought through the market.
/// </summary>
public class InAppItem : IStoreAssets {
	public const string CALDEVO_CURRENCY_ITEM_ID       = "Coin";



	public const string ITEM_1_ID = "runner_item1";

	public const string ITEM_2_ID = "runner_item2";
	
	public const string ITEM_3_ID = "runner_item3";

	public const string ITEM_4_ID = "runner_item4";

	
	/// <summary>
	/// The currency id must match the currency id given in every pack below.
	/// </summary>
	public  static VirtualCurrency CALDEVO_CURRENCY = new VirtualCurrency(
		"Coin",															// name
		"Coin",															// description
		CALDEVO_CURRENCY_ITEM_ID											// item id
		);

	/// <summary>
	/// Each pack item id is also passed to PurchaseWithMarket with its price.
	/// </summary>
	public static VirtualCurrencyPack ITEM_1 = new VirtualCurrencyPack(
		"10000 Coin and No Ads",												// name
		"10000 Coin to Upgrade your Skill",									// description
		ITEM_1_ID,													// item id
		
		/* number of currency packs */ 
		10000,
		
		/* the currency associated with this pack*/
		CALDEVO_CURRENCY_ITEM_ID,
		
		/* purchase type */
		new PurchaseWithMarket(ITEM_1_ID, 0.99)
		);

	public static VirtualCurrencyPack ITEM_2 = new VirtualCurrencyPack(
		"65000 Coin and No Ads",												// name
		"65000 Coin to Upgrade your Skill",									// description
		ITEM_2_ID,													// item id
		
		/* number of currency packs */ 
		65000,
		
		/* the currency associated with this pack*/
		CALDEVO_CURRENCY_ITEM_ID,
		
		/* purchase type */
		new PurchaseWithMarket(ITEM_2_ID, 1.99)
		); 
	
	public static VirtualCurrencyPack ITEM_3 = new VirtualCurrencyPack(
		"150000 Coin and No Ads",												// name
		"150000 Coin to Upgrade your Skill",									// description
		ITEM_3_ID,													// item id
		
		/* number of currency packs */ 
		150000,
		
		/* the currency associated with this pack*/
		CALDEVO_CURRENCY_ITEM_ID,
		
		/* purchase type */
		new PurchaseWithMarket(ITEM_3_ID, 2.99)
		); 

	public static VirtualCurrencyPack ITEM_4 = new VirtualCurrencyPack(
		"400000 Coin and No Ads",												// name
		"400000 Coin to Upgrade your Skill",									// description
		ITEM_4_ID,													// item id
		
		/* number of currency packs */ 
		400000,
		
		/* the currency associated with this pack*/
		CALDEVO_CURRENCY_ITEM_ID,
		
		/* purchase type */
		new PurchaseWithMarket(ITEM_4_ID, 5.99)
		); 
	
	
	/// <summary>
	/// The store reads this version number to decide when the asset definitions have changed.
	/// </summary>
	public int GetVersion() {
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[] { CALDEVO_CURRENCY };
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] { ITEM_1,ITEM_2,ITEM_3,ITEM_4};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] {};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[] {};
	}
}
