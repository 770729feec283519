/*
 * Sets up Unity IAP from the default product catalog and grants diamonds for completed purchases.
 * The store controller and extension provider are static, so once any instance receives
 * OnInitialized, every instance counts as initialized and Start skips setting up again. Purchases
 * are started by position in the controller's product list, and ProcessPurchase maps the bought
 * product's position in that same list to a diamond amount.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener
{

	private static IStoreController controller;
	private static IExtensionProvider extension;

	/// <summary>
	/// Both references are set together in OnInitialized, so this stays false until the
	/// asynchronous setup succeeds.
	/// </summary>
	bool IsInitialized { get { return (controller != null && extension != null); } }

	void Start()
	{
		if (controller == null)
		{
			InitializePurchasing();
			
		}
	}


	public void InitializePurchasing()
	{
		if (IsInitialized) { return; }

		var module = StandardPurchasingModule.Instance();
		var builder = ConfigurationBuilder.Instance(module);

	    ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
		{
			foreach (var item in catalog.allProducts)
			{
				// Each catalog product is registered by its catalog id and type only, with no
				// per-store ids.
				builder.AddProduct(item.id, item.type);
			}
		}

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed. 
		UnityPurchasing.Initialize(this, builder);
	}

	public void BuyProduct(int index)
	{
		if (IsInitialized)
		{
            // The index is a position in the controller's product array and must lie within it;
            // nothing starts for a product the store marks unavailable.
            Product product = controller.products.all[index];
			if (product != null && product.availableToPurchase)
			{
				controller.InitiatePurchase(product);
				
			}
		}
	}

	public void RestorePurchase()
	{
		if (IsInitialized)
		{
			// iOS
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.OSXPlayer)
			{
				// The local name hides the static field, hence the class-qualified read on the
				// right.
				IAppleExtensions extension = IAPManager.extension.GetExtension<IAppleExtensions>();
				extension.RestoreTransactions(result => {
					MiscManager.DebugLog("Restore purchase result: " + result, eLogType.TYPE_DEFAULT);
				});
			}
		}
	}

	public void OnInitialized(IStoreController c, IExtensionProvider e)
	{
		controller = c;
		extension = e;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
	}

	public virtual void OnPurchaseComplete(Product e)
	{
		Debug.Log("Purchased : " + e.transactionID);
	}

	public virtual PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// For example, position 2 grants 500 diamonds; a position outside 0 to 5 grants nothing,
		// yet the purchase is still reported Complete, so the store treats it as finished.
		int index = Array.IndexOf(controller.products.all, e.purchasedProduct);
        Debug.Log("xxx Purchased : manager  complete " + index);
        
        switch (index)
        {
            case 0:
                GameDataManager.UpdateDiamond(100);
                break;
            case 1:
                GameDataManager.UpdateDiamond(250);
                break;
            case 2:
                GameDataManager.UpdateDiamond(500);
                break;
            case 3:
                GameDataManager.UpdateDiamond(1000);
                break;
            case 4:
                GameDataManager.UpdateDiamond(2500);
                break;
            case 5:
                GameDataManager.UpdateDiamond(5000);
                break;
        }


        return PurchaseProcessingResult.Complete;
	}


	public virtual void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
    }
}
