// Stand-in for Unity's in-app purchasing API (UnityEngine.Purchasing), written for this project
// (not Unity's code): only what Purchaser calls. Initialisation reads the catalogue of prices from
// the file that STORE_CATALOG names, one "productId=localised price" a line; without it,
// initialisation fails. Every purchase is answered unpaid: the store never pays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public interface IExtensionProvider { }

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener {
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public class ProductDefinition {
		public string id;
	}

	public class ProductMetadata {
		public string localizedPriceString;
	}

	public class Product {
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public Product(string id, string localizedPriceString) {
			definition = new ProductDefinition { id = id };
			metadata = new ProductMetadata { localizedPriceString = localizedPriceString };
		}
	}

	public class ProductCollection {
		internal List<Product> all;
		public Product WithID(string id) => all.Find(p => p.definition.id == id);
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder {
		internal readonly List<string> productIds = new List<string>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			productIds.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing {
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			string file = Environment.GetEnvironmentVariable("STORE_CATALOG");
			if (!File.Exists(file ?? "")) {
				listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
				return;
			}
			Dictionary<string, string> prices = File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2)
				.ToDictionary(p => p[0].Trim(), p => p[1].Trim());
			var products = new ProductCollection { all = builder.productIds.Select(id => new Product(id, prices.GetValueOrDefault(id, ""))).ToList() };
			// The listener hears OnInitialized (or OnInitializeFailed) before Initialize returns,
			// with null for the extensions. Unity's purchasing instead initialises asynchronously
			// and passes an extension provider.
			listener.OnInitialized(new Store { listener = listener, products = products }, null);
		}

		class Store : IStoreController {
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }
			public void InitiatePurchase(Product product) {
				Debug.Log("[store] " + product.definition.id + ": not paid");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
