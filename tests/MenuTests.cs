/*
 * Drives the menu scene through the host's text commands and checks what it prints: saved
 * balances, level cards and their locks, swiping, unlocking, the store, the ad bonus, sound and
 * poster taps. Each test inherits Play, so it starts from its own empty prefs file with the
 * console captured, and Run returns only what its own commands printed. Prefs set before
 * Host.Start act as the saved game the scene loads; with none saved the menu shows 3.000 money and
 * 0 crystals.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// The one-second wait lets the opening fade finish, which the first test shows is still
    /// printed straight after Start.
    /// </summary>
    string StartMenu()
    {
        Host.Start("Menu");
        return Run("wait 1", "show");
    }

    [Fact]
    public void MenuStartShowsSavedMoneyAndUnlockedLevels()
    {
        PlayerPrefs.SetFloat("Money", 1234567.0f);
        PlayerPrefs.SetInt("Crystals", 4);
        // Cards read the key one below their level number: the saved Level2 key opens the Level3
        // card, while the Level2 card stays locked because Level1 is unset.
        PlayerPrefs.SetString("Level2", "unlocked");
        Host.Start("Menu");
        Assert.Contains("fade: ", Host.Show());
        string shown = Run("wait 1", "show");
        Assert.DoesNotContain("fade: ", shown);
        Assert.Contains("Money: 1.234.567 | Crystals: 4", shown);
        Assert.True(PlayerPrefs.HasKey("Level0"));
        // Cards sit 8 apart in x, and the one at x 0 is scaled to 1.2 while the others stay at
        // 1.0.
        Assert.Contains("card Level1: x 0.00, scale 1.20\ncard Level2: x 8.00, scale 1.00, locked\ncard Level3: x 16.00, scale 1.00\n", shown);
        Run("key Escape");
        Assert.True(Application.quitting);
    }

    [Theory]
    [InlineData("Menu", "Money: ")]
    [InlineData("Level1", "MoneyText: ")]
    public void MoneyTextGroupsAndShortensBillions(string scene, string label)
    {
        // Each pair is saved and the scene restarted: 1234567 is grouped with dots as 1.234.567,
        // 3000000000 is shortened to 3 G, and both scenes format money the same way.
        foreach ((float money, string text) in new[] { (0.0f, "0"), (1234567.0f, "1.234.567"), (3000000000.0f, "3 G") })
        {
            PlayerPrefs.SetFloat("Money", money);
            Host.Start(scene);
            Assert.Contains(label + text + " |", Host.Show());
        }
    }

    [Fact]
    public void SwipeGlidesAndSnapsToTheNearestCard()
    {
        StartMenu();
        Run("swipe 800 200");
        // Straight after a right-to-left swipe the next card is still gliding, somewhere between x
        // 0.5 and 6.
        Assert.InRange(Get<LevelCard>("Card1").transform.position.x, 0.5f, 6.0f);
        string shown = Run("wait 2", "show");
        Assert.Contains("card Level2: x 0.00, scale 1.20", shown);
        // Once snapped, only the card in focus and its poster stay active.
        Assert.Contains("Card0 (off), Poster0 (off), Card1, Poster1, Card2 (off)", shown);

        RectTransform panel = Get<RectTransform>("LevelPanel");
        // With the panel's y moved to 100, swiping back and snapping must reset only x, leaving y
        // at 100.
        panel.anchoredPosition = new Vector2(panel.anchoredPosition.x, 100.0f);
        Run("swipe 200 800", "wait 2");
        Assert.Equal(new Vector2(0.0f, 100.0f), panel.anchoredPosition);

        // A popup opens while a finger drags the panel, then the finger lifts.
        Input.SetTouch(800.0f, 960.0f, TouchPhase.Began);
        // A frame between touch phases lets each phase be read on its own before the store opens
        // over the drag and the finger lifts.
        Engine.Frame(0.1f);
        Input.SetTouch(600.0f, 960.0f, TouchPhase.Moved);
        Engine.Frame(0.1f);
        Run("tap StoreButton");
        Input.SetTouch(600.0f, 960.0f, TouchPhase.Ended);
        Assert.DoesNotContain("Exception", Run("wait 1"));
    }

    [Fact]
    public void TappingTheUnlockedCardLoadsItsLevel()
    {
        StartMenu();
        string printed = Run("tap Card0", "wait 1", "show");
        Assert.Contains("Analytics: Level Start (Level=Level1)", printed);
        Assert.Contains("scene: Level1", printed);
    }

    [Fact]
    public void LockedCardOpensTheUnlockPopupButNotWhileThePanelMoves()
    {
        StartMenu();
        // A tap while the panel still glides is ignored; after two seconds of rest the same tap
        // opens the popup, and waiting after that does not leave the menu.
        Assert.DoesNotContain("UnlockPopup", Run("swipe 800 200", "tap Card1", "show"));
        Assert.Contains("popups: UnlockPopup", Run("wait 2", "tap Card1", "show"));
        Assert.Contains("scene: Menu", Run("wait 1", "show"));
    }

    [Fact]
    public void UnlockingALevelDebitsCrystalsOrMoney()
    {
        PlayerPrefs.SetInt("Crystals", 3);
        PlayerPrefs.SetFloat("Money", 25000.0f);
        StartMenu();
        Run("swipe 800 200", "wait 2", "tap Card1", "tap UnlockCrystal");
        Run("swipe 800 200", "wait 2", "tap Card2", "tap UnlockMoney");
        string shown = Run("show");
        // From 3 crystals and 25000 money the balances end at 0 and 5.000, so here the crystal
        // price is 3 and the money price 20000.
        Assert.Contains("Money: 5.000 | Crystals: 0", shown);
        Assert.DoesNotContain("locked", shown);
        // Restarting shows the unlocks were saved under the keys one below the cards' level
        // numbers.
        Host.Start("Menu");
        Assert.True(PlayerPrefs.HasKey("Level1") && PlayerPrefs.HasKey("Level2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Crystals"));
    }

    [Fact]
    public void UnlockingWithoutEnoughWarns()
    {
        // With the unsaved defaults of 3.000 money and 0 crystals neither unlock is affordable:
        // each warns, the balances stay and the card stays locked.
        StartMenu();
        Run("swipe 800 200", "wait 2", "tap Card1");
        Assert.Contains("PopupMessage: You don't have enough crystals.", Run("tap UnlockCrystal", "show"));
        Run("tap PopupClose", "tap Card1");
        string shown = Run("tap UnlockMoney", "show");
        Assert.Contains("PopupMessage: You don't have enough money.", shown);
        Assert.Contains("Money: 3.000 | Crystals: 0", shown);
        Assert.Contains("card Level2: x 0.00, scale 1.20, locked", shown);
    }

    [Fact]
    public void StoreTradesCrystalsAndMoney()
    {
        PlayerPrefs.SetInt("Crystals", 2);
        StartMenu();
        Run("tap StoreButton", "tap TradeTab", "tap TradeCrystal");
        Assert.False(Get<Button>("TradeCrystal").interactable);
        Assert.Contains("BuyTab, TradeTab (off)", Run("show"));
        string shown = Run("tap TradeConfirm", "show");
        // Crystals went from 2 to 1 and money from 3.000 to 4000, so this trade gives 1000 for a
        // crystal; confirming also closes the store.
        Assert.Contains("Money: 4000 | Crystals: 1", shown);
        Assert.DoesNotContain("StorePopup", shown);

        // The money-to-crystal trade is refused at 4000 and changes nothing.
        shown = Run("tap StoreButton", "tap TradeTab", "tap TradeMoney", "tap TradeConfirm", "show");
        Assert.Contains("PopupMessage: You don't have enough money.", shown);
        Assert.Contains("Money: 4000 | Crystals: 1", shown);

        Assert.DoesNotContain("Buy Clicked", Run("tap PopupClose", "tap StoreButton", "tap BuyConfirm"));
        Assert.Contains("StorePopup", Run("show"));
        Assert.DoesNotContain("StorePopup", Run("tap StoreClose", "show"));
    }

    [Fact]
    public void BuyingCrystalsIsUnpaidUntilAPurchaseIsProcessed()
    {
        StartMenu();
        // Without a processed purchase, buying crystal_6 only reports a failure and credits
        // nothing.
        string printed = Run("tap StoreButton", "tap crystal_6", "tap BuyConfirm", "show");
        Assert.Contains("Purchase failed", printed);
        Assert.Contains("Money: 3.000 | Crystals: 0", printed);

        // Calling ProcessPurchase directly credits the product: crystal_12 gives 12 crystals and
        // raises money from 3.000 to 9.000.
        Get<Store>("Store").ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("crystal_12", ProductType.Consumable))));
        Assert.Contains("Money: 9.000 | Crystals: 12", Run("show"));
    }

    [Fact]
    public void TenWatchedAdsPayAndHideTheBonusForADay()
    {
        StartMenu();
        Assert.Contains("popups: BonusPopup", Run("tap BonusButton", "show"));
        // Ten watched ads raise money from 3.000 to 8.000; the tenth shows the daily limit message
        // and hides both the bonus button and WatchAd.
        for (int i = 0; i < 10; i++) Run("tap BonusButton", "tap WatchAd");
        string shown = Run("show");
        Assert.Contains("Money: 8.000", shown);
        Assert.Contains("You got all the coins available today.", shown);
        Assert.DoesNotContain("BonusButton", shown);
        Assert.DoesNotContain("WatchAd", shown);
        Assert.Contains("Nothing to tap: WatchAd", Run("tap PopupClose", "tap WatchAd"));
        Assert.Contains("Money: 8.000", Run("show"));
        Assert.Equal(10, PlayerPrefs.GetInt("WatchedTimes"));

        // The count and cooldown survive a restart; moving the saved CooldownDate, a
        // DateTime.ToBinary value as text, 25 hours back ends the cooldown and deletes
        // WatchedTimes.
        Assert.DoesNotContain("BonusButton", StartMenu());
        PlayerPrefs.SetString("CooldownDate", DateTime.Now.AddHours(-25).ToBinary().ToString());
        Assert.Contains("BonusButton", StartMenu());
        Assert.False(PlayerPrefs.HasKey("WatchedTimes"));

        // On this platform the bonus button stays hidden even with the cooldown over; Play.Dispose
        // restores the platform afterwards.
        Application.platform = RuntimePlatform.WSAPlayerX64;
        Assert.DoesNotContain("BonusButton", StartMenu());
    }

    [Fact]
    public void SoundButtonSwapsSpritesAndSnapshotsWithOneManager()
    {
        StartMenu();
        SoundManager manager = SoundManager.instance;
        bool wasOn = manager.soundOn;
        string shown = Run("tap SoundButton", "show");
        Assert.Contains("sound button: " + (wasOn ? "SoundOff" : "SoundOn"), shown);
        // Turning sound off gives mixer weights 0 and 1, turning it on 1 and 0, and the button
        // sprite follows.
        Assert.Equal(wasOn ? new[] { 0.0f, 1.0f } : new[] { 1.0f, 0.0f }, manager.mixer.weights);
        Assert.Equal(!wasOn, manager.soundOn);

        // Loading a level keeps the menu's SoundManager: the same instance, and only one object
        // carrying one.
        Run("tap Card0", "wait 1");
        Assert.Same(manager, SoundManager.instance);
        Assert.Single(Engine.objects, g => g.GetComponent<SoundManager>() != null);
    }

    [Fact]
    public void PosterTapsPassOnlyOnOpaquePixels()
    {
        StartMenu();
        Image poster = Get<Image>("Poster0");
        // Pixel (1,1) is made transparent and the poster re-sliced with 10-unit borders; the test
        // expects the given point to land on that pixel only under sliced mapping, so the tap
        // passes through there, while simple mapping hits the poster and starts the level.
        poster.sprite.texture.SetPixel(1, 1, new Color(0.0f, 0.0f, 0.0f, 0.0f));
        poster.sprite = new Sprite("Sliced", poster.sprite.texture, poster.sprite.textureRect, new Vector4(10.0f, 10.0f, 10.0f, 10.0f));
        poster.type = Image.Type.Sliced;
        Assert.Contains("The tap goes through Poster0", Run("tap Poster0 537.62 956.42"));
        poster.type = Image.Type.Simple;
        Assert.Contains("Level Start", Run("tap Poster0 537.62 956.42", "wait 1"));
    }

    [Fact]
    public void SkinLoaderSetsButtonAndSoundButtonSprites()
    {
        StartMenu();
        SkinLoader skin = new GameObject("Skin").AddComponent<SkinLoader>();
        skin.myButton = Get<Button>("StoreButton");
        skin.soundButton = Get<SoundButton>("SoundButton");
        skin.myImage = Get<Image>("SoundButton");
        Sprite[] sprites = Enumerable.Range(0, 4).Select(i => new Sprite("Skin" + i, null, new Rect(), new Vector4())).ToArray();
        skin.SetButtonTransitionImages(sprites[0]);
        Assert.Same(sprites[0], skin.myButton.spriteState.pressedSprite);
        Assert.Same(sprites[0], skin.myButton.spriteState.disabledSprite);
        skin.myImage.sprite = sprites[1];
        // The three-sprite overload keeps the image's current sprite as normalOnImage and assigns
        // its arguments to pressedOnImage, normalOffImage and pressedOffImage in order.
        skin.SetButtonTransitionImages(sprites[2], sprites[3], sprites[0]);
        Assert.Equal(new[] { sprites[1], sprites[2], sprites[3], sprites[0] }, new[] { skin.soundButton.normalOnImage, skin.soundButton.pressedOnImage, skin.soundButton.normalOffImage, skin.soundButton.pressedOffImage });
    }

    [Fact]
    public void PopupRunsItsCallbackOnce()
    {
        StartMenu();
        Popup popup = Get<Popup>("PopupController");
        int calls = 0;
        popup.OpenPopUp(PopUpMessages.msgUnlockLevel, PopUpType.Decision, 3, () => calls++);
        Assert.Contains("PopupConfirmText: Unlock", Run("show"));
        // Confirming by tap and then calling ConfirmClicked again must still run the callback only
        // once, and the popup flag is cleared.
        Run("tap PopupConfirm");
        popup.ConfirmClicked();
        Assert.Equal(1, calls);
        Assert.False(Globals.isPopupOpen);
    }
}
