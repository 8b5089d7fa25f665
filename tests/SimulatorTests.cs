/*
 * Drives the simulator scene by typing into fields, toggling options and pressing its buttons,
 * then reads the printed report and graph. Typed icon and match weights are written into Globals,
 * which Play restores after each test, and ForceIcon fixes every reel's middle row.
 */
using System.Linq;
using Xunit;

public class SimulatorTests : Play
{
    string StartSimulator(params string[] commands)
    {
        Host.Start("Simulator");
        return Run(commands.Append("show").ToArray());
    }

    [Fact]
    public void ParametersReachTheSimulationAndBadTextThrows()
    {
        // The unparsable abc prints a FormatException, but the later 3 is used: 3 lines at 2 for
        // 50 spins loses 300, and an income weight of 0 pays nothing. Field numbers are 1-based,
        // so IconWeight10 sets index 9.
        string shown = StartSimulator("type LinesField abc", "type LinesField 3", "type BetField 2", "type IterationsField 50", "type IconWeight10 2", "type MatchWeight1 0.5", "type IncomeWeightPerLine 0", "tap SimulateButton");
        Assert.Contains("FormatException: ", shown);
        Assert.Contains("Lines bet: 3  Interações: 50 Total income: 0 Total loss: 300 Turns won: 0 Turns lost: 50 |", shown);
        Assert.Equal(2.0f, Globals.iconsWeight[9]);
        Assert.Equal(0.5f, Globals.matchesTable[0].matchWeight);

        shown = Run("type IncomeWeightPerLine 12", "type IncomeBalancing 0", "type IncomeProgression 0", "tap SimulateButton", "show");
        Assert.Contains("Total income: 0 ", shown);
        // With a budget of 100 and the limit on, 6-unit spins run until 16 of them have cost 96
        // and 4 is left, too little for another.
        Assert.Contains("Interações: 16 Total income: 0 Total loss: 96 Turns won: 0 Turns lost: 16  Caixa final: 4 |", Run("type BudgetField 100", "tap LimitToggle", "tap SimulateButton", "show"));
    }

    [Fact]
    public void SimulationReportsIncomeMatchesAndCentreIcons()
    {
        ForceIcon(0);
        // With Icon01 everywhere each of the 1000 default spins is five of a kind: one line at 1
        // loses 1000 and earns 408 a spin.
        string shown = StartSimulator("type LinesField 1", "tap SimulateButton");
        Assert.Contains("Lines bet: 1  Interações: 1000 Total income: 408000 Total loss: 1000 Turns won: 1000 Turns lost: 0 |", shown);
        Assert.Contains("Par: 0 vezes Trinca: 0 vezes DoisPares: 0 vezes FullHouse: 0 vezes Quadra: 0 vezes Quina: 1000 vezes", shown);
        Assert.Contains("Icone 1: 100 % Icone 2: 0 %", shown);
    }

    [Fact]
    public void MoneyLimitStopsARunAndMaxBetStretchesIt()
    {
        ForceIcon(0);
        Host.Start("Simulator");
        for (int i = 1; i <= 6; i++) Run("type MatchWeight" + i + " 0");
        // All match weights are 0, so nothing is won: 9 spins at 10 leave 10 of the 100 and the
        // run stops; with max bet on it goes on to 11 spins and ends at 0.
        string shown = Run("type LinesField 1", "type BetField 10", "type BudgetField 100", "tap LimitToggle", "tap SimulateButton", "show");
        Assert.Contains("Interações: 9 ", shown);
        Assert.Contains("Caixa final: 10 |", shown);
        shown = Run("tap MaxBetToggle", "tap SimulateButton", "show");
        Assert.Contains("Lines bet: 1  Interações: 11 Total income: 0 Total loss: 110 ", shown);
        Assert.Contains("Caixa final: 0 |", shown);
    }

    [Fact]
    public void MultiSimulationPlotsOnePointARun()
    {
        Assert.Contains("graph: 9 segments", StartSimulator("type RunsField 4", "tap MultiSimButton"));
        // A run count that is not a number still plots a graph.
        Assert.Contains("graph: 27 segments", Run("type RunsField x", "tap MultiSimButton", "show"));

        ForceIcon(0);
        for (int i = 1; i <= 6; i++) Run("type MatchWeight" + i + " 0");
        // Each run lowers 3 × 10 to 9 × 1 for its last spin; the next run starts again from 3 × 10.
        Assert.Contains("Caixa final: 1 |", Run("type LinesField 3", "type BetField 10", "type BudgetField 100", "type IterationsField 4", "tap LimitToggle", "tap MaxBetToggle", "type RunsField 2", "tap MultiSimButton", "show"));
    }

    [Fact]
    public void GraphSortsSwitchesAndCloses()
    {
        string shown = StartSimulator("type IterationsField 200", "type BudgetField 50", "tap LimitToggle", "type RunsField 6", "tap MultiSimButton");
        Assert.Contains("GraphMax: 200 | GraphYTitle: Iterações", shown);
        // Sorting orders the bars by height and then disables itself; the first graph's Previous
        // button is off.
        double[] heights = Heights(Run("tap SortButton", "show"));
        Assert.Equal(heights.OrderBy(h => h), heights);
        Assert.Contains("SortButton (off), NextButton, PreviousButton (off)", Run("show"));

        shown = Run("tap NextButton", "show");
        Assert.Contains("GraphYTitle: Dinheiro máximo", shown);
        Assert.Equal(Heights(shown).OrderBy(h => h), Heights(shown));
        Assert.Contains("GraphYTitle: Iterações", Run("tap PreviousButton", "show"));
        Assert.DoesNotContain("graph: ", Run("tap CloseGraph", "show"));
    }

    static double[] Heights(string shown)
    {
        // Takes the numbers after heights on the single graph line; double.Parse follows the
        // current culture.
        return shown.Split('\n').Single(l => l.StartsWith("graph: ")).Split("heights ")[1].Split(' ').Select(double.Parse).ToArray();
    }
}
