// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service that answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public class AppleAppStore { public const string Name = "AppleAppStore"; }
	public class GooglePlay { public const string Name = "GooglePlay"; }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class StandardPurchasingModule
	{
		// Stand-in only: the store console's prices by product id (the player gives them).
		static Dictionary<string, string> _prices = new Dictionary<string, string>();

		// Stand-in only: false by default; only a test's own call sets it, to have purchases answered paid.
		public static bool answerPaid = false;

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}

		public static void SetPrice(string id, string price)
		{
			_prices[id] = price;
		}

		internal static string PriceOf(string id)
		{
			string price;
			return _prices.TryGetValue(id, out price) ? price : "";
		}

		// The store that this platform buys from, as Unity picks it.
		internal string storeName
		{
			get
			{
				RuntimePlatform platform = Application.platform;
				if (platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.OSXPlayer)
					return AppleAppStore.Name;
				if (platform == RuntimePlatform.Android)
					return GooglePlay.Name;
				return null;
			}
		}
	}

	// Store name -> the product's id in that store.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		Dictionary<string, string> _ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			for (int i = 0; i < stores.Length; i++)
				_ids[stores[i]] = id;
		}

		internal string IdFor(string store, string fallback)
		{
			string id;
			return store != null && _ids.TryGetValue(store, out id) ? id : fallback;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return _ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return _ids.GetEnumerator(); }
	}

	public class ConfigurationBuilder
	{
		StandardPurchasingModule _module;
		internal List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder { _module = module };
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			products.Add(new ProductDefinition(id, storeIDs.IdFor(_module.storeName, id), type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }

		internal ProductMetadata(string priceString)
		{
			localizedPriceString = priceString;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }

		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		List<Product> _products = new List<Product>();

		internal void Add(Product product) { _products.Add(product); }

		public Product WithID(string id)
		{
			for (int i = 0; i < _products.Count; i++)
				if (_products[i].definition.id == id)
					return _products[i];
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener);
			for (int i = 0; i < builder.products.Count; i++)
			{
				ProductDefinition definition = builder.products[i];
				store.products.Add(new Product(definition, new ProductMetadata(StandardPurchasingModule.PriceOf(definition.id))));
			}
			listener.OnInitialized(store, store);
		}
	}

	// The stand-in store: its controller, its extensions and Apple's restore.
	class Store : IStoreController, IExtensionProvider, IAppleExtensions
	{
		IStoreListener _listener;

		public ProductCollection products { get; private set; }

		public Store(IStoreListener listener)
		{
			_listener = listener;
			products = new ProductCollection();
		}

		public void InitiatePurchase(Product product)
		{
			if (StandardPurchasingModule.answerPaid)
				_listener.ProcessPurchase(new PurchaseEventArgs(product));
			else
				_listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			if (this is T)
				return (T)(object)this;
			return default(T);
		}

		public void RestoreTransactions(Action<bool> callback)
		{
			callback(false);
		}
	}
}
