/*
 * index selects the button in SubMenus.submenuButtons; amount is the value sent to GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubMenuOptions : MonoBehaviour
{
	public int index;
	public int amount;
}
