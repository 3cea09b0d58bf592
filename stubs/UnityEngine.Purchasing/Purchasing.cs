// Stand-in for Unity's in-app purchasing (UnityEngine.Purchasing). The store never pays: every purchase ends in
// OnPurchaseFailed(PaymentDeclined), unless a test itself called StandardPurchasingModule.PayNextPurchaseForTest.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { }

	public interface IExtensionProvider { }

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
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
		public string receipt;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id)
		{
			return all.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		internal static string receiptForTest;

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}

		// Only a test calls this: the next purchase goes through ProcessPurchase with this receipt.
		public static void PayNextPurchaseForTest(string receipt)
		{
			receiptForTest = receipt;
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Debug.Log("[store] Initialize " + builder.products.all.Count + " products");
			Store store = new Store { listener = listener, products = builder.products };
			// OnInitialized runs at once, inside Initialize; Unity's store answers later, after it
			// has reached the platform's store.
			listener.OnInitialized(store, store);
		}
	}

	class Store : IStoreController, IExtensionProvider
	{
		internal IStoreListener listener;
		public ProductCollection products { get; internal set; }

		public void InitiatePurchase(Product product)
		{
			Debug.Log("[store] InitiatePurchase " + product.definition.id);
			string receipt = StandardPurchasingModule.receiptForTest;
			StandardPurchasingModule.receiptForTest = null;
			if (receipt == null)
			{
				Debug.Log("[store] payment declined " + product.definition.id);
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			product.receipt = receipt;
			// The result ProcessPurchase returns is dropped; in Unity a purchase answered Pending
			// stays open until ConfirmPendingPurchase.
			listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
		}
	}
}
