/*
 * Pairs an input field with a table index for RollSimulator's weight setters.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconWeightParameter : MonoBehaviour {

    public InputField myInputField;
    public int iconIndex;
}
