/*
 * Links a match kind to a float weight; Serializable lets Unity show and save it in the inspector.
 */
using System;

[Serializable]
public class MatchesTable
{
	public MatchType matchType;
	public float matchWeight;

	public MatchesTable(MatchType thisType, float weight)
	{
		matchType = thisType;
		matchWeight = weight;
	}

	public enum MatchType
	{
		Pair,
		ThreeOfAKind,
		TwoPairs,
		FullHouse,
		FourOfAKind,
		FiveOfAKind
		
	}
}
