using UnityEngine;
using System;
using UnityEngine.Purchasing;

namespace scene
{
	/// <summary>
	/// Wraps Unity Purchasing for three consumable gem packs and reports results through the events
	/// below. Store state is static, so all instances share one initialization.
	/// </summary>
	public class IAPManager : IStoreListener
	{
		private static string PRODUCT_ID_TIZEN = "100000092606";

		public static int GEMS_SMALL = 50;
		public static string PRODUCT_ID_SMALL = "com.meldevex.bombastic.smallpack";
		/// <summary>
		/// On the listed stores these store-specific IDs replace the generic product ID. Every
		/// other store uses the generic ID.
		/// </summary>
		private static IDs PRODUCT_IDs_SMALL = new IDs
		{
			{ "000000602531", TizenStore.Name },
			{ "com.meldevex.bombastic.smallpackm", MacAppStore.Name }
		};

		public static int GEMS_MEDIUM = 100;
		public static string PRODUCT_ID_MEDIUM = "com.meldevex.bombastic.mediumpack";
		private static IDs PRODUCT_IDs_MEDIUM = new IDs
		{
			{ "000000602538", TizenStore.Name },
			{ "com.meldevex.bombastic.mediumpackm", MacAppStore.Name }
		};

		public static int GEMS_BIG = 200;
		public static string PRODUCT_ID_BIG = "com.meldevex.bombastic.bigpack";
		private static IDs PRODUCT_IDs_BIG = new IDs
		{
			{ "000000602539", TizenStore.Name },
			{ "com.meldevex.bombastic.bigpackm", MacAppStore.Name }
		};

		private static IStoreController m_StoreController;          // The Unity Purchasing system.
		private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


		public delegate void OnNotifyPurchaseSuccess(string productID, bool triggeredByUser);
		public event OnNotifyPurchaseSuccess NotifyPurchaseSuccess;

		public delegate void OnNotifyPurchaseFail(string reason, bool triggeredByUser);
		public event OnNotifyPurchaseFail NotifyPurchaseFail;

		public delegate void OnNotifyInitializeFailed(String reason);
		public event OnNotifyInitializeFailed NotifyInitializeFailed;


		/// <summary>
		/// Static and set only to true, in BuyProductID. Callbacks before the first Buy call, such
		/// as startup redeliveries, report false. Every callback after it reports true.
		/// </summary>
		private static bool triggeredByUser = false;


		public void Init()
		{
			try 
			{
				// Skipped once OnInitialized has stored a controller, so calling Init again does
				// not re-initialize. Without HAS_IAPS nothing is set up and hasIAPs() stays false.
				if(model.Constants.HAS_IAPS && m_StoreController == null)
				{
					// Create a builder, first passing in a suite of Unity provided stores.
					ConfigurationBuilder builder = null;

					if(model.Constants.STORE == model.EStores.Aptoide)
					{
					}
					else
					{
						AndroidStore androidStore = AndroidStore.NotSpecified;
						if(model.Constants.STORE == model.EStores.GooglePlay)
							androidStore = AndroidStore.GooglePlay;
						else if(model.Constants.STORE == model.EStores.GalaxyApps)
							androidStore = AndroidStore.SamsungApps;
						else if(model.Constants.STORE == model.EStores.AmazonApps)
							androidStore = AndroidStore.AmazonAppStore;
						else if(model.Constants.STORE == model.EStores.CloudMoolah)
							androidStore = AndroidStore.CloudMoolah;

						// NotSpecified means the store setting matched none of the Android stores
						// above. In that case the default module picks the store for the current
						// platform.
						if(androidStore == AndroidStore.NotSpecified)
						{
							//Unity Editor, for testing purposes
							builder = ConfigurationBuilder.Instance(
								StandardPurchasingModule.Instance());
						}
						else
						{
							builder = ConfigurationBuilder.Instance(
								StandardPurchasingModule.Instance(androidStore));
						}
					}

					//IDs
					builder.AddProduct(PRODUCT_ID_SMALL, ProductType.Consumable, PRODUCT_IDs_SMALL);
					builder.AddProduct(PRODUCT_ID_MEDIUM, ProductType.Consumable, PRODUCT_IDs_MEDIUM);
					builder.AddProduct(PRODUCT_ID_BIG, ProductType.Consumable, PRODUCT_IDs_BIG);

					if(model.Constants.STORE == model.EStores.Aptoide)
					{
					}
					else if(model.Constants.STORE == model.EStores.TizenStore)
					{
						// Tizen needs this group ID in addition to the per-product IDs registered
						// above.
						builder.Configure<ITizenStoreConfiguration>().SetGroupId(PRODUCT_ID_TIZEN);
					}

					// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
					// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
					UnityPurchasing.Initialize(this, builder);
				}
			}
			catch (Exception e) 
			{
				// Setup exceptions are only logged and no event fires. Callers then see hasIAPs()
				// return false.
				Debug.Log("IAPManager.Init() FAIL '" + e.ToString() + "'");
			}
		}	


