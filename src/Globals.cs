/*
 * Holds the slot game's tuning values as compile-time constants, plus static arrays that any code
 * can read and change at runtime. The icon weights and the cumulative icon chances are parallel
 * ten-entry arrays indexed by icon, so the two must always keep the same length and order. The
 * match table pairs each match type with a weight that rises from pair to five of a kind.
 */
using UnityEngine;

/// <summary>
/// Icon chances are cumulative and ascending up to 100, so an icon's own chance is its entry minus
/// the previous one: icon 0 gets 5%, icon 2 gets 23 − 13 = 10%, and icon 9 gets 100 − 98 = 2%. The
/// ad reset time works out to 24 × 60 × 60 = 86400 seconds, one day. isPopupOpen is static, so
/// every caller shares a single flag.
/// </summary>
public class Globals {
	#region Constants
	/// <summary>
	/// Max spin rotation per frame (°).
	/// </summary>
	public const float maxSpinSpeed = 30f;
	/// <summary>
	/// Time the lever needs to spin the icons (s).
	/// </summary>
	public const float spinTime = 2f;
	/// <summary>
	/// Time between auto rolls (s).
	/// </summary>
	public const float timeBetweenAutoRoll = 1f;
	/// <summary>
	/// Balancing multiplier for the income calculation.
	/// </summary>
	public const float incomeBalancing = 8f;
	/// <summary>
	/// Determines the income boost by paylines active.
	/// </summary>
	public const float incomeProgression = 0.5f;
	/// <summary>
	/// Determines the income weighting for every payline to enhance low paylines.
	/// </summary>
	public const float incomeWeightPerLine = 3;
	/// <summary>
	/// Amount of rolls the player needs to receive a crystal.
	/// </summary>
	public const int rollsToReceiveCrystal = 250;
	/// <summary>
	/// Value determines the amount of ads needed to be watched to receive additional gems.
	/// </summary>
	public const int adWatchingRoundAmount = 10;
	/// <summary>
	/// After that value in seconds the amount of watched ad is reset.
	/// </summary>
	public const float adResetTime = 24 * 60 * 60;
	#endregion

	/// <summary>
	/// Just a bool to disallow two popups at the same time.
	/// </summary>
	public static bool isPopupOpen = false;

	/// <summary>
	/// Array to hold the weighting for every icon - the index is the icon, the value its weight.
	/// </summary>
	public static float[] iconsWeight = { 
		0.8f,
		0.6f,
		0.3f,
		0.25f,
		0.15f,
		0.25f,
		0.3f,
		0.6f,
		0.8f,
		1.1f
	};

	/// <summary>
	/// Array to hold the chance for every icon to occur - values are [0..100%].
	/// </summary>
	public static int[] iconsProbabilityChance = { 
		5,
		13,
		23,
		39,
		59,
		75,
		85,
		93,
		98,
		100
	};

	/// <summary>
	/// Specifies the weighting for the certain matches happening.
	/// </summary>
	public static MatchesTable[] matchesTable = {
		new MatchesTable(MatchesTable.MatchType.Pair, 0.16f),
		new MatchesTable(MatchesTable.MatchType.ThreeOfAKind, 0.32f),
		new MatchesTable(MatchesTable.MatchType.TwoPairs, 0.64f),
		new MatchesTable(MatchesTable.MatchType.FullHouse, 1.5f),
		new MatchesTable(MatchesTable.MatchType.FourOfAKind, 3f),
		new MatchesTable(MatchesTable.MatchType.FiveOfAKind, 5f)
	};
}
