// Stand-in for the Unity IAP billing service (UnityEngine.Purchasing): it initialises at once with the
// products asked for and answers every purchase unpaid, through OnPurchaseFailed; Apple's restore finds
// nothing. Only a test's own call reaches ProcessPurchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }

	public enum InitializationFailureReason { PurchasingUnavailable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined }

	public class ProductDefinition
	{
		public string id, storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;

		public Product(string pId)
		{
			definition = new ProductDefinition { id = pId, storeSpecificId = pId };
		}
	}

	public class ProductCollection
	{
		internal List<Product> all = new List<Product>();

		public Product WithID(string pId)
		{
			return all.FirstOrDefault(p => p.definition.id == pId);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;

		public PurchaseEventArgs(Product pProduct)
		{
			purchasedProduct = pProduct;
		}
	}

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
		void InitiatePurchase(Product pProduct);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : class;
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> pCallback);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule pModule)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string pId, ProductType pType)
		{
			products.all.Add(new Product(pId));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener pListener, ConfigurationBuilder pBuilder)
		{
			Store store = new Store { listener = pListener, products = pBuilder.products };
			// This calls OnInitialized before Initialize returns; Unity IAP reports it later.
			pListener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			public void InitiatePurchase(Product pProduct)
			{
				// Every purchase is declined here; Unity IAP asks the store first.
				listener.OnPurchaseFailed(pProduct, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : class
			{
				return this as T;
			}

			public void RestoreTransactions(Action<bool> pCallback)
			{
				pCallback(true);
			}
		}
	}
}
