/*
 * Drives a horizontally swiped carousel of level cards: a touch in the middle band of the screen
 * drags the container, a release hands the last motion to an inertia glide, and the container then
 * snaps to the card nearest its slot. Update runs CheckInputs, MovePanel and LateMovement in that
 * order each frame, and they pass control between drag, glide and snap through the move,
 * isPanelClicked, underInertia and clampStepPosition flags. Unlock state is one PlayerPrefs key
 * per level, "Level" + index, of which only the key's presence is read. Tapping a card fades into
 * its scene or opens an unlock popup paid through MenuController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour
{
    public Store store;
    public GameObject unlockPopup;
    public GameObject[] unlockPanels;
    public Popup popUp;
    public MenuController menuController;
    
    private RectTransform myRectTransform;

    public float maxScale;
    public float cardsDistance;
    public float sensitivity;
    /// <summary>
    /// Grace period in seconds: after a release, Update clears move once this much time passes with
    /// no new drag, letting card taps through again.
    /// </summary>
    private float moveTimer = 0.3f;

    private float lastXPos;
    private float actualXPos;
    private bool isPanelClicked;
    private bool move;
    private float timer;
    
    /// <summary>
    /// Index of the card nearest the container's slot: the snap target, the card whose buttons
    /// SetCardScaleByDistance enables, and the level LevelClicked and UnlockLevel act on.
    /// </summary>
    private int levelInEvidence;
    private string selectedLevelName;

    public float smoothTime;
    public float decelerationTime;
    private float decelerationTimer;
    private bool underInertia;
    private bool clampStepPosition;

    private Vector2 velocity;

    private const int LEVEL_UNLOCK_COST_CRYSTAL = 3;
    private const float LEVEL_UNLOCK_COST_MONEY = 20000.0f;



    private RectTransform[] cardTransforms;
    private LevelCard[] levelCardButtons;

    private void Start()
    {
        GameObject.FindGameObjectWithTag("SceneFader").GetComponent<SceneFader>().FadeScene(FadeState.FadeOut, null);

        // levelInEvidence is still 0 here, so each start marks the first level unlocked; the value
        // written is never read, only the key's existence.
        PlayerPrefs.SetString("Level" + levelInEvidence, "unlocked");
        PlayerPrefs.Save();

        myRectTransform = GetComponent<RectTransform>();

        levelCardButtons = GetComponentsInChildren<LevelCard>();
        cardTransforms = new RectTransform[levelCardButtons.Length];

        for (int i = 0; i < levelCardButtons.Length; i++)
        {
            cardTransforms[i] = levelCardButtons[i].GetComponent<RectTransform>();
        }

        SetCardScaleByDistance();
        TurnLockPanelsOff();
    }

    private void Update()
    {
        CheckInputs();
        MovePanel();
        LateMovement();

        if (move && !isPanelClicked)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                move = false;
            }
        }

    }

    private void TurnLockPanelsOff()
    {
        for (int i = 0; i < unlockPanels.Length; i++)
        {
            // Panel i belongs to level i; levels with no saved key keep their lock panel visible.
            if(PlayerPrefs.HasKey("Level" + i))
            {
                unlockPanels[i].SetActive(false);
            }
        }
    }

    private bool TouchIsInsideCardPanel()
    {
        // Unity screen y grows upward from the bottom, so this accepts touches between 20% and 80%
        // of the height, e.g. y from 384 to 1536 on a 1920-pixel screen.
        float topPanelBorder = 0.2f;
        float botPanelBorder = 0.8f;

        return Input.GetTouch(0).position.y >= (Screen.height * topPanelBorder) && Input.GetTouch(0).position.y <= (Screen.height * botPanelBorder);
    }

    private void CheckInputs()
    {
        if (Globals.isPopupOpen)
        {
            // A drag that a popup interrupts is let go, so MovePanel no longer reads a lifted finger.
            isPanelClicked = false;
            return;
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (TouchIsInsideCardPanel())
                {
                    actualXPos = Input.GetTouch(0).position.x;
                    lastXPos = actualXPos;

                    isPanelClicked = true;
                    underInertia = false;
                    clampStepPosition = false;
                }
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                isPanelClicked = false;
                decelerationTimer = 0;
                underInertia = true;
                timer = moveTimer;
            }

        }
        // Until move is set, actualXPos still holds the touch-down x, so this measures total
        // horizontal travel; more than 5 pixels turns the tap into a drag and blocks card clicks.
        if (isPanelClicked && !move)
        {
            float dragDistance = Mathf.Abs(actualXPos - Input.mousePosition.x);

            if (dragDistance > 5f)
            {
                move = true;
            }
        }
    }


    private void MovePanel()
    {
        if (move && isPanelClicked)
        {
            // The step uses the x sampled in the previous frame and the new sample is taken at the
            // end, so the container trails the finger by one frame.
            var deltaX = actualXPos - lastXPos;
            Vector3 tempPos = myRectTransform.anchoredPosition;
            // Keeps x between 0 (first card in place) and -(cards - 1) * cardsDistance (last
            // card); e.g. 5 cards 600 apart give a range of -2400 to 0.
            tempPos.x = Mathf.Clamp(tempPos.x + (deltaX * sensitivity), -(cardTransforms.Length - 1) * cardsDistance, 0f);
            myRectTransform.anchoredPosition = tempPos;
            lastXPos = actualXPos;
            actualXPos = Input.GetTouch(0).position.x;

            velocity = new Vector2(deltaX / 2, 0f);

            SetCardScaleByDistance();
        }
    }

    private void LateMovement()
    {
        if (underInertia && decelerationTimer < decelerationTime)
        {
            Vector2 tempPos = myRectTransform.anchoredPosition + velocity;
            tempPos.x = Mathf.Clamp(tempPos.x, -(cardTransforms.Length - 1) * cardsDistance, 0f);
            myRectTransform.anchoredPosition = tempPos;
            // The lerp factor is the elapsed glide time, so damping grows each frame: at 0 nothing
            // is removed, and from decelerationTimer 1 onward velocity is zero.
            velocity = Vector3.Lerp(velocity, Vector2.zero, decelerationTimer);

            decelerationTimer += Time.smoothDeltaTime;

            if (decelerationTimer >= decelerationTime)
            {
                underInertia = false;
                clampStepPosition = true;
            }

        }
        else if (clampStepPosition)
        {
            // Snap target is the centred card's slot, e.g. card 2 at x -1200 with cardsDistance
            // 600; y is left unchanged.
            Vector2 stepPosition = new Vector2(-levelInEvidence * cardsDistance, myRectTransform.anchoredPosition.y);
            myRectTransform.anchoredPosition = Vector2.Lerp(myRectTransform.anchoredPosition, stepPosition, (smoothTime * Time.deltaTime));

            // Within 0.05 units the position is set exactly and move is cleared, ending the
            // gesture.
            if (Vector2.Distance(myRectTransform.anchoredPosition, stepPosition) <= 0.05f)
            {
                clampStepPosition = false;
                myRectTransform.anchoredPosition = stepPosition;
                move = false;
            }
        }

        if (underInertia || clampStepPosition)
        {
            SetCardScaleByDistance();
        }
    }

    private void SetCardScaleByDistance()
    {
        float limScaleThreshold = 6.2f;
        float scalesDiference = maxScale - 1f;
        // Scale falls linearly from maxScale at world x 0 to 1 at plus or minus 6.2; e.g. maxScale
        // 1.5 gives about 0.081 per unit, so a card at x 3.1 gets 1.25. Cards outside the band
        // keep their last scale.
        float cardScaleStep = scalesDiference / limScaleThreshold;

        for (int i = 0; i < cardTransforms.Length; i++)
        {

            if (cardTransforms[i].position.x > -limScaleThreshold && cardTransforms[i].position.x < limScaleThreshold)
            {
                float stepDirection = cardTransforms[i].position.x > 0 ? -1 : 1;
                float tempScale = Mathf.Clamp(((stepDirection * cardScaleStep) * cardTransforms[i].position.x) + maxScale, 1f, maxScale);
                cardTransforms[i].localScale = new Vector3(tempScale, tempScale);
            }
        }

        // Nearest slot to the container offset, e.g. x -1300 with cardsDistance 600 gives 2.17,
        // rounded to 2.
        int cardInDisplay = Mathf.RoundToInt(Mathf.Abs(myRectTransform.anchoredPosition.x / cardsDistance));

        if (cardInDisplay != levelInEvidence)
        {
            levelCardButtons[levelInEvidence].btnBackground.interactable = false;
            levelCardButtons[levelInEvidence].btnPoster.interactable = false;
            levelCardButtons[cardInDisplay].btnBackground.interactable = true;
            levelCardButtons[cardInDisplay].btnPoster.interactable = true;

            levelInEvidence = cardInDisplay;
        }
    }

    private void ChangeScene()
    {
        string eventName = "Level Start";
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
            {
                { "Level",  selectedLevelName}
            });

        SceneManager.LoadScene(selectedLevelName);
    }

    public void LevelClicked(LevelCard levelCard)
    {
        // Ignored while move is set, which covers a drag and the time until the grace timer or the
        // snap clears it.
        if (!move)
        {
            if(IsLevelUnlocked(levelInEvidence))
            {
                selectedLevelName = levelCard.levelName;
                SceneFader sceneFader = GameObject.FindGameObjectWithTag("SceneFader").GetComponent<SceneFader>();
                sceneFader.FadeScene(FadeState.FadeIn, ChangeScene);
            }
            else
            {
                // The flag makes CheckInputs ignore swipes while the unlock popup is open.
                Globals.isPopupOpen = true;
                unlockPopup.SetActive(true);
            }
        }
    }

    private bool IsLevelUnlocked(int levelIndex)
    {
        return PlayerPrefs.HasKey("Level" + levelIndex);
    }

    public void UnlockLevel(bool useCrystal)
    {
        unlockPopup.SetActive(false);

        // Costs are 3 crystals or 20000 money, checked against MenuController's current balances.
        if ((useCrystal && menuController.CrystalsAmount >= LEVEL_UNLOCK_COST_CRYSTAL) || (!useCrystal && menuController.PlayerMoney >= LEVEL_UNLOCK_COST_MONEY))
        {
            PlayerPrefs.SetString("Level" + levelInEvidence, "unlocked");
            PlayerPrefs.Save();
            ChangePopUpsState(false);
            unlockPanels[levelInEvidence].SetActive(false);

            // MenuController saves the reduced balance and refreshes its label.
            if (useCrystal) menuController.AddCrystalsAmount(-LEVEL_UNLOCK_COST_CRYSTAL);
            else menuController.AddMoney(-LEVEL_UNLOCK_COST_MONEY);

            string eventName = "Skin Buyed";
            Analytics.CustomEvent(eventName, new Dictionary<string, object>
                {
                    { "Skin", levelCardButtons[levelInEvidence].levelName }
                });
        }
        else
        {
            string msg = useCrystal ? PopUpMessages.msgNotEnoughCrystal : PopUpMessages.msgNotEnoughMoney;
            popUp.OpenPopUp(msg, PopUpType.Warning, 0, null);
        }

    }

    public void ChangePopUpsState(bool isActive)
    {
        Globals.isPopupOpen = isActive;
    }
}
