using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

public class SoomlaInApp : MonoBehaviour
{
	public static List<VirtualCurrencyPack> listCurrencyPack = null;

	void Start ()
	{
		// Subscriptions are added only when the store is first initialised, so repeated Start
		// calls do not stack handlers.
		if (!SoomlaStore.Initialized) {
			// listen for the SoomlaStore to be Initialized in order to update the store according to local data.
			StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
			StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
			SoomlaStore.Initialize (new InAppItem ());
		}
	}

	public void OnSoomlaStoreInitialized ()
	{
		listCurrencyPack = StoreInfo.CurrencyPacks;
	}

	public void onCurrencyBalanceChanged (VirtualCurrency virtualCurrency, int balance, int amountAdded)

	{
		// Each balance change credits the added amount to the hero and disables ads; a negative
		// amountAdded would reduce coins and still set noAds.
		HeroControl.heroInstall.GetComponent<HeroControl>().totalCoins+=amountAdded;
		GameManager.noAds = true;
	}
}
