/*
 * Picks the largest affordable lines and bet pair, updates both labels and submenus, and passes
 * the pair to GameController; clicks during a roll are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaxOption : MonoBehaviour
{
	public Text txtLines;
	public Text txtBet;
	public SubMenuOptions[] lineOptions;
	public SubMenuOptions[] betOptions;
	public SubMenus lineSubMenus;
	public SubMenus betSubMenus;
	private GameController gameController;

	void Start()
	{
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	public void SelectMaxLines()
	{
		if (!gameController.IsRolling)
		{
			// If nothing is affordable, the -1 and 0 defaults are passed to MaxLinesSelected
			// unchanged.
			int lineAmount = -1;
			int betAmount = 0;
			FindMaxLines(ref lineAmount, ref betAmount);
			if (lineAmount >= 0)
			{
				txtLines.text = lineOptions[lineAmount].amount.ToString();
				txtBet.text = betOptions[betAmount].amount.ToString();
				gameController.MaxLinesSelected(lineOptions[lineAmount].amount, betOptions[betAmount].amount);
				lineSubMenus.MaxOptionSelected(lineOptions[lineAmount].index);
				betSubMenus.MaxOptionSelected(betOptions[betAmount].index);
			}
			else gameController.MaxLinesSelected(lineAmount, betAmount);
		}
	}

	public void FindMaxLines(ref int lineIndex, ref int betIndex)
	{
		for (int i = lineOptions.Length - 1; i >= 0; i--)
		{
			for (int j = betOptions.Length - 1; j >= 0; j--)
			{
				if (lineOptions[i].amount * betOptions[j].amount <= gameController.PlayerMoney)
				{
					lineIndex = i;
					betIndex = j;
					return;
				}
			}
		}
	}
}
