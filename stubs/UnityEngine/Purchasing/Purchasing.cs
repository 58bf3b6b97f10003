// Stand-in for UnityEngine.Purchasing (Unity IAP; Unity is not rebuilt here): the store initializes with the
// products the game adds, and every purchase answers unpaid (OnPurchaseFailed, PaymentDeclined). Only a
// test's own call may set StandInStore.answerPaid, which makes a purchase answer paid (ProcessPurchase).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Answers come back inside the call that asked, with a fixed metadata price on every product,
	/// where Unity IAP answers later with the store's own prices.
	/// </summary>
	public static class StandInStore
	{
		// set by a test only: nothing in the game or the host sets it
		public static bool answerPaid;
	}

	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription,
	}

	public enum AndroidStore
	{
		NotSpecified,
		GooglePlay,
		AmazonAppStore,
		CloudMoolah,
		SamsungApps,
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending,
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown,
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown,
	}

	public static class TizenStore
	{
		public const string Name = "TizenStore";
	}

	public static class MacAppStore
	{
		public const string Name = "MacAppStore";
	}

	// store-specific product ids: { id, store name }
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				ids[store] = id;
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return ids.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ids.GetEnumerator();
		}
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}

		public static StandardPurchasingModule Instance(AndroidStore store)
		{
			return new StandardPurchasingModule();
		}
	}

	public interface IStoreConfiguration
	{
	}

	public interface ITizenStoreConfiguration : IStoreConfiguration
	{
		void SetGroupId(string group);
	}

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public class ConfigurationBuilder
	{
		internal List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule first)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// The store-specific ids are ignored, so a product is found only by its generic id.
			products.Add(new Product(new ProductDefinition(id, type)));
			return this;
		}

		// no store-specific configuration on the stand-in store
		public T Configure<T>() where T : IStoreConfiguration
		{
			return default(T);
		}
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString = "$0.01";
		public decimal localizedPrice = 0.01m;
		public string isoCurrencyCode = "USD";
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase = true;

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}
	}

	public class ProductCollection
	{
		private List<Product> all;

		internal ProductCollection(List<Product> all)
		{
			this.all = all;
		}

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;

		internal PurchaseEventArgs(Product product)
		{
			purchasedProduct = product;
		}
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInController controller = new StandInController(listener, builder.products);
			// Unity IAP calls OnInitialized asynchronously, after the store replies; here it runs
			// before Initialize returns.
			listener.OnInitialized(controller, controller);
		}

		private class StandInController : IStoreController, IExtensionProvider
		{
			private IStoreListener listener;
			private ProductCollection collection;

			public StandInController(IStoreListener listener, List<Product> products)
			{
				this.listener = listener;
				collection = new ProductCollection(new List<Product>(products));
			}

			public ProductCollection products
			{
				get { return collection; }
			}

			public void InitiatePurchase(Product product)
			{
				if (StandInStore.answerPaid)
				{
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				// Unity IAP returns an extension object, so a call such as RestoreTransactions
				// works there but throws NullReferenceException here.
				return default(T);
			}
		}
	}
}
