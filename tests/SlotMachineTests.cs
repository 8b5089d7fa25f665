/*
 * Drives the level scenes: choosing lines and bet in their popups, spinning, paying wins, auto
 * roll, the crystal bar, returning to the menu and the options popup. ForceIcon(0) makes every
 * reel stop with Icon01 in the middle row, so each spin's result is known, and WaitFor polls the
 * shown state because reels and effects take time. Unsaved money starts at 3.000.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SlotMachineTests : Play
{
    string StartLevel(string level = "Level1")
    {
        Host.Start(level);
        return Run("wait 1", "show");
    }

    string Choose(int lines, int bet)
    {
        return Run("tap LinesButton", "tap Lines" + lines, "tap BetButton", "tap Bet" + bet, "show");
    }

    /// <summary>
    /// Plays on in half seconds until show tells the text, for a minute at most.
    /// </summary>
    string WaitFor(string text)
    {
        // After 120 waits it returns the last state anyway, so the caller's assertion reports the
        // text that never came.
        for (int i = 0; i < 120 && !Host.Show().Contains(text); i++) Run("wait 0.5");
        return Host.Show();
    }

    [Fact]
    public void LevelStartLoadsMoneyAndThisLevelsRolls()
    {
        PlayerPrefs.SetFloat("Money", 5000.0f);
        PlayerPrefs.SetInt("Level1Rolls", 5);
        PlayerPrefs.SetInt("Level2Rolls", 125);
        Host.Start("Level2");
        Assert.Contains("fade: ", Host.Show());
        string shown = Run("wait 1", "show");
        Assert.DoesNotContain("fade: ", shown);
        Assert.Contains("MoneyText: 5.000", shown);
        // 125 saved rolls give a half-full bar, so it fills at 250; Level1Rolls is not read in
        // Level2.
        Assert.Contains("crystal bar: 0.500", shown);
    }

    [Fact]
    public void LinesLightAndMarkTheChosenOption()
    {
        StartLevel();
        Assert.Contains("lit lines: Line1 Line2 Line3 Line4 Line5\n", Run("tap LinesButton", "tap Lines5", "show"));
        string shown = Run("tap LinesButton", "tap Lines3", "show");
        Assert.Contains("lit lines: Line1 Line2 Line3\n", shown);
        Assert.Contains("LinesAmount: 3", shown);
        Assert.True(Get<Button>("Lines5").interactable);
        // The chosen option's button is disabled and the one chosen before is enabled again.
        Assert.False(Get<Button>("Lines3").interactable);
    }

    [Fact]
    public void BetShowsLinesTimesBet()
    {
        StartLevel();
        string shown = Choose(5, 10);
        // 5 lines at 10 each show a stake of 50.
        Assert.Contains("BetText: Bet: $ 50 |", shown);
        Assert.Contains("BetAmount: 10", shown);
        Assert.False(Get<Button>("Bet10").interactable);
    }

    [Fact]
    public void MaxBetPicksTheLargestAffordableStake()
    {
        PlayerPrefs.SetFloat("Money", 500.0f);
        StartLevel();
        string shown = Run("tap MaxButton", "show");
        // From 500 the max button picks 11 lines at 25, a stake of 275.
        Assert.Contains("BetText: Bet: $ 275 |", shown);
        Assert.Contains("LinesAmount: 11 | BetAmount: 25", shown);
        Assert.False(Get<Button>("Lines11").interactable || Get<Button>("Bet25").interactable);
    }

    [Fact]
    public void SpinTakesTheStakeAndPaysTheLine()
    {
        ForceIcon(0);
        StartLevel();
        Assert.Contains("MoneyText: 3.000 |", Run("tap RollButton", "show"));
        Choose(1, 10);
        string shown = Run("tap RollButton", "show");
        // One line at 10 takes 10 at once, and the roll, menu and max buttons stay off while the
        // reels turn.
        Assert.Contains("MoneyText: 2.990 |", shown);
        Assert.Contains("RollButton (off), MenuButton (off), MaxButton (off)", shown);

        shown = WaitFor("Won: ");
        Assert.Contains("reels: Icon01 Icon01 Icon01 Icon01 Icon01\n", shown);
        // Five Icon01 on one line pay 1.020 for a stake of 10, so 2.990 becomes 4.010, saved to
        // prefs right away, with the top win sound and MegaWin.
        Assert.Contains("WinText: Won: $ 1.020 | MoneyText: 4.010 |", shown);
        Assert.Contains("effects: MegaWin", shown);
        Assert.True(Get<AudioSource>("WinAudio4").isPlaying);
        Assert.Equal(4010.0f, PlayerPrefs.GetFloat("Money"));
        Assert.True(Get<SequenceFX>("GameController").ShowEffect);

        shown = Run("wait 3.5", "show");
        Assert.Contains("controls: RollButton, MenuButton, MaxButton", shown);
        Assert.Contains("effects: \n", shown);
    }

    [Fact]
    public void EveryBetLineReadsItsOwnIcons()
    {
        // Middle row Icon01 on every reel; top and bottom rows as below.
        string[] top = { "Icon10", "Icon10", "Icon10", "Icon10", "Icon03" };
        string[] bottom = { "Icon07", "Icon07", "Icon08", "Icon08", "Icon08" };
        ForceIcon(0);
        StartLevel();
        SlotColumn[] slots = Get<GameController>("GameController").slots;
        for (int c = 0; c < slots.Length; c++)
        {
            // Names the first three rects bottom, middle and top, then the seven other icon names,
            // so each column still holds all ten.
            string[] strip = new[] { bottom[c], "Icon01", top[c] }.Concat(Enumerable.Range(1, 10).Select(i => "Icon" + i.ToString("00")).Except(new[] { bottom[c], "Icon01", top[c] })).ToArray();
            for (int k = 0; k < strip.Length; k++) slots[c].iconsRects[k].name = strip[k];
        }
        Choose(11, 1);
        Run("tap RollButton");
        // Line 1 five Icon01 162, line 2 four Icon10 134, line 3 full house of Icon08 36, line 10
        // two pairs with Icon10 29, line 11 a pair of Icon07 2, lines 4 to 9 nothing.
        string shown = WaitFor("Won: ");
        Assert.Contains("reels: Icon10 Icon10 Icon10 Icon10 Icon03\n", shown);
        // 162 + 134 + 36 + 29 + 2 = 363.
        Assert.Contains("WinText: Won: $ 363 |", shown);
        // Samples the lit lines every 0.1 s for 12 s; only the five winning lines ever light.
        string lit = string.Concat(Enumerable.Range(0, 120).Select(i => Run("wait 0.1", "show").Split('\n').Single(l => l.StartsWith("lit lines:")) + ";"));
        Assert.Equal(new[] { "Line1", "Line2", "Line3", "Line10", "Line11" }, lit.Replace("lit lines:", "").Split(new[] { ' ', ';' }, System.StringSplitOptions.RemoveEmptyEntries).Distinct());
    }

    [Theory]
    [InlineData(0.05f, 0, "", "Won: $ 10 |")]
    [InlineData(0.07f, 1, "", "Won: $ 14 |")]
    [InlineData(0.08f, 2, "BigWin", "Won: $ 16 |")]
    public void WinTiersFollowTheIncomeOverTheStake(float fiveOfAKindWeight, int tier, string effect, string won)
    {
        ForceIcon(0);
        // Changing only the five-of-a-kind weight scales the pay on a stake of 10: 0.05 pays 10,
        // 0.07 pays 14 and 0.08 pays 16, raising the tier from 0 to 2; exactly one win sound, the
        // tier's, plays.
        Globals.matchesTable[5].matchWeight = fiveOfAKindWeight;
        StartLevel();
        Choose(1, 10);
        Run("tap RollButton");
        string shown = WaitFor("Won: ");
        Assert.Contains(won, shown);
        Assert.Contains("effects: " + effect + "\n", shown);
        Assert.Equal(tier, Enumerable.Range(0, 5).Single(i => Get<AudioSource>("WinAudio" + i).isPlaying));
    }

    [Fact]
    public void AutoRollSpinsUntilDoneOrCancelled()
    {
        ForceIcon(0);
        StartLevel();
        Choose(1, 1);
        string shown = Run("tap AutoRollButton", "tap Auto5", "show");
        Assert.Contains("AutoRollInfo: 5 auto spins", shown);
        Assert.Contains("auto roll panel: in", shown);
        Assert.Contains("4 auto spins", WaitFor("4 auto spins"));
        Assert.Contains("AutoRollInfo: 1 auto spin\n", WaitFor("1 auto spin\n"));
        shown = WaitFor("auto roll panel: out");
        // Each spin at 1 pays 102, a net 101, so five spins take 3.000 to 3.505.
        Assert.Contains("MoneyText: 3.505 |", shown);

        Run("tap AutoRollButton", "tap Auto5", "tap CancelAutoRoll");
        Assert.Contains("auto roll panel: out", Run("show"));
        WaitFor("controls: RollButton,");
        // Cancelling right after starting still lets one spin finish: 3.606.
        Assert.Contains("MoneyText: 3.606 |", Run("wait 2", "show"));

        Run("tap AutoRollButton", "tap Auto5");
        WaitFor("4 auto spins");
        shown = Run("tap CancelAutoRoll", "wait 2", "show");
        // Cancelling once 4 spins remain also ends after just that one spin: 3.707.
        Assert.Contains("MoneyText: 3.707 |", shown);
        Assert.Contains("controls: RollButton, MenuButton, MaxButton", shown);
    }

    [Fact]
    public void AutoRollAndSpinAreRefusedWithoutAStakeOrTheMoneyForIt()
    {
        PlayerPrefs.SetFloat("Money", 5.0f);
        StartLevel();
        Assert.Contains("auto roll panel: out", Run("tap AutoRollButton", "tap Auto5", "show"));
        Choose(1, 10);
        string shown = Run("tap Auto5", "tap RollButton", "show");
        // With 5 money, a stake of 10 is refused for both auto roll and a single roll, and money
        // stays at 5.
        Assert.Contains("auto roll panel: out", shown);
        Assert.Contains("MoneyText: 5 |", shown);
    }

    [Fact]
    public void AutoRollFallsBackToTheLargestAffordableStakeThenEnds()
    {
        ForceIcon(0);
        foreach (MatchesTable match in Globals.matchesTable) match.matchWeight = 0.0f;
        PlayerPrefs.SetFloat("Money", 40.0f);
        StartLevel();
        Choose(3, 10);
        Run("tap AutoRollButton", "tap Auto5", "wait 1");
        // From 40, 3 lines at 10 leave 10; the stake then drops to 9 lines at 1, leaving 1, then
        // to 1 at 1, leaving 0, and the auto roll ends with 2 spins left.
        Assert.Contains("LinesAmount: 9 | BetAmount: 1", WaitFor("BetAmount: 1 "));
        string shown = WaitFor("auto roll panel: out");
        Assert.Contains("BetText: Bet: $ 1 |", shown);
        Assert.Contains("MoneyText: 0 |", shown);
        Assert.Contains("AutoRollInfo: 2 auto spins", shown);
        Assert.Contains("controls: RollButton, MenuButton, MaxButton", WaitFor("controls: RollButton, MenuButton"));
    }

    [Fact]
    public void TheCrystalBarsLastRollGivesACrystal()
    {
        ForceIcon(0);
        PlayerPrefs.SetInt("Level1Rolls", 249);
        StartLevel();
        Choose(1, 1);
        Run("tap RollButton");
        string shown = WaitFor("CrystalReward");
        // 249 saved rolls plus this one fill the bar: it resets to 0, a crystal is saved, and the
        // reward shows before the win.
        Assert.Contains("crystal bar: 0.000", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("Crystals"));
        Assert.DoesNotContain("Won: ", shown);
        // 3.000 - 1 + 102 = 3.101.
        Assert.Contains("Won: $ 102 | MoneyText: 3.101 |", WaitFor("Won: $ 102"));
        Assert.DoesNotContain("CrystalReward", Run("wait 5", "show"));
        // Only this level's roll count is saved; Level2Rolls stays unset.
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Rolls"));
        Assert.False(PlayerPrefs.HasKey("Level2Rolls"));
        Assert.Contains("Analytics: Crystal Reward", Printed);
    }

    [Fact]
    public void MenuButtonReturnsToTheMenuWithTheNewBalance()
    {
        ForceIcon(0);
        StartLevel();
        Choose(1, 1);
        Run("tap RollButton");
        WaitFor("controls: RollButton, MenuButton");
        string shown = Run("tap MenuButton", "wait 1", "show");
        Assert.Contains("scene: Menu", shown);
        // The balance after one winning spin at 1 carries over to the menu.
        Assert.Contains("Money: 3.101 |", shown);
    }

    [Fact]
    public void EscapeOpensTheOptionsPopup()
    {
        StartLevel();
        // Sound is set on first so that one tap shows the SoundOff sprite.
        SoundManager.ChangeAudioState(AudioStates.AudioOn);
        string shown = Run("key Escape", "tap SoundButton", "show");
        Assert.Contains("popups: OptionsPopup", shown);
        Assert.Contains("SoundButton, OptionsClose", shown);
        Assert.Contains("sound button: SoundOff", shown);
        Assert.DoesNotContain("Exception", shown);
        Assert.Contains("popups: \n", Run("tap OptionsClose", "show"));
    }
}