		private bool IsInitialized()
		{
			// Only say we are initialized if both the Purchasing references are set.
			return m_StoreController != null && m_StoreExtensionProvider != null;
		}

		/*Rather than hardcode, use the dynamically localised price, title and description from the products.*/
		public bool hasIAPs()
		{
			return model.Constants.HAS_IAPS && IsInitialized();
		}

		public string getSmallPackPriceStr()
		{
			return getPriceStr(PRODUCT_ID_SMALL);
		}

		public decimal getSmallPackPriceValue()
		{
			return getPriceValue(PRODUCT_ID_SMALL);
		}

		public string getSmallPackCurrency()
		{
			return getCurrency(PRODUCT_ID_SMALL);
		}

		public string getMediumPackPriceStr()
		{
			return getPriceStr(PRODUCT_ID_MEDIUM);
		}

		public decimal getMediumPackPriceValue()
		{
			return getPriceValue(PRODUCT_ID_MEDIUM);
		}

		public string getMediumPackCurrency()
		{
			return getCurrency(PRODUCT_ID_MEDIUM);
		}

		public string getBigPackPriceStr()
		{
			return getPriceStr(PRODUCT_ID_BIG);
		}

		public decimal getBigPackPriceValue()
		{
			return getPriceValue(PRODUCT_ID_BIG);
		}

		public string getBigPackCurrency()
		{
			return getCurrency(PRODUCT_ID_BIG);
		}

		/// <summary>
		/// Returns "-" as a display placeholder until the store is initialized, or when the product
		/// is unknown to it.
		/// </summary>
		private string getPriceStr(string productId)
		{
			if (IsInitialized())
			{
				Product product = m_StoreController.products.WithID(productId);
					
				if(product != null)
				{
					return product.metadata.localizedPriceString;
				}
			}
			
			return "-";
		}

		private decimal getPriceValue(string productId)
		{
			if (IsInitialized())
			{
				Product product = m_StoreController.products.WithID(productId);
					
				if(product != null)
				{
					return product.metadata.localizedPrice;
				}
			}
			
			// Zero stands for "no price known" under the same conditions as the "-" above.
			return new decimal(0.0f);
		}

		private string getCurrency(string productId)
		{
			if (IsInitialized())
			{
				Product product = m_StoreController.products.WithID(productId);
					
				if(product != null)
				{
					return product.metadata.isoCurrencyCode;
				}
			}
			
			// An empty currency code means the price is unknown.
			return string.Empty;
		}



		public void BuySmallPack()
		{
			BuyProductID(PRODUCT_ID_SMALL);
		}

		public void BuyMediumPack()
		{
			BuyProductID(PRODUCT_ID_MEDIUM);
		}

		public void BuyBigPack()
		{
			BuyProductID(PRODUCT_ID_BIG);
		}

