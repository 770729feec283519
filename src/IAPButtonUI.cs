using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

/// <summary>
/// This MonoBehaviour is attached to buttons in IAP Button prefabs,
/// and handles triggering the purchase process as well as buttons
/// for restoring purchases.
/// </summary>
public class IAPButtonUI : MonoBehaviour
{

    // ------------------------------------------
    // Unity inspector-exposed properties
    // ------------------------------------------

    /// <summary>
    /// A product identifier for a product that is defined in the default product catalog.
    /// </summary>
    [HideInInspector]
    public string productId;

    /// <summary>
    /// If set to Purchase, this button starts a purchase of productId when it is clicked.
    ///
    /// If set to Restore, this button will forward restore calls to the store extension
    /// when it is clicked.
    /// </summary>
    public ButtonType buttonType;

    /// <summary>
    /// This event, if set, will fire after a purchase succeeds, immediately after
    /// IAPButtonUIStoreManager calls ProcessPurchase() on the button.
    /// You can respond to this event in inspector by doing things like enabling gameplay
    /// that was previously locked due to lack of purchase.
    /// </summary>
    public OnPurchaseCompletedEvent onPurchaseComplete;

    /// <summary>
    /// This event, if set, will fire after a purchase fails, immediately after
    /// IAPButtonUIStoreManager calls OnPurchaseFailed() on the button.
    /// You can respond to this event in inspector by doing things like disabling gameplay that requires the product.
    /// </summary>
    public OnPurchaseFailedEvent onPurchaseFailed;

    /// <summary>
    /// A Text object, if set, will have its text set to the localized price of the product.
    /// </summary>
    public Text priceText;

    /// <summary>
    /// If true, ProcessPurchase reports the purchase as complete;
    /// otherwise it is left pending.
    /// You can change this behavior in the inspector.
    /// </summary>
    public bool consumePurchase = true;

    /// <summary>
    /// Cached after the first successful lookup; while it stays empty, setPriceText queries the
    /// store again on every call.
    /// </summary>
    private string localizedPrice = string.Empty;

    /// <summary>
    /// Wires the click handler according to buttonType and fills the price label; does nothing at
    /// all if this GameObject has no Button component.
    /// </summary>
    void Start()
    {
        Button button = GetComponent<Button>();

        if(button == null){
            return;
        }

        if (buttonType == ButtonType.Purchase)
        {
            if (button)
            {
                button.onClick.AddListener(PurchaseProduct);
            }

            // An empty productId is only logged; setup continues with the empty ID.
            if (string.IsNullOrEmpty(productId))
            {
                Debug.LogError("IAPButton productId is empty");
            }

            bool hasProductInCatalog = IAPButtonUIStoreManager.Instance.HasProductInCatalog(productId);

            if (!hasProductInCatalog)
            {
                Debug.LogWarning("The product catalog has no product with the ID \"" + productId + "\"");
            }
        }
        if (buttonType == ButtonType.Restore)
        {
            if (button)
            {
                button.onClick.AddListener(Restore);
            }
        }

        // Store initialization is asynchronous, so the product may not be available yet here; the
        // shop-scene handler below tries again.
        this.setPriceText();
    }

    void OnEnable()
    {
        if (buttonType == ButtonType.Purchase)
        {
            // Purchase buttons register so the manager can forward ProcessPurchase and
            // OnPurchaseFailed for their productId. The first access to Instance constructs the
            // manager, which loads the catalog and starts initialization.
            IAPButtonUIStoreManager.Instance.AddButton(this);
        }

        // Unsubscribed in OnDisable so a disabled or destroyed button no longer receives scene
        // changes.
        EventManager.onChangeGameSceneEvent += EventManager_onChangeGameSceneEvent;
    }

    void OnDisable()
    {
        if (buttonType == ButtonType.Purchase)
        {
            // Must mirror AddButton in OnEnable; List.Remove drops only one occurrence, so an
            // unpaired Add would leave an extra entry.
            IAPButtonUIStoreManager.Instance.RemoveButton(this);
        }

        EventManager.onChangeGameSceneEvent -= EventManager_onChangeGameSceneEvent;
    }

    /// <summary>
    /// Retries the price label each time the shop scene is entered, covering the case where the
    /// store was not ready at Start.
    /// </summary>
    private void EventManager_onChangeGameSceneEvent(GAME_SCENE gameScene)
    {
        if (gameScene == GAME_SCENE.SHOP)
        {
            this.setPriceText();
        }
    }

