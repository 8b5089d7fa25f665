/*
 * Holds the player's money and crystal balances, loaded from PlayerPrefs in Start with money
 * defaulting to 3000 when nothing is saved, and writes each change back to PlayerPrefs at once
 * while refreshing the two Text labels. The Add and Trade methods apply any amount, negative
 * included, so the checks for enough balance are made by the callers in LevelSelector and Store.
 * Escape quits the application.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public Text txtPlayerMoney;
    public Text txtCrystals;

    private int crystalsAmount;
    private float playerMoney = 3000;

	public float PlayerMoney
	{
		get
		{
            return playerMoney;
        }
	}

	public int CrystalsAmount
    {
        get
        {
            return crystalsAmount;
        }
    }

    void Start()
	{
        InitializeGameValues();
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }


    private void InitializeGameValues()
    {

        if (PlayerPrefs.HasKey("Money")) playerMoney = PlayerPrefs.GetFloat("Money");
        if (PlayerPrefs.HasKey("Crystals")) crystalsAmount = PlayerPrefs.GetInt("Crystals");

        // Zero or negative amounts skip the pattern because "##,#" prints nothing for 0.
        if (playerMoney > 0)
        {
            // es-ES groups thousands with dots, so 25000 shows as "25.000"; from one billion up
            // the value is shown in whole billions with " G", e.g. 2.6e9 becomes "3 G".
            if (playerMoney < 1000000000)
                txtPlayerMoney.text = playerMoney.ToString("##,#", new CultureInfo("es-ES"));
            else
                txtPlayerMoney.text = Mathf.Round(playerMoney / 1000000000).ToString("##,#", new CultureInfo("es-ES")) + " G";
        }
        else
        {
            txtPlayerMoney.text = playerMoney.ToString();
        }

        txtCrystals.text = crystalsAmount.ToString();

    }

    public void AddCrystalsAmount(int amount)
    {
        crystalsAmount+= amount;
        PlayerPrefs.SetInt("Crystals", crystalsAmount);
        PlayerPrefs.Save();
        txtCrystals.text = crystalsAmount.ToString();
    }

    public void AddMoney(float amount)
    {
        // Payments arrive as negative amounts, e.g. -20000 for a level unlock.
        playerMoney+= amount;
        PlayerPrefs.SetFloat("Money", playerMoney);
        PlayerPrefs.Save();

        if(playerMoney < 1000000000)
            txtPlayerMoney.text = playerMoney.ToString("##,#", new CultureInfo("es-ES"));
        else
            txtPlayerMoney.text = Mathf.Round(playerMoney / 1000000000).ToString("##,#", new CultureInfo("es-ES")) + " G";
    }

    /// <summary>
    /// Crystal balance is checked by Store before this is called.
    /// </summary>
    public void TradeCrystalWithMoney(int crystalExchangeAmount, int addedMoney)
    {
        playerMoney+= addedMoney;
        crystalsAmount-= crystalExchangeAmount;

        PlayerPrefs.SetFloat("Money", playerMoney);
        PlayerPrefs.SetInt("Crystals", crystalsAmount);
        PlayerPrefs.Save();

        txtPlayerMoney.text = playerMoney.ToString();
        txtCrystals.text = crystalsAmount.ToString();
    }

    public void TradeMoneyWithCrystal(int moneyExchangeAmount, int addedCrystal)
    {
        crystalsAmount+= addedCrystal;
        playerMoney-= moneyExchangeAmount;

        PlayerPrefs.SetFloat("Money", playerMoney);
        PlayerPrefs.SetInt("Crystals", crystalsAmount);
        PlayerPrefs.Save();

        txtPlayerMoney.text = playerMoney.ToString();
        txtCrystals.text = crystalsAmount.ToString();
    }
}
