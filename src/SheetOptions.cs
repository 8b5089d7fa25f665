/*
 * Tracks the one selected option on a store sheet, marking it by disabling its button, and
 * forwards the choice to Store when confirmed; selectedOptionIndex -1 means nothing is selected.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class SheetOptions : MonoBehaviour
{
    public StoreSheets thisStoreSheet;
    public Button[] btnOptions;
    public Store store;

    int optionAddValue;
    int optionTradeValue;

    private StoreProductsID productID;

    private int selectedOptionIndex = -1;

    public void SelectOption(OptionInfo optionInfo)
    {
        if (selectedOptionIndex >= 0)
        {
            btnOptions[selectedOptionIndex].interactable = true;
        }

        selectedOptionIndex = optionInfo.optionIndex;
        productID = optionInfo.productID;

        string eventName = "Store Option Selected";
        Analytics.CustomEvent(eventName, new System.Collections.Generic.Dictionary<string, object>
            {
                { "Option", productID.ToString()}
            });

        // For trades optionAddValue is what the player receives and optionTradeValue what they
        // pay, so crystals-for-money stores money then crystals and money-for-crystals the
        // reverse. Other products leave both values as they were; Store's buy path reads only the
        // product ID.
        if (productID == StoreProductsID.TradeCrystal)
        {
            optionAddValue = optionInfo.moneyTradeAmount;
            optionTradeValue = optionInfo.crystalTradeAmount;
        }
        else if (productID == StoreProductsID.TradeMoney)
        {
            optionAddValue = optionInfo.crystalTradeAmount;
            optionTradeValue = optionInfo.moneyTradeAmount;
        }

        btnOptions[selectedOptionIndex].interactable = false;
    }

    public void ConfirmOptionClicked()
    {
        if (selectedOptionIndex < 0)
            return;

        store.OptionConfirmed(thisStoreSheet, optionAddValue, optionTradeValue, productID.ToString());
        Analytics.CustomEvent("Buy Clicked");
    }

    /// <summary>
    /// Store calls this on close; it re-enables the selected button and clears the selection.
    /// </summary>
    public void SetDefault()
    {
        if (selectedOptionIndex < 0)
            return;

        btnOptions[selectedOptionIndex].interactable = true;
        optionAddValue = 0;
        optionTradeValue = 0;
        selectedOptionIndex = -1;
    }

}
