/*
 * Checks the rule code without a scene or prefs: MatchFinder's pattern checks on a row of five
 * icon names, and Quicksort on floats and on transforms keyed by local y.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// A, B and C are Icon01 to Icon03; D is Icon05, which never completes a pair.
    /// </summary>
    [Theory]
    [InlineData("A A A A A", "5:A 4:A FH:- 2P:- 3:A 2:A")]
    [InlineData("B A A A A", "5:- 4:A FH:- 2P:- 3:A 2:A")]
    [InlineData("A A B B B", "5:- 4:- FH:A,B 2P:A,B 3:B 2:A")]
    [InlineData("A A B B C", "5:- 4:- FH:- 2P:A,B 3:- 2:A")]
    [InlineData("A A A B A", "5:- 4:- FH:- 2P:- 3:A 2:A")]
    [InlineData("D D C A A", "5:- 4:- FH:- 2P:- 3:- 2:A")]
    [InlineData("A B C A B", "5:- 4:- FH:- 2P:- 3:- 2:-")]
    public void MatchFinderFindsEachPattern(string line, string expected)
    {
        Dictionary<string, string> names = new Dictionary<string, string> { { "Icon01", "A" }, { "Icon02", "B" }, { "Icon03", "C" }, { "Icon05", "D" } };
        // Each letter is mapped back to its icon name; Found turns a hit into letters or a dash,
        // and the shared ref strings are read straight after each call.
        List<string> icons = line.Split(' ').Select(n => names.First(p => p.Value == n).Key).ToList();
        string one = string.Empty;
        string two = string.Empty;
        string Found(bool found, params string[] found_icons) => found ? string.Join(",", found_icons.Select(i => names[i])) : "-";
        // The rows show that only runs of neighbouring icons count: A A A B A gives three, not
        // four, of A, and A B C A B finds nothing.
        string result = "5:" + Found(MatchFinder.HasFiveOfAKind(icons, ref one), one)
            + " 4:" + Found(MatchFinder.HasFourOfAKind(icons, ref one), one)
            + " FH:" + Found(MatchFinder.HasFullHouse(icons, ref one, ref two), one, two)
            + " 2P:" + Found(MatchFinder.HasTwoPairs(icons, ref one, ref two), one, two)
            + " 3:" + Found(MatchFinder.HasThreeOfAKind(icons, ref one), one)
            + " 2:" + Found(MatchFinder.HasPair(icons, ref one), one);
        Assert.Equal(expected, result);
    }

    [Fact]
    public void QuicksortOrdersEqualKeys()
    {
        float[] values = { 3.0f, 1.0f, 3.0f, 2.0f, 1.0f, 3.0f };
        Quicksort.Sort(values, 0, values.Length - 1);
        Assert.Equal(new[] { 1.0f, 1.0f, 2.0f, 3.0f, 3.0f, 3.0f }, values);

        Transform[] rects = new[] { 300.0f, -150.0f, 300.0f, 0.0f }.Select(y =>
        {
            Transform rect = new GameObject("Rect").transform;
            rect.localPosition = new Vector3(0.0f, y);
            return rect;
        }).ToArray();
        // Transforms are ordered by their local y, with both equal 300 keys kept.
        Quicksort.Sort(rects, 0, rects.Length - 1);
        Assert.Equal(new[] { -150.0f, 0.0f, 300.0f, 300.0f }, rects.Select(r => r.localPosition.y));
        foreach (Transform rect in rects) Object.Destroy(rect.gameObject);
    }
}