    /// <summary>
    /// Fetches the localized price once and writes it to priceText. Returns without change if the
    /// manager or label is missing, or if the store controller is not set yet (GetProduct then
    /// returns null).
    /// </summary>
    private void setPriceText(){
        if(IAPButtonUIStoreManager.Instance == null){
            return;
        }

        if(priceText == null)
        {
            return;
        }

        // Once a non-empty price is cached, later calls skip the lookup and leave the label as it
        // is.
        if(this.localizedPrice == string.Empty){
            Product product = IAPButtonUIStoreManager.Instance.GetProduct(productId);
            if (product == null)
            {
                return;
            }
            this.localizedPrice = product.metadata.localizedPriceString;
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning(localizedPrice);
            }
            // An empty or "0" price leaves the label's existing text in place.
            if (this.localizedPrice != string.Empty && this.localizedPrice != "0"){
                priceText.text = this.localizedPrice;
            }
        }
    }

    // ------------------------------------------
    // Unity UI methods
    // - Use the OnClick() method on your Unity 4.6+ button to call these.
    // ------------------------------------------

    /// <summary>
    /// Buy the product
    /// </summary>
    public void PurchaseProduct()
    {
        if (buttonType == ButtonType.Purchase)
        {
            Debug.Log("IAPButton.PurchaseProduct() with product ID: " + this.productId);
            IAPButtonUIStoreManager.Instance.InitiatePurchase(productId);
        }
    }

    /// <summary>
    /// Restores through the store extension for the running platform. ExtensionProvider is only set
    /// once initialization succeeds, so this expects the store to be initialized.
    /// </summary>
    void Restore()
    {
        if (buttonType == ButtonType.Restore)
        {
            if (Application.platform == RuntimePlatform.WSAPlayerX86 ||
                Application.platform == RuntimePlatform.WSAPlayerX64 ||
                Application.platform == RuntimePlatform.WSAPlayerARM)
            {
                // This branch passes no callback, so OnTransactionsRestored is not called on these
                // platforms.
                IAPButtonUIStoreManager.Instance.ExtensionProvider.GetExtension<IMicrosoftExtensions>().RestoreTransactions();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.tvOS)
            {
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                IAPButtonUIStoreManager.Instance.ExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(OnTransactionsRestored);
            }
            else if (Application.platform == RuntimePlatform.Android &&
                StandardPurchasingModule.Instance().androidStore == AndroidStore.SamsungApps)
            {
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                IAPButtonUIStoreManager.Instance.ExtensionProvider.GetExtension<ISamsungAppsExtensions>().RestoreTransactions(OnTransactionsRestored);
            }
            else if (Application.platform == RuntimePlatform.Android &&
                StandardPurchasingModule.Instance().androidStore == AndroidStore.CloudMoolah)
            {
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                IAPButtonUIStoreManager.Instance.ExtensionProvider.GetExtension<IMoolahExtension>().
                    RestoreTransactionID((restoreTransactionIDState) =>
                    {
                        // Any state other than RestoreFailed or NotKnown is reported as success.
                        OnTransactionsRestored(
                            restoreTransactionIDState != RestoreTransactionIDState.RestoreFailed &&
                            restoreTransactionIDState != RestoreTransactionIDState.NotKnown);
                    });
            }
            else
            {
                // Other platforms, including Android stores besides the two above, only log a
                // warning.
                Debug.LogWarning(Application.platform.ToString() +
                    " is not a supported platform for the Codeless IAP restore button");
            }
        }
    }

    /// <summary>
    /// Only logs the outcome; restored items themselves are delivered through ProcessPurchase.
    /// </summary>
    void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored: " + success);
    }

    // ------------------------------------------
    // IAP Listener methods
    //
    // Forwarded from the IAPButtonUIStoreManager for buttons with
    // their ID set in productId
    // ------------------------------------------

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Runs only for buttons whose productId matches the purchase; the manager hands this
        // result back to the store.
        Debug.Log(string.Format("IAPButton.ProcessPurchase(PurchaseEventArgs {0} - {1})",
                                e, e.purchasedProduct.definition.id));

        // Listeners run before the result is returned, while the transaction is still open.
        onPurchaseComplete.Invoke(e.purchasedProduct);

        // Pending keeps the transaction open in Unity IAP until it is confirmed through the store
        // controller, and the store can deliver it again on a later launch.
        return consumePurchase ? PurchaseProcessingResult.Complete : PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log(String.Format("IAPButton.OnPurchaseFailed(Product {0}, PurchaseFailureReason {1})",
                                product, reason));
        // The manager calls this on every registered button with this productId, so each such
        // button fires its event.
        onPurchaseFailed.Invoke(product, reason);
    }

    // ------------------------------------------
    // Events
    // ------------------------------------------

    [Serializable]
    public class OnPurchaseCompletedEvent : UnityEvent<Product>
    {
    }

    [Serializable]
    public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason>
    {
    }

    // ------------------------------------------
    // Button types
    // ------------------------------------------

    /// <summary>
    /// Determines whether an IAPButton is for a purchase or a restore.
    /// </summary>
    public enum ButtonType
    {
        Purchase,
        Restore

    }

    // ------------------------------------------
    // Store listener
    // ------------------------------------------

    /// <summary>
    /// This is the singleton that buttons forward events to.
    /// </summary>
    public class IAPButtonUIStoreManager : IStoreListener
    {
        /// <summary>
        /// Created with the type, so the constructor (catalog load and Initialize) runs no later
        /// than the first access to Instance.
        /// </summary>
        private static IAPButtonUIStoreManager instance = new IAPButtonUIStoreManager();

        /// <summary>
        /// IAPButtons add themselves to activeButtons in their enable functions.
        /// </summary>
        private List<IAPButtonUI> activeButtons = new List<IAPButtonUI>();

        private ProductCatalog catalog;

        protected IStoreController controller;
        protected IExtensionProvider extensions;

        /// <summary>
        /// Registers every catalog product with the builder before starting initialization.
        /// </summary>
        private IAPButtonUIStoreManager()
        {
            this.catalog = ProductCatalog.LoadDefaultCatalog();

            StandardPurchasingModule module = StandardPurchasingModule.Instance();
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);

            foreach (ProductCatalogItem item in this.catalog.allProducts)
            {
                // Products without store-specific IDs are registered under their catalog id alone.
                if (item.allStoreIDs.Count > 0)
                {
                    var ids = new IDs();
                    foreach (StoreID storeID in item.allStoreIDs)
                    {
                        // Each store-specific id is mapped to its single store name.
                        ids.Add(storeID.id, new string[] { storeID.store });
                    }
                    builder.AddProduct(item.id, item.type, ids);
                }
                else
                {
                    builder.AddProduct(item.id, item.type);
                }
            }

            // Asynchronous: controller and extensions stay null until OnInitialized, and remain
            // null if OnInitializeFailed is called instead.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// This will always return the unique instance of this class.
        /// </summary>
        public static IAPButtonUIStoreManager Instance
        {
            get
            {
                return instance;
            }
        }

        public IStoreController StoreController
        {
            get
            {
                return this.controller;
            }
        }

        public IExtensionProvider ExtensionProvider
        {
            get
            {
                return this.extensions;
            }
        }

        /// <summary>
        /// Linear scan of the catalog; an ID with no matching item returns false.
        /// </summary>
        public bool HasProductInCatalog(string productID)
        {
            foreach (ProductCatalogItem item in this.catalog.allProducts)
            {
                if (item.id == productID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null until initialization completes; after that, whatever WithID yields for the
        /// given ID.
        /// </summary>
        public Product GetProduct(string productID)
        {
            if (this.controller != null)
            {
                return this.controller.products.WithID(productID);
            }

            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("Controller is NULL");
            }

            return null;
        }

        /// <summary>
        /// Called by IAPButtons on their enable function.
        /// </summary>
        public void AddButton(IAPButtonUI button)
        {
            this.activeButtons.Add(button);
        }

        /// <summary>
        /// Called by IAPButtons on their disable function.
        /// </summary>
        public void RemoveButton(IAPButtonUI button)
        {
            this.activeButtons.Remove(button);
        }

        /// <summary>
        /// Called by IAPButtons on their onclick functions.
        /// </summary>
        public void InitiatePurchase(string productID)
        {
            // Purchases before initialization completes are only logged; no failure event reaches
            // the buttons.
            if (this.controller == null)
            {
                Debug.LogError("Purchase failed because Purchasing was not initialized correctly");
                return;
            }

            this.controller.InitiatePurchase(productID);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.controller = controller;
            this.extensions = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError(string.Format("Purchasing failed to initialize. Reason: {0}", error.ToString()));
        }

        /// <summary>
        /// Only the first active button with a matching productId is handled and its result
        /// returned. If no active button matches, the purchase is reported Complete with no
        /// diamonds added.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // Try every button.
            // Buttons will check to see if the product sold is their product... if it's a match,
            // They will fire events.
            foreach (IAPButtonUI activeButton in activeButtons)
            {
                if (activeButton.productId == e.purchasedProduct.definition.id)
                {
                    Debug.Log("xxx button: " + activeButton.productId);
                    // The product's position in the store's product list picks the diamond amount,
                    // e.g. position 3 adds 1000. The product order therefore fixes the amounts;
                    // positions outside 0 to 5, including -1 when not found, add nothing.
                    int index = Array.IndexOf(controller.products.all, e.purchasedProduct);

                    Debug.Log("xxx Purchased complete button : " + index);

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
                    AudioManager.Play("sfxIngameCoinCollect");
                    AudioManager.Play("sfxIngameCoinMove");
                    // The button's consumePurchase decides between Complete and Pending.
                    return activeButton.ProcessPurchase(e);
                }
            }

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            // Try every button.
            // Buttons will check to see if the product failed to buy is their product... if it's a match,
            // They will fire events.
            foreach (IAPButtonUI activeButton in activeButtons)
            {
                // Every matching button is notified, unlike ProcessPurchase, which stops at the
                // first match.
                if (activeButton.productId == product.definition.id)
                {
                    activeButton.OnPurchaseFailed(product, reason);
                }
            }
        }

    }
}
