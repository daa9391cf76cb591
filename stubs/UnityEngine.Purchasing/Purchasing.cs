// Stand-in for Unity IAP (UnityEngine.Purchasing): billing that answers unpaid. Every purchase is declined; only a test's own call to StandardPurchasingModule.MarkBoughtForTest makes a product owned.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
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

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase = true;
		public bool hasReceipt { get { return StandardPurchasingModule.boughtForTest.Contains(definition.id); } }
		/// <summary>
		/// A fixed text naming the product, not the JSON receipt that Unity IAP returns from the
		/// store.
		/// </summary>
		public string receipt { get { return hasReceipt ? "test receipt for " + definition.id : null; } }
	}

	public class ProductCollection
	{
		public Product[] all;

		public Product WithID(string id)
		{
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		internal static readonly HashSet<string> boughtForTest = new HashSet<string>();

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}

		// For the tests alone (internal: only the test project sees it): makes the product owned (hasReceipt, and InitiatePurchase completes).
		internal static void MarkBoughtForTest(string productId)
		{
			boughtForTest.Add(productId);
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			// Every product gets this same price text, whatever the store would list for it; Unity
			// IAP fills localizedPriceString from the store's own metadata.
			products.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type }, metadata = new ProductMetadata { localizedPriceString = "US$ 0.99" } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Answers at once: every added product is on sale.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store { listener = listener, products = new ProductCollection { all = builder.products.ToArray() } };
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase(Product product)
			{
				if (product.hasReceipt)
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return (T)(object)this;
			}

			// Nothing was paid, so there is nothing to restore.
			public void RestoreTransactions(Action<bool> callback)
			{
				callback(true);
			}
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
	}

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	// Receipt validation refuses every receipt: no store key is made here.
	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
		}

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException("Receipt validation is not available.");
		}
	}

	public class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}

	public class AppleTangle
	{
		public static byte[] Data()
		{
			return new byte[0];
		}
	}
}
