/*
 * Tags a reel symbol with one of ten kinds; inside Icon, the nested IconType hides the top-level
 * enum of the same name.
 */
using UnityEngine;

public enum IconType
{
	Icon01,
	Icon02,
	Icon03,
	Icon04,
	Icon05,
	Icon06,
	Icon07,
	Icon08,
	Icon09,
	Icon10
}
public class Icon : MonoBehaviour
{
	public IconType iconType;

	public enum IconType
	{
		Icon01,
		Icon02,
		Icon03,
		Icon04,
		Icon05,
		Icon06,
		Icon07,
		Icon08,
		Icon09,
		Icon10
	}
}
