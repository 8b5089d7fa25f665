using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Limits rewarded ads to 10 per 24 hours, counted from the first ad watched in that window.
/// </summary>
public class BonusPopupButton : MonoBehaviour
{
    #region Fields
    public GameObject bonusButton;
    public GameObject bonusPopup;
    public LevelSelector levelSelector;
    public Popup popUp;
    public float bonusCoins;

    private int watchedTimes;
    private System.DateTime currentDate;
    private System.DateTime oldDate;
    #endregion Fields

    #region Methods
    void Start()
    {
        // The bonus button is hidden on Windows Store builds.
        if (Application.platform == RuntimePlatform.WSAPlayerARM ||
            Application.platform == RuntimePlatform.WSAPlayerX64 ||
           Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            bonusButton.SetActive(false);
            return;
        }

        // Check for previous reward
        if (PlayerPrefs.HasKey("WatchedTimes"))
        {
            watchedTimes = PlayerPrefs.GetInt("WatchedTimes");

            // Requires "CooldownDate" to exist whenever "WatchedTimes" does; AddWatchedAmount
            // writes both on the first ad.
            InitializeDateTimes();

            StartCoroutine(CooldownUpdate());

            if (watchedTimes >= Globals.adWatchingRoundAmount)
            {
                bonusButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Cooldown for the ad to watch again. 
    /// </summary>
    private IEnumerator CooldownUpdate()
    {
        while (true)
        {
            currentDate = System.DateTime.Now;
            System.TimeSpan timeDiff = currentDate.Subtract(oldDate);

            // The window lasts a day from the first ad in it.
            float adCooldown = Globals.adResetTime - (float)timeDiff.TotalSeconds;

            if (adCooldown <= 0.0f)
            {
                watchedTimes = 0;

                if (!bonusButton.activeSelf)
                {
                    bonusButton.SetActive(true);
                }

                // Clearing both keys starts a new window; the next ad sets a fresh date.
                PlayerPrefs.DeleteKey("WatchedTimes");
                PlayerPrefs.DeleteKey("CooldownDate");

                break;
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Set the created date for the reward.
    /// Transform the stored binary value into a long, and then to DateTime. 
    /// </summary>
    private void InitializeDateTimes()
    {
        // The date is stored as the ToBinary long written as a decimal string.
        long loadTime = System.Convert.ToInt64(PlayerPrefs.GetString("CooldownDate"));
        oldDate = System.DateTime.FromBinary(loadTime);
    }

    /// <summary>
    /// Open the bonus popup.
    /// </summary>
    public void OpenBonusPopup()
    {
        bonusPopup.SetActive(true);
        levelSelector.ChangePopUpsState(true);

        UnityEngine.Analytics.Analytics.CustomEvent("Ad Popup Opened");
    }

    /// <summary>
    /// Closes the bonus popup and shows a rewarded ad; only a finished one pays the bonus coins and counts.
    /// </summary>
    public void WatchAdClicked()
    {
        bonusPopup.SetActive(false);
        levelSelector.ChangePopUpsState(false);

        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            levelSelector.menuController.AddMoney(bonusCoins);
            AddWatchedAmount();
        }
    }

    /// <summary>
    /// Called when ad is finished.
    /// Count the watched ad, starts cooldown if its the first ad.
    /// </summary>
    public void AddWatchedAmount()
    {
        ++watchedTimes;
        PlayerPrefs.SetInt("WatchedTimes", watchedTimes);

        if (watchedTimes == 1)
        {
            PlayerPrefs.SetString("CooldownDate", System.DateTime.Now.ToBinary().ToString());
            oldDate = System.DateTime.Now;

            StartCoroutine(CooldownUpdate());
        }
        else if (watchedTimes >= Globals.adWatchingRoundAmount)
        {
            bonusButton.SetActive(false);
            popUp.OpenPopUp("You got all the coins available today.\nTomorrow you can get more!\nGood luck", PopUpType.Warning, 0, null);
        }
    }
    #endregion Methods
}
