/*
 * Wraps Unity IAP: Initialize registers each product as non-consumable and starts UnityPurchasing
 * with this object as listener, and OnInitialized keeps the controller that PurchaseProduct needs,
 * so buying must wait for that callback. A purchase result reaches the caller only through
 * OnPurchaseSucceed or OnPurchaseFail, called straight from the store callbacks or, when receipt
 * validation is on, from ValidationManager's events.
 */
using System;
using eldetec;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the products through the store. A finished purchase calls OnPurchaseSucceed or
/// OnPurchaseFail, which the caller sets before buying.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
	public DataManager dataManager;

	public Action OnPurchaseSucceed;
	public Action OnPurchaseFail;

	IStoreController storeController;

	void Awake()
	{
		// These are static events, so whichever handlers are set when the verification finishes
		// get the server's answer.
		ValidationManager.OnVerifyComplete += OnVerifyComplete;
		ValidationManager.OnVerifyError += OnVerifyError;
	}

	public void Initialize(ProductData[] products)
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (ProductData product in products)
			builder.AddProduct(product.productId, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void PurchaseProduct(ProductData product)
	{
		// Looks the product up by the id registered in Initialize.
		storeController.InitiatePurchase(storeController.products.WithID(product.productId));
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("[IAPManager] store initialized");
		storeController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("[IAPManager] store initialization failed : " + error);
	}

	/// <summary>
	/// With validateIapPurchase set, the purchase counts only once the server accepts its receipt.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		Product product = e.purchasedProduct;
		Debug.Log("[IAPManager] purchased : " + product.definition.id);
		if (dataManager.configurationData.validateIapPurchase)
			ValidationManager.GetInstance().Verify(product.receipt, string.Empty, product.definition.id);
		else if (OnPurchaseSucceed != null)
			OnPurchaseSucceed();
		// Complete is returned even while validation is pending, so the store closes the
		// transaction before the server answers.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("[IAPManager] purchase failed : " + product.definition.id + " " + reason);
		if (OnPurchaseFail != null)
			OnPurchaseFail();
	}

	void OnVerifyComplete(JSONValidationResultData result)
	{
		Debug.Log("[IAPManager] receipt accepted");
		if (OnPurchaseSucceed != null)
			OnPurchaseSucceed();
	}

	void OnVerifyError(JSONValidationResultData result)
	{
		// Logs the status and message that the validation server sent back.
		Debug.Log("[IAPManager] receipt refused : " + result.status + " " + result.message);
		if (OnPurchaseFail != null)
			OnPurchaseFail();
	}
}
