/*
 * Holds static popup texts: an unlock prompt and two not-enough-funds warnings.
 */
using UnityEngine;

public class PopUpMessages : MonoBehaviour
{
    public static string msgUnlockLevel = "This slot machine is locked.\nDo you want to unlock it for:"; 
    
    public static string msgNotEnoughCrystal = "You don't have enough crystals."; 
    public static string msgNotEnoughMoney = "You don't have enough money.";
}
