/*
 * Runs one lines, bet or auto-roll submenu: the Animator bool "Up" opens and closes it, and while
 * no roll is running a chosen option goes to GameController. The chosen button is disabled to mark
 * the current choice, and the previous one is re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public enum SubmenuType
{
    Lines,
    Bet,
	AutoRoll
}
public class SubMenus : MonoBehaviour
{
	public SubmenuType submenuType;
	public Button[] submenuButtons;
	public Button btnOpenSubMenu;
	public Button btnMaxOption;
	private Animator anim;
	/// <summary>
	/// Mirrors the Animator's Up bool; change it only through ShowHideSubmenu.
	/// </summary>
	private bool isOpen = false;
	private Button previousButton;
	private GameController gameController;

	void Start()
	{
		anim = GetComponent<Animator>();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	public void ShowHideSubmenu()
	{
		isOpen = !isOpen;
		anim.SetBool("Up", isOpen);
	}

	public void SelectOption(SubMenuOptions option)
	{
		if (!gameController.IsRolling)
		{
			if (submenuType == SubmenuType.Lines)
			{
				btnOpenSubMenu.GetComponentInChildren<Text>().text = option.amount.ToString();
				gameController.SelectLines(option.amount);
			}
			else if (submenuType == SubmenuType.Bet)
			{
				btnOpenSubMenu.GetComponentInChildren<Text>().text = option.amount.ToString();
				gameController.SelectBet(option.amount);
			}
			else
			{
				// Auto-roll needs lines and bet chosen first and returns early, so its buttons are
				// never marked and the menu stays open.
				if (gameController.LinesBet > 0 && gameController.Bet > 0)
				{
					gameController.SelectAutoRollAmount(option.amount);
				}
				return;
			}
			submenuButtons[option.index].interactable = false;
			if (previousButton && previousButton != submenuButtons[option.index]) previousButton.interactable = true;
			previousButton = submenuButtons[option.index];
			if (isOpen) ShowHideSubmenu();
		}
	}

	public void MaxOptionSelected(int maxButtonIndex)
	{
		if (isOpen) ShowHideSubmenu();
		if (previousButton)
		{
			// If the max choice is already marked, nothing changes; labels are left to the caller.
			if (previousButton != submenuButtons[maxButtonIndex]) previousButton.interactable = true;
			else return;
		}
		submenuButtons[maxButtonIndex].interactable = false;
		previousButton = submenuButtons[maxButtonIndex];
	}

	public void LockSubmenuOptions()
	{
		if (isOpen) ShowHideSubmenu();
		// Either button may be unassigned; the checks skip it.
		if (btnOpenSubMenu) btnOpenSubMenu.interactable = false;
		if (btnMaxOption) btnMaxOption.interactable = false;

    }

	public void UnlockSubmenuOptions()
	{
		if (btnOpenSubMenu) btnOpenSubMenu.interactable = true;
		if (btnMaxOption) btnMaxOption.interactable = true;
	}
}
