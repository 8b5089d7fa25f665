/*
 * Per-button data a store sheet reads when its option is chosen.
 */
using UnityEngine;

public class OptionInfo : MonoBehaviour
{
    public int optionIndex;
    public int crystalTradeAmount;
    public int moneyTradeAmount;
    public StoreProductsID productID;

}
