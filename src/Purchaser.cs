using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store's three consumable products, each removing the ads; the third also gives two extra
/// lives. It sits on the GameManager object, so it is kept across scenes with it.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {
	public static string kProductIDConsumableRemoveAds1 = "remove_ads_1";
	public static string kProductIDConsumableRemoveAds2 = "remove_ads_2";
	public static string kProductIDConsumableRemoveAds3 = "remove_ads_3";

	IStoreController storeController;

	/// <summary>
	/// The store's localised prices; empty until the store is ready.
	/// </summary>
	public string PriceRemoveAds1 { get; private set; } = "";
	public string PriceRemoveAds2 { get; private set; } = "";
	public string PriceRemoveAds3 { get; private set; } = "";

	void Start() {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(kProductIDConsumableRemoveAds1, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumableRemoveAds2, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumableRemoveAds3, ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void Buy_kProductIDConsumableRemoveAds3() {
		if (storeController == null) {
			Debug.Log("Purchase not started: the store is not ready");
			return;
		}
		storeController.InitiatePurchase(storeController.products.WithID(kProductIDConsumableRemoveAds3));
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		storeController = controller;
		PriceRemoveAds1 = controller.products.WithID(kProductIDConsumableRemoveAds1).metadata.localizedPriceString;
		PriceRemoveAds2 = controller.products.WithID(kProductIDConsumableRemoveAds2).metadata.localizedPriceString;
		PriceRemoveAds3 = controller.products.WithID(kProductIDConsumableRemoveAds3).metadata.localizedPriceString;
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("Store initialisation failed: " + error);
	}

	/// <summary>
	/// A paid product removes the ads; the third also sets the stored extra lives to 2.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		string productId = args.purchasedProduct.definition.id;
		Debug.Log("Purchase paid: " + productId);
		PlayerPrefsManager.SetAdsRemoved();
		if (productId == kProductIDConsumableRemoveAds3) {
			PlayerPrefsManager.SetExtraLives(2);
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log("Purchase failed: " + product.definition.id + ", " + failureReason);
	}
}
