// Stand-in for the Soomla store (namespace Soomla.Store; a billing service, not rebuilt): it holds
// the assets the game hands it and never takes money. A market purchase answers unpaid; only a
// test's own call (StoreInventory.MarketPays, internal) makes the market pay.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public abstract class VirtualItem
	{
		public string Name { get; private set; }
		public string Description { get; private set; }
		public string ItemId { get; private set; }

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class VirtualCurrencyPack : VirtualItem
	{
		public int CurrencyAmount { get; private set; }
		public string CurrencyItemId { get; private set; }
		public PurchaseType PurchaseType { get; private set; }

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : VirtualItem
	{
		protected VirtualGood(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public class VirtualCategory { }

	public abstract class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId { get; private set; }
		public double Price { get; private set; }

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualGood[] GetGoods();
		VirtualCategory[] GetCategories();
	}

	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string itemId) : base("No virtual item with id " + itemId) { }
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
	}

	public static class StoreInfo
	{
		public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
		internal static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
	}

	public static class SoomlaStore
	{
		public static bool Initialized { get; private set; }

		public static bool Initialize(IStoreAssets assets)
		{
			// Only currencies and packs are kept; goods, categories and the version are never
			// read, whereas Soomla registers all the store assets.
			StoreInfo.Currencies = new List<VirtualCurrency>(assets.GetCurrencies());
			StoreInfo.CurrencyPacks = new List<VirtualCurrencyPack>(assets.GetCurrencyPacks());
			Initialized = true;
			StoreEvents.OnSoomlaStoreInitialized();
			return true;
		}

		// The store as before Initialize.
		internal static void Reset()
		{
			Initialized = false;
			StoreInfo.Currencies = new List<VirtualCurrency>();
			StoreInfo.CurrencyPacks = new List<VirtualCurrencyPack>();
			StoreEvents.OnSoomlaStoreInitialized = delegate { };
			StoreEvents.OnCurrencyBalanceChanged = delegate { };
			StoreInventory.balances.Clear();
			StoreInventory.MarketPays = false;
		}
	}

	public static class StoreInventory
	{
		internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();
		// Test-only: whether the market stand-in pays. Nothing else sets it.
		internal static bool MarketPays;

		public static void BuyItem(string itemId)
		{
			VirtualCurrencyPack pack = StoreInfo.CurrencyPacks.Find(p => p.ItemId == itemId);
			if (pack == null) {
				throw new VirtualItemNotFoundException(itemId);
			}
			// Every pack is cast to PurchaseWithMarket, so a pack with any other purchase type
			// throws here, unlike Soomla, which also sells packs priced in virtual items.
			PurchaseWithMarket market = (PurchaseWithMarket)pack.PurchaseType;
			if (!MarketPays) {
				UnityEngine.Debug.Log("Market: " + market.ProductId + " (" + market.Price + ") not paid");
				return;
			}
			int balance;
			balances.TryGetValue(pack.CurrencyItemId, out balance);
			// A paid purchase credits the balance and raises OnCurrencyBalanceChanged at once
			// inside BuyItem, whereas Soomla credits only after the market's purchase flow
			// answers.
			balances[pack.CurrencyItemId] = balance += pack.CurrencyAmount;
			StoreEvents.OnCurrencyBalanceChanged(StoreInfo.Currencies.Find(c => c.ItemId == pack.CurrencyItemId), balance, pack.CurrencyAmount);
		}
	}
}
