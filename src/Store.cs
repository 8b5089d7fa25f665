/*
 * Connects the menu to Unity IAP and to in-game currency trades. Start registers ten consumable
 * crystal products while no controller is stored, and ProcessPurchase later credits crystals plus
 * a money bonus through the MenuController found by tag. The store popup shows one SheetOptions
 * panel at a time, chosen by tab buttons; confirming closes the popup, then starts a real purchase
 * or swaps crystals and money after a balance check. Opening and closing the popup set and clear
 * Globals.isPopupOpen.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Store : MonoBehaviour, IStoreListener
{
    public Popup popUp;
    public GameObject blockPanel;
    public GameObject storePopup;

    public Button[] btnSheets;
    public SheetOptions[] popupSheets;

    /// <summary>
    /// Static, so the controller survives scene reloads and later Store instances reuse it.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Index shared by btnSheets and popupSheets, which must list the same sheets in the same
    /// order; 0 is the sheet shown by default.
    /// </summary>
    private int activeSheetIndex = 0;


    private void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    private void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The enum member names are the product IDs sent to the store, so they must equal the IDs
        // configured there.
        builder.AddProduct(StoreProductsID.crystal_6.ToString(), ProductType.Consumable);
        builder.AddProduct(StoreProductsID.crystal_12.ToString(), ProductType.Consumable);
        builder.AddProduct(StoreProductsID.crystal_20.ToString(), ProductType.Consumable);
        builder.AddProduct(StoreProductsID.crystal_26.ToString(), ProductType.Consumable);
        builder.AddProduct(StoreProductsID.crystal_35.ToString(), ProductType.Consumable);
        builder.AddProduct(StoreProductsID.crystal_41.ToString(), ProductType.Consumable);
        builder.AddProduct(StoreProductsID.crystal_50.ToString(), ProductType.Consumable);
        builder.AddProduct(StoreProductsID.crystal_56.ToString(), ProductType.Consumable);
        builder.AddProduct(StoreProductsID.crystal_65.ToString(), ProductType.Consumable);
        builder.AddProduct(StoreProductsID.crystal_75.ToString(), ProductType.Consumable);

        // Initialization finishes asynchronously in OnInitialized or OnInitializeFailed; until it
        // succeeds BuyProduct only logs.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    void BuyProduct(string productID)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productID);

            // WithID yields null for an unregistered ID; either failure is only logged, with
            // nothing shown to the player.
            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProduct FAIL. Not purchasing product, either is not found or not available.");
            }
        }
        else
        {
            Debug.Log("BuyProduct FAIL. Not initialized.");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Initialization failed, reason: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Looked up by the "MenuController" tag on each purchase, so that object must exist in the
        // loaded scene.
        MenuController menuController = GameObject.FindGameObjectWithTag("MenuController").GetComponent<MenuController>();


        // Each product grants its number of crystals plus money, e.g. crystal_20 gives 20 crystals
        // and 9600 money; IDs are compared exactly, case included.
        if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_6.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(6);
            menuController.AddMoney(3300);
        }
        else if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_12.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(12);
            menuController.AddMoney(6000);
        }
        else if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_20.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(20);
            menuController.AddMoney(9600);
        }
        else if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_26.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(26);
            menuController.AddMoney(12000);
        }
        else if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_35.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(35);
            menuController.AddMoney(15900);
        }
        else if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_41.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(41);
            menuController.AddMoney(18000);
        }
        else if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_50.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(50);
            menuController.AddMoney(22200);
        }
        else if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_56.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(56);
            menuController.AddMoney(25000);
        }
        else if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_65.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(65);
            menuController.AddMoney(29500);
        }
        else if (string.Equals(e.purchasedProduct.definition.id, StoreProductsID.crystal_75.ToString(), System.StringComparison.Ordinal))
        {
            menuController.AddCrystalsAmount(75);
            menuController.AddMoney(33000);
        }

        // Complete tells Unity IAP the purchase is finished and need not be delivered again; an ID
        // matching no branch credits nothing and is completed too.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("Purchase failed. /nProduct: {0}, Failure reason: {1}", product.definition, failureReason));
    }


    private void ResetSheets()
    {
        for (int i = 0; i < popupSheets.Length; i++)
        {
            popupSheets[i].SetDefault();
        }
    }

    /// <summary>
    /// The previous tab becomes clickable and the new tab is disabled to mark it active; passing
    /// the current index leaves that sheet shown.
    /// </summary>
    public void ChangeSheet(int sheetIndex)
    {
        popupSheets[activeSheetIndex].gameObject.SetActive(false);
        btnSheets[activeSheetIndex].interactable = true;

        activeSheetIndex = sheetIndex;

        popupSheets[activeSheetIndex].gameObject.SetActive(true);
        btnSheets[activeSheetIndex].interactable = false;
    }

    public void OpenStorePopUp()
    {
        blockPanel.SetActive(true);
        storePopup.SetActive(true);
        // The flag makes LevelSelector ignore swipes while the store is open.
        Globals.isPopupOpen = true;

        Analytics.CustomEvent("Store Opened");
    }

    public void CloseStorePopUp()
    {
        ResetSheets();
        blockPanel.SetActive(false);
        storePopup.SetActive(false);

        // Returns to sheet 0 so the store reopens on its first tab; already on sheet 0, nothing
        // changes.
        if (activeSheetIndex > 0)
        {
            btnSheets[activeSheetIndex].interactable = true;
            popupSheets[activeSheetIndex].gameObject.SetActive(false);
            activeSheetIndex = 0;
            btnSheets[activeSheetIndex].interactable = false;
            popupSheets[activeSheetIndex].gameObject.SetActive(true);
        }

        Globals.isPopupOpen = false;
    }

    public void OptionConfirmed(StoreSheets sheetType, int addedValue, int tradedValue, string productID)
    {
        // Closing also clears the sheet selections, but the arguments were already copied out, so
        // the purchase or trade below is unaffected.
        CloseStorePopUp();

        if (sheetType == StoreSheets.BuySheet)
        {
            BuyProduct(productID);
        }
        else
        {

            MenuController menuController = GameObject.FindGameObjectWithTag("MenuController").GetComponent<MenuController>();

            // Any product other than TradeCrystal takes the money-for-crystals branch. tradedValue
            // is the cost and addedValue the gain, e.g. trading 5 crystals for 3000 money passes
            // tradedValue 5 and addedValue 3000.
            if (productID == StoreProductsID.TradeCrystal.ToString())
            {
                if(menuController.CrystalsAmount >= tradedValue)
                {
                    menuController.TradeCrystalWithMoney(tradedValue, addedValue);
                }
                else
                {
                    popUp.OpenPopUp(PopUpMessages.msgNotEnoughCrystal, PopUpType.Warning, 0, null);
                }
            }
            else
            {
                if (menuController.PlayerMoney >= tradedValue)
                {
                    menuController.TradeMoneyWithCrystal(tradedValue, addedValue);
                }
                else
                {
                    popUp.OpenPopUp(PopUpMessages.msgNotEnoughMoney, PopUpType.Warning, 0, null);
                }
            }
        }
    }
}
