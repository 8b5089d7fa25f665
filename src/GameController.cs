/*
 * Runs one slot-machine scene. The player picks lines and a per-line bet, StartSpin takes the
 * stake and spins every column, and Update counts down spinTime before StopColumn stops the
 * columns one after another through its own callback. After the last column, CheckSequences scores
 * each bet line from the columns' FinalIcons. SetVFX and SetPlayerIncome then pay out and pick a
 * sound and effect, and RollFinishes either schedules the next auto spin or unlocks the buttons
 * and submenus. Money and per-scene roll counts persist in PlayerPrefs. After
 * Globals.rollsToReceiveCrystal rolls, a crystal bar grants a crystal and holds back the payout
 * display until its effect ends.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    #region fields
    // HUD texts
    [Header("HUD texts")]
    public Text txtBet;
    public Text txtWin;
    public Text txtPlayerMoney;
    public Text txtAutoRollInfo;

    // Roll
    [Header("Roll")]
    public SequenceFX sequenceFX;
    public SlotColumn[] slots;
    public LineFeedback[] lines;
    public MaxOption maxOption;

    // Interaction lock
    [Header("Interaction lock")]
    public SubMenus[] subMenus;
    public Button btnRoll;
    public Button btnMaxLines;
    public Button btnMenu;

    // Effects
    [Header("Effects")]
    public AudioSource rollAudio;
    public AudioSource[] winAudios;
    public GameObject[] winEffects;

    // Auto roll
    [Header("Auto roll")]
    public RectTransform autoRollPanel;
    public Image autoRollButton;
    public Image autoRollCancelButton;

    // Crystal reward
    [Header("Crystal reward")]
    public Image crystalBar;
    public float crystalBarFillRate;
    public GameObject crystalRewardEffect;
    public GameObject crystalFillEffect;
    /// <summary>
    /// True while the crystal reward effect plays; it holds back both the payout display and the
    /// big-win countdown until crystalEffectTimer runs out.
    /// </summary>
    private bool waitCrystalEffect;
    private const float crystalEffectDuration = 4.8f;
    private float crystalEffectTimer;

    // Options
    [Header("Options")]
    public GameObject optionsPopup;

    /// <summary>
    /// Starting balance, used only when no "Money" key is saved yet.
    /// </summary>
    private float playerMoney = 3000.0f;

    private int linesBet;
    /// <summary>
    /// Line count applied on the previous SelectLines change, used to work out which lines to
    /// switch on or off.
    /// </summary>
    private int previousLinesBet;
    private int bet;
    private float spinTimer;
    private bool isRolling;
    /// <summary>
    /// How many columns have been told to stop in the current spin; StopColumn uses it as the index
    /// of the next column.
    /// </summary>
    private int columnsStoped;
    private bool isAutoRoll;
    private int autoRollAmount;
    /// <summary>
    /// Lines that scored in the last CheckSequences pass, handed to sequenceFX in SetVFX.
    /// </summary>
    private List<LineFeedback> linesMatched = new List<LineFeedback>();

    /// <summary>
    /// Rolls since the last crystal reward, saved per scene; it sets the crystal bar's target fill.
    /// </summary>
    private int totalRollsAmount;
    /// <summary>
    /// Set whenever the bar must animate toward a new value; cleared once the bar settles below
    /// full.
    /// </summary>
    private bool moveCrystalBar;

    /// <summary>
    /// Winnings of the current spin, rebuilt from zero by each CheckSequences call.
    /// </summary>
    private float playerIncome;
    /// <summary>
    /// True while a big-win effect is on screen; Update then waits effectDuration before calling
    /// RollFinishes.
    /// </summary>
    private bool showEffect;
    private const float effectDuration = 3.0f;
    private float effectTimer;
    #endregion fields

    #region properties
    /// <summary>
    /// Read-only views of the betting and spin state for other components.
    /// </summary>
    public int LinesBet
    {
        get
        {
            return linesBet;
        }
    }
    public int Bet
    {
        get
        {
            return bet;
        }
    }
    public float PlayerMoney
    {
        get
        {
            return playerMoney;
        }
    }
    public bool IsRolling
    {
        get
        {
            return isRolling;
        }
    }
    public bool IsAutoRoll
    {
        get
        {
            return isAutoRoll;
        }
    }
    #endregion properties

    #region Methods
    // Use this for initialization
    void Start()
    {
        // Starts the FadeOut state on the object tagged SceneFader; without such an object the
        // GetComponent call is made on null and throws.
        GameObject.FindGameObjectWithTag("SceneFader").GetComponent<SceneFader>().FadeScene(FadeState.FadeOut);

        // Setup money
        if (PlayerPrefs.HasKey("Money"))
        {
            playerMoney = PlayerPrefs.GetFloat("Money");
        }

        // Setup crystal rolls
        if (PlayerPrefs.HasKey(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "Rolls"))
        {
            totalRollsAmount = PlayerPrefs.GetInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "Rolls");
        }
        // Forces one animation pass so the bar eases from its current fill to the loaded roll
        // count.
        moveCrystalBar = true;

        SetPlayerMoneyText();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first column is stopped here; StopColumn stops the rest, each stop passing
        // StopColumn as its callback.
        if (isRolling)
        {
            spinTimer -= Time.deltaTime;
            if (spinTimer <= 0.0f)
            {
                isRolling = false;
                slots[0].StopSpin(StopColumn);
                // Column 0 is already stopping, so StopColumn continues at index 1.
                columnsStoped = 1;
            }
        }

        // The big-win countdown only runs when no crystal effect is waiting. Otherwise the crystal
        // timer runs first and then calls SetVFX, which may start the big-win countdown.
        if (showEffect && !waitCrystalEffect)
        {
            effectTimer -= Time.deltaTime;
            if (effectTimer <= 0.0f)
            {
                showEffect = false;
                RollFinishes();
            }
        }
        else if (waitCrystalEffect)
        {
            crystalEffectTimer -= Time.deltaTime;
            if (crystalEffectTimer <= 0.0f)
            {
                waitCrystalEffect = false;
                SetVFX();
            }
        }

        // Runs every frame while the bar still has to move, including the frame after a reward
        // resets it.
        if (moveCrystalBar)
        {
            SetCrystalBarFillAmount();
        }

        // Escape only opens the options popup; it never closes it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!optionsPopup.activeSelf)
                optionsPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Update the player amount of money.
    /// Write accordingly to the related UI text.
    /// </summary>
    private void SetPlayerMoneyText()
    {
        // Each balance change in this class is followed by this call, so the saved "Money" value
        // tracks the shown one.
        PlayerPrefs.SetFloat("Money", playerMoney);
        PlayerPrefs.Save();

        // The "##,#" pattern turns zero into an empty string, so zero and negative balances use
        // plain ToString instead.
        if (playerMoney > 0.0f)
        {
            if (playerMoney < 1000000000.0f)
            {
                // es-ES groups thousands with dots, so 1234567 shows as 1.234.567.
                txtPlayerMoney.text = playerMoney.ToString("##,#", new CultureInfo("es-ES"));
            }
            else
            {
                //If the amount has more than 9 digits, it will show it in G(igas)
                txtPlayerMoney.text = (Mathf.Round(playerMoney / 1000000000.0f)).ToString("##,#", new CultureInfo("es-ES")) + " G";
            }
        }
        else
        {
            txtPlayerMoney.text = playerMoney.ToString();
        }
    }

    /// <summary>
    /// Select the betting lines amount and update the betting.
    /// </summary>
    public void SelectLines(int linesAmount)
    {
        // Re-selecting the current count does nothing, so the bet text is only rebuilt on a
        // change.
        if (linesAmount != linesBet)
        {
            linesBet = linesAmount;

            // Any running line effect of sequenceFX is stopped before lines are toggled.
            if (sequenceFX.ShowEffect)
            {
                sequenceFX.StopLineEffects();
            }

            // Growing: every line up to the new count is switched on, including ones already on.
            if (previousLinesBet < linesBet)
            {
                for (int i = 0; i < linesBet; i++)
                {
                    lines[i].ChangeLineState(true);
                }
            }
            else
            {
                if (!lines[0].lineRenderer.enabled)
                {
                    for (int i = 0; i < linesBet; i++)
                    {
                        lines[i].lineRenderer.enabled = true;
                    }
                }

                for (int i = 0; i < previousLinesBet - linesBet; i++)
                {
                    lines[i + linesBet].ChangeLineState(false);
                }
            }

            previousLinesBet = linesBet;

            // Shown stake is lines times per-line bet, the amount StartSpin later deducts; 5 lines
            // at 20 shows 100.
            int bettingAmount = linesBet * bet;
            txtBet.text = "Bet: $ " + bettingAmount.ToString("##,#", new CultureInfo("es-ES"));
        }
    }

    /// <summary>
    /// Select the bet amout and update the betting.
    /// </summary>
    public void SelectBet(int betAmount)
    {
        if (bet != betAmount)
        {
            bet = betAmount;

            int bettingAmount = linesBet * bet;
            txtBet.text = "Bet: $ " + bettingAmount.ToString("##,#", new CultureInfo("es-ES"));
        }
    }

    /// <summary>
    /// Select the betting line amount and bets amount.
    /// Cancel the auto roll if its a mistake.
    /// </summary>
    public void MaxLinesSelected(int linesAmount, int betAmount)
    {
        // A negative line count selects nothing; during auto roll it instead ends the run and
        // unlocks the buttons and submenus.
        if (linesAmount >= 0)
        {
            SelectLines(linesAmount);

            // Assigned directly rather than through SelectBet, so the text below is rebuilt with
            // both new values.
            bet = betAmount;

            int bettingAmount = linesBet * bet;
            txtBet.text = "Bet: $ " + bettingAmount.ToString("##,#", new CultureInfo("es-ES"));
        }
        else if (isAutoRoll)
        {
            // CancelAutoRoll only unlocks the UI itself when a next spin was pending, so the
            // unlock is repeated here.
            CancelAutoRoll();

            btnRoll.interactable = true;
            btnMaxLines.interactable = true;
            btnMenu.interactable = true;

            // Unlock menues
            for (int i = 0; i < subMenus.Length; i++)
            {
                subMenus[i].UnlockSubmenuOptions();
            }
        }
    }

    /// <summary>
    /// Self explicit method.
    /// </summary>
    public void SelectAutoRollAmount(int rollAmount)
    {
        // An unaffordable stake leaves auto roll off and changes nothing on screen.
        if ((linesBet * bet) > playerMoney)
        {
            return;
        }

        autoRollAmount = rollAmount;
        isAutoRoll = true;
        autoRollButton.enabled = false;
        autoRollCancelButton.enabled = true;
        txtAutoRollInfo.text = autoRollAmount + " auto spins";
        // Zero anchored position is the panel's shown place; CancelAutoRoll offsets it by its own
        // height.
        autoRollPanel.anchoredPosition = Vector2.zero;
        // The first auto spin starts at once; later ones are scheduled by RollFinishes.
        StartSpin();
    }

    /// <summary>
    /// Start the roll if everything is correct.
    /// </summary>
    public void StartSpin()
    {
        // Needs no spin in progress, a positive line count and bet, and a stake no larger than the
        // balance; 10 lines at 50 needs at least 500.
        if (!isRolling && (linesBet * bet) <= playerMoney && linesBet > 0 && bet > 0)
        {
            if (sequenceFX.ShowEffect)
            {
                sequenceFX.StopLineEffects();
            }

            // Lock interactions
            isRolling = true;

            // Add total rolls
            ++totalRollsAmount;
            // Each spin counts toward the crystal bar, which can reach its reward mid-spin and set
            // waitCrystalEffect.
            moveCrystalBar = true;
            crystalFillEffect.SetActive(true);

            // Start sound
            if (!rollAudio.isPlaying)
            {
                rollAudio.Play();
            }

            // Locks interactions with buttons
            btnRoll.interactable = false;
            btnMaxLines.interactable = false;
            btnMenu.interactable = false;

            // Lock menues
            for (int i = 0; i < subMenus.Length; i++)
            {
                subMenus[i].LockSubmenuOptions();
            }

            // All pay lines are hidden during the spin; SelectLines shows them again when the line
            // count changes.
            for (int i = 0; i < lines.Length; i++)
            {
                lines[i].lineRenderer.enabled = false;
            }

            // Update user score
            playerMoney = playerMoney - (linesBet * bet);
            // The stake is taken and saved up front, before any result is known.
            SetPlayerMoneyText();

            // Start roll
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i].Spin();
            }

            // Update counts this down and starts stopping the columns when it reaches zero.
            spinTimer = Globals.spinTime;
        }
        else if (isAutoRoll)
        {
            // Auto roll with a stake that cannot start: SelectMaxLines is asked to adjust the
            // selection and the spin is retried. The recursion ends only once the first branch can
            // run or isAutoRoll has become false.
            maxOption.SelectMaxLines();
            StartSpin();
        }
    }

    //-- Stop the spining -------------------------------------------------

    /// <summary>
    /// Stops the columns one by one.
    /// After the last column, stop effect sound and check for matches.
    /// </summary>
    public void StopColumn()
    {
        // Example with five columns: Update stops column 0, later calls arriving as StopSpin
        // callbacks stop columns 1 to 4, and the call made with columnsStoped at 5 scores the
        // spin.
        if (columnsStoped < slots.Length)
        {
            slots[columnsStoped].StopSpin(this.StopColumn);
            columnsStoped++;
        }
        else
        {
            CheckSequences();

            rollAudio.Stop();

            // With a crystal effect pending, Update calls SetVFX once its timer ends, so no
            // delayed call is scheduled here.
            if (waitCrystalEffect)
            {
                return;
            }

            // Results appear half a second after the last column, through Unity's Invoke by method
            // name.
            Invoke("SetVFX", 0.5f);
        }
    }

    /// <summary>
    /// Shows the VFX depending on the match found and the income made.
    /// Call the winning loose effect.
    /// </summary>
    private void SetVFX()
    {
        if (linesMatched.Count > 0)
        {
            sequenceFX.SetLinesWithMatch(linesMatched);
        }

        SetPlayerIncome();

        // Without a big-win effect the spin ends now; otherwise Update calls RollFinishes after
        // effectDuration.
        if (!showEffect)
        {
            RollFinishes();
        }
    }

    /// <summary>
    /// Sets the player income of the current spin
    /// Depending on the value show a different VFX and sound.
    /// </summary>
    private void SetPlayerIncome()
    {
        playerIncome = Mathf.Round(playerIncome);

        // Winnings are added to the balance already reduced by the stake in StartSpin.
        playerMoney += playerIncome;

        if (playerIncome > 0.0f)
        {
            // Sound tier from the win-to-stake ratio in steps of 0.25 above 1. With a stake of 50,
            // a win of 60 gives (1.2-1)/0.25 = 0.8, so tier 0; 75 gives tier 2; 100 gives tier 4,
            // clamped to the last sound. Wins below the stake land on 0.
            int index = Mathf.Clamp((int)((playerIncome / (bet * linesBet) - 1.0f) / 0.25f), 0, winAudios.Length - 1); 
            winAudios[index].Play();

            txtWin.text = "Won: $ " + playerIncome.ToString("##,#", new CultureInfo("es-ES"));

            // Tiers 2 and up, meaning winnings of at least 1.5 times the stake, also show
            // winEffects[index-2] and start the big-win countdown.
            if (index > 1)
            {
                winEffects[index - 2].SetActive(true);
                effectTimer = effectDuration;
                showEffect = true;
            }
        }
        else
        {
            // A zero win skips the "##,#" format, which would print nothing for zero.
            txtWin.text = "Won: $ " + playerIncome.ToString();
        }

        SetPlayerMoneyText();        
    }

    /// <summary>
    /// Self explicit method.
    /// </summary>
    private void RollFinishes()
    {
        if (isAutoRoll)
        {
            --autoRollAmount;

            // Check if it is over
            if (autoRollAmount < 1)
            {
                // Ending the run falls through to the unlock below. IsInvoking is false at this
                // point, so CancelAutoRoll does not call back into this method.
                CancelAutoRoll();
            }
            else
            {
                if (autoRollAmount > 1)
                {
                    txtAutoRollInfo.text = autoRollAmount + " auto spins";
                }
                else
                {
                    txtAutoRollInfo.text = autoRollAmount + " auto spin";
                }

                // Pauses one second between auto spins; the UI stays locked until the run ends or is
                // cancelled.
                Invoke("StartSpin", Globals.timeBetweenAutoRoll);

                return;
            }
        }

        // Unlocks interactions with buttons
        btnRoll.interactable = true;
        btnMaxLines.interactable = true;
        btnMenu.interactable = true;

        // Unlock menues
        for (int i = 0; i < subMenus.Length; i++)
        {
            subMenus[i].UnlockSubmenuOptions();
        }
    }

    /// <summary>
    /// Reset autoroll values.
    /// </summary>
    public void CancelAutoRoll()
    {
        autoRollPanel.anchoredPosition = new Vector2(0.0f, autoRollPanel.sizeDelta.y);
        // If cancelled during a spin, the RollFinishes call at the end of that spin sees
        // isAutoRoll false and unlocks the UI.
        isAutoRoll = false;
        autoRollButton.enabled = true;
        autoRollCancelButton.enabled = false;

        // Cancelled between two auto spins: the next spin is dropped and the UI unlocks.
        if (IsInvoking("StartSpin"))
        {
            CancelInvoke("StartSpin");
            RollFinishes();
        }
    }

    //-- Calculate sequences ---------------------------------------------------

    /// <summary>
    /// Self explicit method.
    /// Loops every betting lineto find match and income reward.
    /// </summary>
    private void CheckSequences()
    {
        List<string> lineIcons = new List<string>();
        string lIcon = string.Empty;
        string sIcon = string.Empty;
        float iconWeight = 0.0f;
        float matchWeight = 0.0f;
        float totalWeight = 0.0f;

        // Per-line scale that depends on how many lines are bet; StartSpin only spins with
        // linesBet above zero, so the divisor is nonzero here.
        totalWeight = (Globals.incomeWeightPerLine / linesBet) * (Globals.incomeBalancing + (linesBet * Globals.incomeProgression));

        playerIncome = 0.0f;
        linesMatched.Clear();

        // Only the first linesBet lines are scored, the same lines SelectLines switches on.
        for (int i = 0; i < linesBet; i++)
        {
            FindLineIcons(ref lineIcons, i);

            // Checks run from the strongest match down and the first hit wins, so a line with four
            // of a kind is never also scored as a pair. lIcon and sIcon are passed by ref and read
            // back as IconType names; Enum.Parse throws on a name that is not an IconType.
            if (MatchFinder.HasFiveOfAKind(lineIcons, ref lIcon))
            {
                iconWeight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), lIcon)];
                matchWeight = Globals.matchesTable[(int)MatchesTable.MatchType.FiveOfAKind].matchWeight;
            }
            else if (MatchFinder.HasFourOfAKind(lineIcons, ref lIcon))
            {
                iconWeight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), lIcon)];
                matchWeight = Globals.matchesTable[(int)MatchesTable.MatchType.FourOfAKind].matchWeight;
            }
            else if (MatchFinder.HasFullHouse(lineIcons, ref lIcon, ref sIcon))
            {               
                // The icon seen three or more times sets the weight, whichever of the two ref
                // results holds it.
                if (lineIcons.FindAll(x => x == lIcon).Count > 2)
                {
                    iconWeight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), lIcon)];
                }
                else
                {
                    iconWeight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), sIcon)];
                }
                matchWeight = Globals.matchesTable[(int)MatchesTable.MatchType.FullHouse].matchWeight;
            }
            else if (MatchFinder.HasTwoPairs(lineIcons, ref lIcon, ref sIcon))
            {               
                float lWeight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), lIcon)];
                float sWeight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), sIcon)];
                // Two pairs pay at the weight of the heavier icon.
                iconWeight = lWeight > sWeight ? lWeight : sWeight;
                matchWeight = Globals.matchesTable[(int)MatchesTable.MatchType.TwoPairs].matchWeight;
            }
            else if (MatchFinder.HasThreeOfAKind(lineIcons, ref lIcon))
            {
                iconWeight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), lIcon)];
                matchWeight = Globals.matchesTable[(int)MatchesTable.MatchType.ThreeOfAKind].matchWeight;
            }
            else if (MatchFinder.HasPair(lineIcons, ref lIcon))
            {
                iconWeight = Globals.iconsWeight[(int)System.Enum.Parse(typeof(IconType), lIcon)];
                matchWeight = Globals.matchesTable[(int)MatchesTable.MatchType.Pair].matchWeight;
            }

            // matchWeight is reset after each scoring line so a line with no match adds nothing;
            // iconWeight is simply overwritten by the next match.
            if (matchWeight > 0.0f)
            {
                linesMatched.Add(lines[i]);

                // Sums up to the total income
                int income = Mathf.RoundToInt(bet * linesBet * matchWeight * iconWeight * totalWeight);
                // Each line pays bet × linesBet × matchWeight × iconWeight × totalWeight, rounded
                // to a whole amount before summing.
                playerIncome += income;
                matchWeight = 0.0f;
            }
        }
    }

    //-- Match register ---------------------------------------------------------

    /// <summary>
    /// Finds every icon of a specific line to match.
    /// The lineReference is related to the array LineFeedback lines.
    /// </summary>
    private void FindLineIcons(ref List<string> args, int lineReference)
    {
        // The same list is reused for every line, so it is cleared first; a lineReference above 10
        // leaves it empty.
        args.Clear();
        // Each case picks one FinalIcons index per column; cases 3, 4, 9 and 10 name columns 0 to
        // 4 directly, so they need at least five columns.
        switch (lineReference)
        {
            case 0:
                for (int i = 0; i < slots.Length; i++)
                {
                    args.Add(slots[i].FinalIcons[1]);
                }
                break;
            case 1:
                for (int i = 0; i < slots.Length; i++)
                {
                    args.Add(slots[i].FinalIcons[0]);
                }
                break;
            case 2:
                for (int i = 0; i < slots.Length; i++)
                {
                    args.Add(slots[i].FinalIcons[2]);
                }
                break;
            case 3:
                args.Add(slots[0].FinalIcons[0]);
                args.Add(slots[1].FinalIcons[1]);
                args.Add(slots[2].FinalIcons[2]);
                args.Add(slots[3].FinalIcons[1]);
                args.Add(slots[4].FinalIcons[0]);
                break;
            case 4:
                args.Add(slots[0].FinalIcons[2]);
                args.Add(slots[1].FinalIcons[1]);
                args.Add(slots[2].FinalIcons[0]);
                args.Add(slots[3].FinalIcons[1]);
                args.Add(slots[4].FinalIcons[2]);
                break;
            case 5:
                for (int i = 0; i < slots.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        args.Add(slots[i].FinalIcons[1]);
                    }
                    else
                    {
                        args.Add(slots[i].FinalIcons[2]);
                    }
                }
                break;
            case 6:
                for (int i = 0; i < slots.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        args.Add(slots[i].FinalIcons[1]);
                    }
                    else
                    {
                        args.Add(slots[i].FinalIcons[0]);
                    }
                }
                break;
            case 7:
                for (int i = 0; i < slots.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        args.Add(slots[i].FinalIcons[2]);
                    }
                    else
                    {
                        args.Add(slots[i].FinalIcons[1]);
                    }
                }
                break;
            case 8:
                for (int i = 0; i < slots.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        args.Add(slots[i].FinalIcons[0]);
                    }
                    else
                    {
                        args.Add(slots[i].FinalIcons[1]);
                    }
                }
                break;
            case 9:
                args.Add(slots[0].FinalIcons[0]);
                args.Add(slots[1].FinalIcons[0]);
                args.Add(slots[2].FinalIcons[1]);
                args.Add(slots[3].FinalIcons[2]);
                args.Add(slots[4].FinalIcons[2]);
                break;
            case 10:
                args.Add(slots[0].FinalIcons[2]);
                args.Add(slots[1].FinalIcons[2]);
                args.Add(slots[2].FinalIcons[1]);
                args.Add(slots[3].FinalIcons[0]);
                args.Add(slots[4].FinalIcons[0]);
                break;
            default:
                break;
        }
    }

    //-- Crystal bar ------------------------------------------------

    /// <summary>
    /// Update the bar fill amount depending on the current rolls amount.
    /// When done, reset bar and give a rewards. Save the amount of rolls. 
    /// </summary>
    private void SetCrystalBarFillAmount()
    {
        float currentBarFill = crystalBar.fillAmount;
        // Float division: if rollsToReceiveCrystal were 20, 5 rolls would give 0.25.
        float newCrystalBarFill = (float)totalRollsAmount / Globals.rollsToReceiveCrystal;

        if (newCrystalBarFill < 1.0f)
        {
            // Eases toward the target by a frame-rate-scaled fraction, so the movement slows as
            // the bar nears the target.
            crystalBar.fillAmount = Mathf.Lerp(currentBarFill, newCrystalBarFill, crystalBarFillRate * Time.deltaTime);

            // Within 0.01 the bar snaps to the target, stops animating and the roll count is
            // saved.
            if (newCrystalBarFill - crystalBar.fillAmount <= 0.01f)
            {
                moveCrystalBar = false;

                crystalBar.fillAmount = newCrystalBarFill;

                PlayerPrefs.SetInt(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "Rolls", totalRollsAmount);
                PlayerPrefs.Save();
            }
        }
        else if (crystalBar.fillAmount < 0.99f)
        {
            // Target at or past full: the bar keeps easing toward 1 until it reaches 0.99.
            crystalBar.fillAmount = Mathf.Lerp(currentBarFill, 1.0f, crystalBarFillRate * Time.deltaTime);
        }
        else if (crystalBar.fillAmount >= 0.99f)
        { 
            // VFX reward
            waitCrystalEffect = true;
            // Full bar: wait for the crystal effect, add one saved crystal and reset bar and
            // rolls. moveCrystalBar stays set, so the next frame settles on zero and saves the
            // reset count.
            crystalEffectTimer = crystalEffectDuration;
            
            // Crystal reward
            int totalCrystalReward = 0;

            // A missing "Crystals" key counts as zero crystals.
            if (PlayerPrefs.HasKey("Crystals"))
            {
                totalCrystalReward = PlayerPrefs.GetInt("Crystals");
            }
            ++totalCrystalReward;

            // Analytics
            UnityEngine.Analytics.Analytics.CustomEvent("Crystal Reward");

            PlayerPrefs.SetInt("Crystals", totalCrystalReward);
            PlayerPrefs.Save();
            
            // Reset values
            crystalBar.fillAmount = 0.0f;
            totalRollsAmount = 0;
            crystalRewardEffect.SetActive(true);           
        }
    }
    #endregion Methods
}
