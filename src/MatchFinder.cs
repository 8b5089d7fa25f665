/*
 * Static tests on a row of icon names; each returns whether its pattern is present and writes the
 * matched icon or icons through ref parameters.
 */
using System.Collections.Generic;

public class MatchFinder
{
	public static bool HasFiveOfAKind(List<string> icons, ref string icon01)
	{
		icon01 = icons[0];
		// A lambda cannot capture a ref parameter, hence the local copy; only exactly five copies
		// of icons[0] pass.
		string baseIcon = icon01;
		int iconAmount = icons.FindAll(x => x == baseIcon).Count;
		return iconAmount == 5;
	}

	public static bool HasFourOfAKind(List<string> icons, ref string icon01)
	{
		icon01 = icons[0];
		int count = 1;
		for (int i = 1; i < icons.Count; i++)
		{
			if (icons[i] != icon01 && count < 4)
			{
				// A mismatch at index 1 restarts the run there and a later one before four fails,
				// so [B,A,A,A,A] passes with A.
				if (i > 1) return false;
				else
				{
					icon01 = icons[i];
					count = 1;
				}
			}
			else count++;
		}
		return true;
	}

	public static bool HasFullHouse(List<string> icons, ref string icon01, ref string icon02)
	{
		icon01 = icons[0];
		int count = 1;
		icon02 = string.Empty;
		int count2 = 0;
		for (int i = 1; i < icons.Count; i++)
		{
			// Both groups must be contiguous, the first starting at index 0, as in [A,A,B,B,B]
			// giving counts 2 and 3.
			if (icons[i] != icon01 && count < 2 && count2 == 0) return false;
			if (count2 > 0 && icons[i] != icon02) return false;
			if (icons[i] == icon01) count++;
			else if (count2 == 0)
			{
				icon02 = icons[i];
				count2++;
			}
			else if (icons[i] == icon02) count2++;
		}
		return (count == 2 && count2 == 3) || (count == 3 && count2 == 2);
	}

	public static bool HasTwoPairs(List<string> icons, ref string icon01, ref string icon02)
	{
		int count = 0;
		int count2 = 0;
		for (int i = 1; i < icons.Count; i++)
		{
			// Icon04, Icon05 and Icon06 never complete a pair here or in HasPair, yet they still
			// serve as icons[i - 1] on the next step.
			if (icons[i] == "Icon04" || icons[i] == "Icon05" || icons[i] == "Icon06") continue;
			if (icons[i] == icons[i - 1])
			{
				if (count == 0)
				{
					count = 2;
					icon01 = icons[i];
				}
				else
				{
					if (icons[i] == icon01) return false;
					else if (icons[i] == icon02) count2 = 2;
				}
			}
			else if (count > 0 && count2 == 0) icon02 = icons[i];
		}
		return count == 2 && count2 == 2;
	}

	public static bool HasThreeOfAKind(List<string> icons, ref string icon01)
	{
		icon01 = icons[0];
		int count = 1;
		for (int i = 1; i < icons.Count; i++)
		{
			// After a run reaches three, nothing changes it; [B,A,A,A,C] and [A,A,A,B,A] pass.
			if (icons[i] == icon01 && count < 3) count++;
			else if (count < 3)
			{
				icon01 = icons[i];
				count = 1;
			}
		}
		return count == 3;
	}

	public static bool HasPair(List<string> icons, ref string icon01)
	{
		icon01 = icons[0];
		for (int i = 1; i < icons.Count; i++)
		{
			if (icons[i] == "Icon04" || icons[i] == "Icon05" || icons[i] == "Icon06") continue;
			if (icons[i] == icons[i - 1])
			{
				icon01 = icons[i];
				return true;
			}
		}
		return false;
	}
}