		void BuyProductID(string productId)
		{
			// Set before the checks so the failure notifications below also carry the user flag.
			triggeredByUser = true;
		
			if (IsInitialized())
			{
				// productId is the Product identifier which will be purchased.
				Product product = m_StoreController.products.WithID(productId);
				
				// A product the store lists as not purchasable raises a fail event instead of
				// starting a purchase.
				if(product != null && product.availableToPurchase)
				{
					// ... perform the purchase:
					m_StoreController.InitiatePurchase(product);
				}
				else if(NotifyPurchaseFail != null)
				{
					NotifyPurchaseFail("Not purchasing product!", triggeredByUser);
				}

			}
			else if(NotifyPurchaseFail != null)
			{
				NotifyPurchaseFail("Not initialized!", triggeredByUser);
			}
		}



		public void RestorePurchases()
		{
			// This path only logs. No fail event is raised.
			if(! IsInitialized())
			{
				Debug.Log("RestorePurchases FAIL. Not initialized.");
				return;
			}

			// If we are running on an Apple device ... 
			if (Application.platform == RuntimePlatform.IPhonePlayer || 
				Application.platform == RuntimePlatform.OSXPlayer)
			{
				// Fetch the Apple store-specific subsystem.
				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
				// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
				// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
				apple.RestoreTransactions((result) => {
					// The first phase of restoration. If no more responses are received on ProcessPurchase then 
					// no purchases are available to be restored.
					Debug.Log("RestorePurchases continuing: " + result + ". " +
						"If no further messages, no purchases available to restore.");
				});
			} 
			else 
			{
				// We are not running on an Apple device. No work is necessary to restore purchases.
			}
		}




		//
		// --- IStoreListener
		//
		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			// Overall Purchasing system, configured with products for this application.
			m_StoreController = controller;
			// Store specific subsystem, for accessing device-specific store features.
			m_StoreExtensionProvider = extensions;
		}


		/// <summary>
		/// Subscribers receive the enum name of the failure reason as text.
		/// </summary>
		public void OnInitializeFailed(InitializationFailureReason error)
		{
			if(NotifyInitializeFailed != null)
			{
				NotifyInitializeFailed(error.ToString());
			}
		}


		/// <summary>
		/// Handles both new purchases and ones the store delivers again, for example at launch or
		/// on restore. IDs are matched ordinally against the generic IDs. Returning Complete tells
		/// the store the purchase is finished and will not be resent, so subscribers must grant the
		/// gems inside the success handler.
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
		{
			// A consumable product has been purchased by this user.
			if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_SMALL, StringComparison.Ordinal))
			{
				if(NotifyPurchaseSuccess != null)
				{
					NotifyPurchaseSuccess(PRODUCT_ID_SMALL, triggeredByUser);
				}
			}
			else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_MEDIUM, StringComparison.Ordinal))
			{
				if(NotifyPurchaseSuccess != null)
				{
					NotifyPurchaseSuccess(PRODUCT_ID_MEDIUM, triggeredByUser);
				}
			}
			else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_BIG, StringComparison.Ordinal))
			{
				if(NotifyPurchaseSuccess != null)
				{
					NotifyPurchaseSuccess(PRODUCT_ID_BIG, triggeredByUser);
				}
			}
			else
			{
				// An unrecognized product still reaches the Complete return below, so the store
				// will not deliver it again.
				Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
				
				if(NotifyPurchaseFail != null)
				{
					NotifyPurchaseFail("Unrecognized Product!", triggeredByUser);
				}
			}
			
			// Return a flag indicating whether this product has completely been received, or if the application needs 
			// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
			// saving purchased products to the cloud, and when that save is delayed. 
			return PurchaseProcessingResult.Complete;
		}


		/// <summary>
		/// Subscribers receive the enum name of the failure reason. The flag reflects whether any
		/// Buy call has happened.
		/// </summary>
		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
		{
			if(NotifyPurchaseFail != null)
			{
				NotifyPurchaseFail(failureReason.ToString(), triggeredByUser);
			}
		}
	}
}
