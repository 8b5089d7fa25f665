/*
 * Runs a repeated slot-spin simulation and reports the outcome as text and graph data. Simulate
 * resets the counters. On each spin it picks one icon per column by weighted roll and fills that
 * column's three visible rows from its icon strip. CheckSequences then scores every bet line
 * against shared payout tables and updates the totals that PrintRollInfo writes out.
 * MultiSimulation repeats Simulate and hands each run's spin count and final money to Graph. Icon
 * and match weights are written into shared Globals tables, so a change affects every later run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RollSimulator : MonoBehaviour {

    public float playerMoney;
    public int maxIterations;
    public int linesBet;
    public int bet;

    public int[] lineOptions;
    public int[] betOptions;

    public Text txtOutput01;
    public Text txtOutput02;
    public Text txtOutput03;

    public ColumnsSimulation[] columns;
    public Graph graph;

    /// <summary>
    /// When on, each spin's net result changes actualPlayerMoney, and a run stops or re-bets once
    /// money no longer exceeds the stake.
    /// </summary>
    bool limitByPlayerMoney = false;
    /// <summary>
    /// When on, a run that can't afford its stake switches to an affordable line and bet pair
    /// instead of stopping.
    /// </summary>
    bool calculateMaxBet = false;

    float totalMoneyWon = 0;
    float totalMoneyLoss = 0;
    int moneyTimesWon = 0;
    int moneyTimesLost = 0;

    int actualIteration = 0;
    float actualPlayerMoney = 0;
    /// <summary>
    /// Lines and bet from the scene or the last setter calls, restored at the start of each run and
    /// when the affordable-bet search finds nothing.
    /// </summary>
    int previousLines = 0;
    int previousBets = 0;

    /// <summary>
    /// Counts per match type: index 0 is a pair and 5 is five of a kind, the same order as
    /// MatchesOutput and the matchesTable rows.
    /// </summary>
    int[] matchesDone = new int[6];
    /// <summary>
    /// How often each of the ten icons was rolled as a column's centre icon.
    /// </summary>
    int[] iconsSelected = new int[10];

    //For income equation
    float incomeBalancing = 8f;
    float incomeProgression = 0.5f;
    float incomeWeightPerLine = 12f;

    // Use this for initialization
    void Start() {
        previousLines = linesBet;
        previousBets = bet;
        SetInitialPosition();
    }

    void SetInitialPosition()
    {
        // Shuffles Icon01 to Icon10 onto each strip with no repeats; the loop starts at 1, so
        // column 0 keeps the order set in the Inspector.
        for(int i = 1; i < columns.Length; i++)
        {
            List<int> numbers = new List<int>() {1, 2, 3, 4, 5, 6, 7, 8, 9, 10};
            for(int j = 0; j < 10; j++)
            {
                int randNumIndex = Random.Range(0, numbers.Count);
                // Only 10 gets no leading zero, so names follow the Icon01 to Icon10 format.
                columns[i].iconsPosition[j] = numbers[randNumIndex] == 10 ? "Icon" + numbers[randNumIndex] : "Icon0" + numbers[randNumIndex];
                numbers.RemoveAt(randNumIndex);
            }
        }
    }

    void Reset()
    {
        totalMoneyWon = 0;
        totalMoneyLoss = 0;
        moneyTimesWon = 0;
        moneyTimesLost = 0;
        actualIteration = 0;
        // Each run starts from the chosen stake, also after a run lowered it to an affordable one.
        linesBet = previousLines;
        bet = previousBets;

        actualPlayerMoney = playerMoney;
        for (int i = 0; i < matchesDone.Length; i++) {
            matchesDone[i] = 0;
        }
        for (int i = 0; i < iconsSelected.Length; i++) {
            iconsSelected[i] = 0;
        }
    }

    /// <summary>
    /// Parses the run count from the field; when parsing throws, 10 runs are used.
    /// </summary>
    public void MultiSimulation(InputField amount)
    {
        int totalSimulations = 10;
        bool parseFailed = false;
        try
        {
            int.Parse(amount.text);
        }
        catch (System.Exception)
        {
            parseFailed = true;
        }
        if (!parseFailed)
        {
            totalSimulations = int.Parse(amount.text);
        }

        float[] iterations = new float[totalSimulations];
        float[] iterationsFinalBudget = new float[totalSimulations];
        float maxBudget = 0f;

        for (int i = 0; i < totalSimulations; i++)
        {
            Simulate();
            // Each run's spin count and money left become one point on each graph, and maxBudget
            // becomes the top of the budget axis.
            iterations[i] = actualIteration;
            iterationsFinalBudget[i] = actualPlayerMoney;
            if (actualPlayerMoney > maxBudget)
            {
                maxBudget = actualPlayerMoney;
            }
        }
        // PlotGraph goes first, because the budget points take their spacing from the iteration
        // array.
        graph.PlotGraph(iterations, maxIterations);
        graph.SetFinalBudgetGraphValues(iterationsFinalBudget, maxBudget);
    }

    public void Simulate()
    {
        Reset();
        for (int i = 0; i < maxIterations; i++) {
            if (limitByPlayerMoney) {
                // The stake is lines times bet; money equal to the stake already meets this check,
                // e.g. 10 left with 5 lines at 2 each.
                if (actualPlayerMoney <= bet * linesBet) {
                    if (calculateMaxBet) {
                        FindMaxLines();
                        // -1 means no pair fits, so the setters' values are restored for the next
                        // run and this run ends.
                        if (linesBet < 0) {
                            linesBet = previousLines;
                            bet = previousBets;
                            break;
                        }
                    } else {
                        break;
                    }
                }
            }

            // Set before the spin, so the count includes the spin being played.
            actualIteration = i + 1;
            for (int j = 0; j < columns.Length; j++) {
                RandomizeColumnIcons(j);
            }
            CheckSequences();
        }

        PrintRollInfo();
    }

    void RandomizeColumnIcons(int columnIndex)
    {
        // Random.Range with int arguments excludes the maximum, so the roll is 1 to 100.
        float randChance = Random.Range(1, 101);
        string givenIcon = string.Empty;

        // Thresholds are checked in order, and the first one at or above the roll picks icon i;
        // with thresholds 20, 50 and 100, a roll of 35 picks the second icon. If no threshold is
        // reached, the column keeps last spin's icons and nothing is counted.
        for (int i = 0; i < Globals.iconsProbabilityChance.Length; i ++) {
            if(randChance <= Globals.iconsProbabilityChance[i]) {
                givenIcon = (i >= Globals.iconsProbabilityChance.Length - 1) ? "Icon" + (i + 1) : "Icon0" + (i + 1);
                // The rolled icon always lands in the centre row, so these are centre-row
                // frequencies.
                FindIconSelectionProbability(givenIcon);

                for ( int j = 0; j < columns[columnIndex].iconsPosition.Length; j++) {
                    if (columns[columnIndex].iconsPosition[j] == givenIcon) {
                        // The strip wraps: an icon at index 0 shows the last strip entry above it,
                        // and one at the last index shows the first entry below it.
                        int aboveIconIndex = (j - 1 < 0) ? columns[columnIndex].iconsPosition.Length - 1 : j - 1;
                        int belowIconIndex = (j + 1 >= columns[columnIndex].iconsPosition.Length) ? 0 : j + 1;
                        columns[columnIndex].finalIcons[0] = columns[columnIndex].iconsPosition[aboveIconIndex];
                        columns[columnIndex].finalIcons[1] = columns[columnIndex].iconsPosition[j];
                        columns[columnIndex].finalIcons[2] = columns[columnIndex].iconsPosition[belowIconIndex];
                        break;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Maps an icon name to its counter slot and ignores any other name.
    /// </summary>
    private void FindIconSelectionProbability(string iconName) {
        switch (iconName) {
            case "Icon01":
                iconsSelected[0]++;
                break;
            case "Icon02":
                iconsSelected[1]++;
                break;
            case "Icon03":
                iconsSelected[2]++;
                break;
            case "Icon04":
                iconsSelected[3]++;
                break;
            case "Icon05":
                iconsSelected[4]++;
                break;
            case "Icon06":
                iconsSelected[5]++;
                break;
            case "Icon07":
                iconsSelected[6]++;
                break;
            case "Icon08":
                iconsSelected[7]++;
                break;
            case "Icon09":
                iconsSelected[8]++;
                break;
            case "Icon10":
                iconsSelected[9]++;
                break;
        }
    }

    void CheckSequences()
    {
        List<string> myList = new List<string>();
        string icon01 = string.Empty;
        string icon02 = string.Empty;
        float icon01_weight = 0f;
        float icon02_weight = 0f;
        float matchWeight = 0f;
        float moneyWon = 0f;

        //balancing + linesBet *progression
        float totalIncome = incomeWeightPerLine / linesBet * (incomeBalancing + linesBet * incomeProgression);

        for (int i = 0; i < linesBet; i++) {
            FindLineIcons(ref myList, i);
            // Checks run from the best match to the worst and stop at the first hit, so each line
            // scores at most one match type.
            if (MatchFinder.HasFiveOfAKind(myList, ref icon01))
            {
                icon01_weight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), icon01)];
                matchWeight = Globals.matchesTable[5].matchWeight;
                matchesDone[5]++;
            } else if (MatchFinder.HasFourOfAKind(myList, ref icon01)) {
                icon01_weight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), icon01)];
                matchWeight = Globals.matchesTable[4].matchWeight;
                matchesDone[4]++;
            } else if (MatchFinder.HasFullHouse(myList, ref icon01, ref icon02)){
                // A full house pays with the weight of the icon that appears more than twice.
                if(myList.FindAll(x => x == icon01).Count > 2)
                {
                    icon01_weight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), icon01)];
                }
                else {
                    icon01_weight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), icon02)];
                }
                matchWeight = Globals.matchesTable[3].matchWeight;
                matchesDone[3]++;
            } else if (MatchFinder.HasTwoPairs(myList, ref icon01, ref icon02)) {
                icon01_weight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), icon01)];
                icon02_weight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), icon02)];
                // Two pairs pay with the heavier of the two icon weights.
                icon01_weight = (icon01_weight > icon02_weight) ? icon01_weight : icon02_weight;
                matchWeight = Globals.matchesTable[2].matchWeight;
                matchesDone[2]++;
            } else if (MatchFinder.HasThreeOfAKind(myList, ref icon01)) {
                icon01_weight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), icon01)];
                matchWeight = Globals.matchesTable[1].matchWeight;
                matchesDone[1]++;
            } else if (MatchFinder.HasPair(myList, ref icon01)) {
                icon01_weight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), icon01)];
                matchWeight = Globals.matchesTable[0].matchWeight;
                matchesDone[0]++;
            }

            if (matchWeight > 0) {
                // The whole stake is multiplied, not a per-line bet: bet 2, 5 lines, match weight
                // 3, icon weight 0.5 and income 25.2 pay 10 × 3 × 0.5 × 25.2 = 378 for this line.
                moneyWon += bet * linesBet * matchWeight * icon01_weight * totalIncome;
                totalMoneyWon += bet * linesBet * matchWeight * icon01_weight * totalIncome;
                // Reset so that a later line with no match pays nothing; every branch that sets
                // matchWeight also sets icon01_weight.
                matchWeight = 0;
            }
        }

        if (limitByPlayerMoney) {
            actualPlayerMoney += (moneyWon - (bet * linesBet));
        }

        // Breaking even counts as a won turn.
        if (moneyWon - (bet * linesBet) >= 0)
        {
            moneyTimesWon++;
        } else {
            moneyTimesLost++;
        }
    }

    void FindLineIcons(ref List<string> args, int lineReference)
    {
        args.Clear();
        switch (lineReference)
        {
            case 0:
                for (int i = 0; i < columns.Length; i++)
                {
                    args.Add(columns[i].finalIcons[1]);
                }
                break;
            case 1:
                for (int i = 0; i < columns.Length; i++)
                {
                    args.Add(columns[i].finalIcons[0]);
                }
                break;
            case 2:
                for (int i = 0; i < columns.Length; i++)
                {
                    args.Add(columns[i].finalIcons[2]);
                }
                break;
            case 3:
                args.Add(columns[0].finalIcons[0]);
                args.Add(columns[1].finalIcons[1]);
                args.Add(columns[2].finalIcons[2]);
                args.Add(columns[3].finalIcons[1]);
                args.Add(columns[4].finalIcons[0]);
                break;
            case 4:
                args.Add(columns[0].finalIcons[2]);
                args.Add(columns[1].finalIcons[1]);
                args.Add(columns[2].finalIcons[0]);
                args.Add(columns[3].finalIcons[1]);
                args.Add(columns[4].finalIcons[2]);
                break;
            case 5:
                for (int i = 0; i < columns.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        args.Add(columns[i].finalIcons[1]);
                    }
                    else
                    {
                        args.Add(columns[i].finalIcons[2]);
                    }
                }
                break;
            case 6:
                for (int i = 0; i < columns.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        args.Add(columns[i].finalIcons[1]);
                    }
                    else
                    {
                        args.Add(columns[i].finalIcons[0]);
                    }
                }
                break;
            case 7:
                for (int i = 0; i < columns.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        args.Add(columns[i].finalIcons[2]);
                    }
                    else
                    {
                        args.Add(columns[i].finalIcons[1]);
                    }
                }
                break;
            case 8:
                for (int i = 0; i < columns.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        args.Add(columns[i].finalIcons[0]);
                    }
                    else
                    {
                        args.Add(columns[i].finalIcons[1]);
                    }
                }
                break;
            case 9:
                args.Add(columns[0].finalIcons[0]);
                args.Add(columns[1].finalIcons[0]);
                args.Add(columns[2].finalIcons[1]);
                args.Add(columns[3].finalIcons[2]);
                args.Add(columns[4].finalIcons[2]);
                break;
            case 10:
                args.Add(columns[0].finalIcons[2]);
                args.Add(columns[1].finalIcons[2]);
                args.Add(columns[2].finalIcons[1]);
                args.Add(columns[3].finalIcons[0]);
                args.Add(columns[4].finalIcons[0]);
                break;
        }
    }

    void FindMaxLines()
    {
        linesBet = -1;
        for (int i = lineOptions.Length - 1; i >= 0; i--) {
            for (int j = betOptions.Length - 1; j >= 0; j--) {
                if (lineOptions[i] * betOptions[j] <= actualPlayerMoney) {
                    linesBet = lineOptions[i];
                    bet = betOptions[j];
                    return;
                }
            }
        }
    }

    void PrintRollInfo()
    {
        // The stake in force at the end times spins played, e.g. 5 lines × 2 × 100 spins = 1000.
        totalMoneyLoss = (bet * linesBet) * actualIteration;
        string myOut = "Lines bet: " + linesBet + "\n\nInterações: " + actualIteration + "\nTotal income: " + Mathf.Round(totalMoneyWon * 100) / 100 + "\nTotal loss: " + totalMoneyLoss + "\nTurns won: " + moneyTimesWon + "\nTurns lost: " + moneyTimesLost;
        string matchesChances = "Sequencias:\n\n";
        string iconsChances = "Probabilidade dos icones da linha central:\n\n";

        if (limitByPlayerMoney) {
            myOut += "\n\nCaixa final: " + actualPlayerMoney;
        }

        for (int i = 0; i < matchesDone.Length; i++) {
            // Casting the index prints the MatchesOutput name, whose order matches the matchesDone
            // slots.
            matchesChances += (MatchesOutput)i + ": " + matchesDone[i] + " vezes\n";
        }

        for (int i = 0; i < iconsSelected.Length; i++) {
            // Share of all picks, one per column per spin: 500 picks over 1000 spins and 5 columns
            // is 500 / 5000 = 10 %.
            iconsChances += "Icone " + (i + 1) + ": " + Mathf.Round((float)iconsSelected[i] / (actualIteration * columns.Length) * 100) + " %\n";
        }

        txtOutput01.text = myOut;
        txtOutput02.text = matchesChances;
        txtOutput03.text = iconsChances;
    }

    /// <summary>
    /// Also kept as the fallback for when no affordable bet exists; int.Parse throws on non-numeric
    /// text.
    /// </summary>
    public void SetLinesBet(InputField fieldValue)
    {
        linesBet = int.Parse(fieldValue.text);
        previousLines = int.Parse(fieldValue.text);
    }

    public void SetBetValue(InputField fieldValue)
    {
        bet = int.Parse(fieldValue.text);
        previousBets = int.Parse(fieldValue.text);
    }

    public void SetIterations(InputField fieldValue)
    {
        maxIterations = int.Parse(fieldValue.text);
    }

    public void SetPlayerBudget(InputField fieldValue)
    {
        playerMoney = float.Parse(fieldValue.text);
    }

    public void LimitIterations(Toggle limitToggle)
    {
        limitByPlayerMoney = limitToggle.isOn;
    }

    public void RecalculateMaxBet(Toggle maxBetToggle)
    {
        calculateMaxBet = maxBetToggle.isOn;
    }

    /// <summary>
    /// Writes into the shared weight table, so every later spin uses it.
    /// </summary>
    public void ChangeIconWeight(IconWeightParameter parameters)
    {
        Globals.iconsWeight[parameters.iconIndex] = float.Parse(parameters.myInputField.text);
    }

    public void ChangeMatchWeight(IconWeightParameter parameters)
    {
        // Here iconIndex picks a matchesTable row, from 0 pair to 5 five of a kind.
        Globals.matchesTable[parameters.iconIndex].matchWeight = float.Parse(parameters.myInputField.text);
    }

    public void ChangeIncomeBalancing(InputField inputField)
    {
        incomeBalancing = float.Parse(inputField.text);
    }
        
    public void ChangeIncomeProgression(InputField inputField)
    {
        incomeProgression = float.Parse(inputField.text);
    }

    public void ChangeIncomeWeightPerLine(InputField inputField)
    {
        incomeWeightPerLine = float.Parse(inputField.text);
    }

    /// <summary>
    /// One reel: iconsPosition is its strip of ten icons, and finalIcons holds the rows shown after
    /// a spin (top, centre, bottom).
    /// </summary>
    [System.Serializable]
    public class ColumnsSimulation
    {
        public string[] iconsPosition = new string[10];
        public string[] finalIcons = new string[3];
    }

    /// <summary>
    /// Labels for the match counts; the order must match the matchesDone indices.
    /// </summary>
    enum MatchesOutput
    {
        Par,
        Trinca,
        DoisPares,
        FullHouse,
        Quadra,
        Quina
    };
}
