/*
 * The scenes, built in code as a scene file would set them: the project's components with their
 * public fields set, the tagged objects, and each button, toggle and field wired to the game's
 * method it calls. Placeholder art is blank and opaque.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class Scenes
{
    /// <summary>
    /// All three levels share the SlotMachine builder, and the menu makes one card for each name,
    /// in this order.
    /// </summary>
    static readonly string[] levelNames = { "Level1", "Level2", "Level3" };

    public static void Register()
    {
        SceneManager.Register("Menu", Menu);
        foreach (string level in levelNames) SceneManager.Register(level, SlotMachine);
        SceneManager.Register("Simulator", Simulator);
    }

    #region helpers
    /// <summary>
    /// The parent is set before the local position, so x and y are offsets from the parent; active
    /// false leaves the object off from the start.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true, float x = 0.0f, float y = 0.0f)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, Action click, bool interactable = true)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        button.onClick = click;
        button.interactable = interactable;
        return button;
    }

    /// <summary>
    /// The end-edit handler ignores the value passed in and hands over the field itself, so
    /// handlers read field.text, which Host's "type" sets before calling onEndEdit.
    /// </summary>
    static InputField Field(string name, GameObject parent, string text, Action<InputField> endEdit)
    {
        InputField field = Obj(name, parent).AddComponent<InputField>();
        field.text = text;
        field.onEndEdit = value => endEdit(field);
        return field;
    }

    /// <summary>
    /// A blank texture of width by height pixels, 4 by 4 by default, with the sprite's rect
    /// covering all of it and no border.
    /// </summary>
    static Sprite Art(string name, int width = 4, int height = 4)
    {
        return new Sprite(name, new Texture2D(width, height), new Rect(0.0f, 0.0f, width, height), new Vector4());
    }

    /// <summary>
    /// A scene's root stays inactive while it is built, so Awake and OnEnable run once its fields
    /// are set, as when a scene file loads.
    /// </summary>
    static GameObject Root(string name)
    {
        return Obj(name, null, false);
    }

    /// <summary>
    /// The SoundManager is a root of its own, not under the canvas, and is switched on at once,
    /// before the scene's canvas; the On snapshot gets weight 1 and the Off snapshot weight 0.
    /// </summary>
    static void Common(GameObject canvas)
    {
        GameObject sound = Root("SoundManager");
        SoundManager manager = sound.AddComponent<SoundManager>();
        manager.snapshots = new[] { new AudioMixerSnapshot("SoundOn"), new AudioMixerSnapshot("SoundOff") };
        manager.weights = new[] { 1.0f, 0.0f };
        manager.mixer = new AudioMixer();
        sound.SetActive(true);

        GameObject fader = Obj("Fader", canvas);
        // The fader is tagged "SceneFader" so a lookup by tag finds it, and it sits under the
        // canvas, which Common's caller activates last.
        fader.tag = "SceneFader";
        SceneFader sceneFader = fader.AddComponent<SceneFader>();
        sceneFader.fadeImage = fader.AddComponent<Image>();
        // Half a second is 30 of Host's frames; SceneFader's progress goes 0 to 1 as its timer
        // reaches this value.
        sceneFader.fadeTime = 0.5f;
    }

    static void SoundToggle(GameObject parent)
    {
        // The Image on the same object is what Show reads the sound button's sprite name from; the
        // six sprites cover on and off in normal, highlight and pressed states.
        GameObject g = Obj("SoundButton", parent);
        g.AddComponent<Image>();
        SoundButton soundButton = g.AddComponent<SoundButton>();
        g.AddComponent<Button>().onClick = soundButton.MusicButtonClicked;
        soundButton.normalOnImage = Art("SoundOn");
        soundButton.highlightOnImage = Art("SoundOnHighlight");
        soundButton.pressedOnImage = Art("SoundOnPressed");
        soundButton.normalOffImage = Art("SoundOff");
        soundButton.highlightOffImage = Art("SoundOffHighlight");
        soundButton.pressedOffImage = Art("SoundOffPressed");
    }
    #endregion helpers

    #region Menu
    static void Menu()
    {
        // Every component added under this root stays asleep until canvas.SetActive(true) at the
        // end of Menu.
        GameObject canvas = Root("Canvas");
        // The card panel's canvas sits in the world at a hundredth of a unit a pixel.
        canvas.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);
        Common(canvas);

        // The MenuController object is tagged as a scene file would tag it; money and crystal
        // labels sit straight on the canvas.
        GameObject menuObject = Obj("MenuController", canvas);
        menuObject.tag = "MenuController";
        MenuController menu = menuObject.AddComponent<MenuController>();
        menu.txtPlayerMoney = Label("Money", canvas);
        menu.txtCrystals = Label("Crystals", canvas);
        SoundToggle(canvas);

        // One Popup is shared by the store, the level selector and the bonus button; its window
        // starts closed, with the confirm label under the confirm button.
        Popup popUp = Obj("PopupController", canvas).AddComponent<Popup>();
        popUp.popUpObject = Obj("WarningPopup", canvas, false);
        popUp.txtMessage = Label("PopupMessage", popUp.popUpObject);
        popUp.confirmButton = Btn("PopupConfirm", popUp.popUpObject, popUp.ConfirmClicked).gameObject;
        popUp.txtConfirm = Label("PopupConfirmText", popUp.confirmButton);
        Btn("PopupClose", popUp.popUpObject, popUp.CloseClicked);

        Store store = Obj("Store", canvas).AddComponent<Store>();
        store.popUp = popUp;
        // The block panel and the store window both start inactive, so "show" lists StorePopup
        // under popups only once it is opened.
        store.blockPanel = Obj("BlockPanel", canvas, false);
        store.storePopup = Obj("StorePopup", canvas, false);
        Btn("StoreButton", canvas, store.OpenStorePopUp);
        Btn("StoreClose", store.storePopup, store.CloseStorePopUp);
        // Tab index 0 and 1 match popupSheets' order; the buy tab starts non-interactable because
        // the buy sheet is the one made active.
        store.btnSheets = new[] { Btn("BuyTab", store.storePopup, () => store.ChangeSheet(0), false), Btn("TradeTab", store.storePopup, () => store.ChangeSheet(1)) };
        // Ten crystal products, each becoming an option button named after its enum value, as
        // Sheet does.
        SheetOptions buySheet = Sheet("BuySheet", store, StoreSheets.BuySheet, true,
            new[] { StoreProductsID.crystal_6, StoreProductsID.crystal_12, StoreProductsID.crystal_20, StoreProductsID.crystal_26, StoreProductsID.crystal_35, StoreProductsID.crystal_41, StoreProductsID.crystal_50, StoreProductsID.crystal_56, StoreProductsID.crystal_65, StoreProductsID.crystal_75 });
        // A crystal buys 1000 money; 5000 money buy a crystal.
        SheetOptions tradeSheet = Sheet("TradeSheet", store, StoreSheets.TradeSheet, false, new[] { StoreProductsID.TradeCrystal, StoreProductsID.TradeMoney });
        // Option 0 is TradeCrystal and option 1 is TradeMoney, matching the order of the product
        // array above.
        tradeSheet.btnOptions[0].GetComponent<OptionInfo>().crystalTradeAmount = 1;
        tradeSheet.btnOptions[0].GetComponent<OptionInfo>().moneyTradeAmount = 1000;
        tradeSheet.btnOptions[1].GetComponent<OptionInfo>().crystalTradeAmount = 1;
        tradeSheet.btnOptions[1].GetComponent<OptionInfo>().moneyTradeAmount = 5000;
        // Order matters: index 0 is the buy sheet and 1 the trade sheet, the same indexes the tab
        // buttons pass to ChangeSheet.
        store.popupSheets = new[] { buySheet, tradeSheet };

        GameObject panel = Obj("LevelPanel", canvas);
        LevelSelector selector = panel.AddComponent<LevelSelector>();
        selector.store = store;
        selector.popUp = popUp;
        selector.menuController = menu;
        selector.maxScale = 1.2f;
        // Matches the spacing of the cards below: local x 0, 800 and 1600, which at the canvas's
        // 0.01 scale are 0, 8 and 16 world units, as Show prints.
        selector.cardsDistance = 800.0f;
        selector.sensitivity = 1.0f;
        selector.smoothTime = 10.0f;
        selector.decelerationTime = 0.5f;
        // One lock panel per level name; each card's lock is its direct child, which is what Show
        // tests to print "locked".
        selector.unlockPanels = new GameObject[levelNames.Length];
        for (int i = 0; i < levelNames.Length; i++)
        {
            GameObject card = Obj("Card" + i, panel, true, i * selector.cardsDistance);
            LevelCard levelCard = card.AddComponent<LevelCard>();
            levelCard.levelName = levelNames[i];
            // Both the card's background and its poster call LevelClicked with the same card; only
            // card 0 starts interactable.
            levelCard.btnBackground = card.AddComponent<Button>();
            levelCard.btnBackground.onClick = () => selector.LevelClicked(levelCard);
            levelCard.btnBackground.interactable = i == 0;
            levelCard.btnPoster = Btn("Poster" + i, card, () => selector.LevelClicked(levelCard), i == 0);
            Image poster = levelCard.btnPoster.gameObject.AddComponent<Image>();
            // The poster's 100 by 150 art is drawn at 400 by 600; the RaycastMask on it is the
            // kind of component Host's "tap NAME X Y" consults for a point.
            poster.sprite = Art("Poster" + i, 100, 150);
            ((RectTransform)poster.transform).sizeDelta = new Vector2(400.0f, 600.0f);
            levelCard.btnPoster.gameObject.AddComponent<RaycastMask>();
            // Every card, card 0 included, starts with an active lock panel.
            selector.unlockPanels[i] = Obj("Lock" + i, card);
        }
        selector.unlockPopup = Obj("UnlockPopup", canvas, false);
        // The message text gets " 3 crystals or 20.000" appended to the shared unlock message.
        Label("UnlockMessage", selector.unlockPopup, PopUpMessages.msgUnlockLevel + " 3 crystals or 20.000");
        // true asks to unlock with crystals and false with money, per the button names.
        Btn("UnlockCrystal", selector.unlockPopup, () => selector.UnlockLevel(true));
        Btn("UnlockMoney", selector.unlockPopup, () => selector.UnlockLevel(false));
        // Closing hides the window and tells the selector popups are no longer open.
        Btn("UnlockClose", selector.unlockPopup, () => { selector.unlockPopup.SetActive(false); selector.ChangePopUpsState(false); });

        BonusPopupButton bonus = Obj("Bonus", canvas).AddComponent<BonusPopupButton>();
        bonus.levelSelector = selector;
        bonus.popUp = popUp;
        bonus.bonusCoins = 500.0f;
        // The bonus button opens a window that starts inactive and offers 500 coins for watching
        // an ad.
        bonus.bonusButton = Btn("BonusButton", canvas, bonus.OpenBonusPopup).gameObject;
        bonus.bonusPopup = Obj("BonusPopup", canvas, false);
        Label("BonusMessage", bonus.bonusPopup, "Watch a video and win 500 coins!");
        Btn("WatchAd", bonus.bonusPopup, bonus.WatchAdClicked);
        Btn("BonusClose", bonus.bonusPopup, () => { bonus.bonusPopup.SetActive(false); selector.ChangePopUpsState(false); });

        // Activated last, as the Root helper requires, so every component sees its fields already
        // set.
        canvas.SetActive(true);
    }

    static SheetOptions Sheet(string name, Store store, StoreSheets sheetType, bool active, StoreProductsID[] products)
    {
        // Only the sheet with active true starts shown; the other stays inactive under the store
        // window.
        GameObject g = Obj(name, store.storePopup, active);
        SheetOptions sheet = g.AddComponent<SheetOptions>();
        sheet.thisStoreSheet = sheetType;
        sheet.store = store;
        sheet.btnOptions = new Button[products.Length];
        for (int i = 0; i < products.Length; i++)
        {
            // Created with no click first, because the click needs the OptionInfo added just
            // after.
            Button option = Btn(products[i].ToString(), g, null);
            OptionInfo info = option.gameObject.AddComponent<OptionInfo>();
            info.optionIndex = i;
            info.productID = products[i];
            // info is declared inside the loop, so each button selects its own option.
            option.onClick = () => sheet.SelectOption(info);
            sheet.btnOptions[i] = option;
        }
        // The confirm button's name swaps "Sheet" for "Confirm": BuySheet gets BuyConfirm,
        // TradeSheet gets TradeConfirm.
        Btn(name.Replace("Sheet", "Confirm"), g, sheet.ConfirmOptionClicked);
        return sheet;
    }
    #endregion Menu

    #region Slot machine
    static void SlotMachine()
    {
        // Built once for each level name; the canvas has no 0.01 scale here.
        GameObject canvas = Root("Canvas");
        Common(canvas);

        GameObject controller = Obj("GameController", canvas);
        // Tagged like the menu's controller; GameLevels sits on the same object and serves the
        // menu button.
        controller.tag = "GameController";
        GameController game = controller.AddComponent<GameController>();
        GameLevels gameLevels = controller.AddComponent<GameLevels>();
        game.sequenceFX = controller.AddComponent<SequenceFX>();
        game.txtBet = Label("BetText", canvas);
        game.txtWin = Label("WinText", canvas);
        game.txtPlayerMoney = Label("MoneyText", canvas);

        game.slots = new SlotColumn[5];
        for (int c = 0; c < game.slots.Length; c++)
        {
            // Five columns at local x 0, 200, …, 800, each with its own AudioSource.
            GameObject column = Obj("Column" + c, canvas, true, c * 200.0f);
            column.AddComponent<AudioSource>();
            game.slots[c] = column.AddComponent<SlotColumn>();
            game.slots[c].randomizeIcons = true;
            game.slots[c].iconsRects = new RectTransform[10];
            for (int k = 0; k < 10; k++)
            {
                // Icons Icon01…Icon10 sit at y (k-1)×150, i.e. -150, 0, 150 … 1200; before any
                // move Show's rows at 150, 0, -150 read Icon03, Icon02, Icon01.
                game.slots[c].iconsRects[k] = (RectTransform)Obj("Icon" + (k + 1).ToString("00"), column, true, 0.0f, (k - 1) * 150.0f).transform;
            }
        }

        // Eleven lines named Line1…Line11, one per top amount on the lines menu; renderers start
        // off, so Show lists no lit lines.
        game.lines = new LineFeedback[11];
        for (int i = 0; i < game.lines.Length; i++)
        {
            GameObject line = Obj("Line" + (i + 1), canvas);
            game.lines[i] = line.AddComponent<LineFeedback>();
            game.lines[i].lineRenderer = line.AddComponent<UILineRenderer>();
            game.lines[i].lineRenderer.enabled = false;
            // Each line starts with its single LightOn marker off and its LightOff marker on.
            game.lines[i].lightOnSprite = new[] { Obj("LightOn", line, false) };
            game.lines[i].lightOffSprite = new[] { Obj("LightOff", line) };
            game.lines[i].flashFrequence = 0.2f;
            game.lines[i].flashDuration = 1.0f;
        }

        game.btnRoll = Btn("RollButton", canvas, game.StartSpin);
        game.btnMenu = Btn("MenuButton", canvas, gameLevels.MenuButtonClicked);
        // The max, lines, bet and auto roll buttons get no click here; Submenu and the MaxOption
        // wiring below set their clicks.
        game.btnMaxLines = Btn("MaxButton", canvas, null);
        Button linesButton = Btn("LinesButton", canvas, null);
        Button betButton = Btn("BetButton", canvas, null);
        Button autoRollButton = Btn("AutoRollButton", canvas, null);
        // The auto roll button's Image is what the controller holds, not the Button itself.
        game.autoRollButton = autoRollButton.gameObject.AddComponent<Image>();
        MaxOption maxOption = game.btnMaxLines.gameObject.AddComponent<MaxOption>();
        game.btnMaxLines.onClick = maxOption.SelectMaxLines;
        game.maxOption = maxOption;
        maxOption.txtLines = Label("LinesAmount", linesButton.gameObject, "0");
        maxOption.txtBet = Label("BetAmount", betButton.gameObject, "0");
        // Lines offers 1 to 11 and bet 1 to 100; game.subMenus keeps lines, bet and auto roll in
        // that order, while the auto roll options go only to a local.
        maxOption.lineSubMenus = Submenu("LinesMenu", "Lines", SubmenuType.Lines, new[] { 1, 3, 5, 7, 9, 11 }, linesButton, canvas, game, out maxOption.lineOptions);
        maxOption.betSubMenus = Submenu("BetMenu", "Bet", SubmenuType.Bet, new[] { 1, 5, 10, 25, 50, 100 }, betButton, canvas, game, out maxOption.betOptions);
        SubMenuOptions[] autoRollOptions;
        game.subMenus = new[] { maxOption.lineSubMenus, maxOption.betSubMenus, Submenu("AutoRollMenu", "Auto", SubmenuType.AutoRoll, new[] { 5, 10, 25, 50 }, autoRollButton, canvas, game, out autoRollOptions) };

        game.autoRollPanel = (RectTransform)Obj("AutoRollPanel", canvas).transform;
        game.autoRollPanel.sizeDelta = new Vector2(600.0f, 150.0f);
        // Starting at y 150 makes Show report the panel "out".
        game.autoRollPanel.anchoredPosition = new Vector2(0.0f, 150.0f);
        game.txtAutoRollInfo = Label("AutoRollInfo", game.autoRollPanel.gameObject);
        Button cancel = Btn("CancelAutoRoll", game.autoRollPanel.gameObject, game.CancelAutoRoll);
        game.autoRollCancelButton = cancel.gameObject.AddComponent<Image>();
        // With its Image off the cancel button fails Host's Visible check, so "tap CancelAutoRoll"
        // finds nothing until the image is turned on.
        game.autoRollCancelButton.enabled = false;

        game.rollAudio = Obj("RollAudio", canvas).AddComponent<AudioSource>();
        game.winAudios = new AudioSource[5];
        for (int i = 0; i < game.winAudios.Length; i++) game.winAudios[i] = Obj("WinAudio" + i, canvas).AddComponent<AudioSource>();
        string[] effects = { "BigWin", "HugeWin", "MegaWin" };
        game.winEffects = new GameObject[effects.Length];
        for (int i = 0; i < effects.Length; i++)
        {
            game.winEffects[i] = Obj(effects[i], canvas, false);
            // Each win effect starts inactive, carries a deactivator set to 2.5 s, and has a
            // Ribbon child with its own Animator.
            game.winEffects[i].AddComponent<EffectsDeactivator>().deactiveTime = 2.5f;
            GameObject ribbon = Obj("Ribbon", game.winEffects[i]);
            ribbon.AddComponent<EffectRibbonAnimation>().ribbonAnim = ribbon.AddComponent<Animator>();
        }

        // The crystal bar starts empty; its fill rate is set on the controller, not on the image.
        game.crystalBar = Obj("CrystalBar", canvas).AddComponent<Image>();
        game.crystalBar.fillAmount = 0.0f;
        game.crystalBarFillRate = 5.0f;
        game.crystalRewardEffect = Obj("CrystalReward", canvas, false);
        // The crystal reward effect gets 4.8 s and the fill effect 1.0 s, both starting inactive.
        game.crystalRewardEffect.AddComponent<EffectsDeactivator>().deactiveTime = 4.8f;
        game.crystalFillEffect = Obj("CrystalFill", canvas, false);
        game.crystalFillEffect.AddComponent<EffectsDeactivator>().deactiveTime = 1.0f;

        game.optionsPopup = Obj("OptionsPopup", canvas, false);
        // The options window carries its own SoundButton and a close button, and starts inactive.
        SoundToggle(game.optionsPopup);
        Btn("OptionsClose", game.optionsPopup, () => game.optionsPopup.SetActive(false));

        canvas.SetActive(true);
    }

    static SubMenus Submenu(string name, string prefix, SubmenuType type, int[] amounts, Button open, GameObject canvas, GameController game, out SubMenuOptions[] options)
    {
        GameObject g = Obj(name, canvas);
        // The Animator must sit beside SubMenus: Host's Visible hides this menu's options until
        // that Animator's "Up" bool is true.
        g.AddComponent<Animator>();
        SubMenus submenu = g.AddComponent<SubMenus>();
        submenu.submenuType = type;
        submenu.btnOpenSubMenu = open;
        submenu.btnMaxOption = game.btnMaxLines;
        // Replaces any earlier click on the open button, so that button now only shows or hides
        // this menu.
        open.onClick = submenu.ShowHideSubmenu;
        options = new SubMenuOptions[amounts.Length];
        submenu.submenuButtons = new Button[amounts.Length];
        for (int i = 0; i < amounts.Length; i++)
        {
            // Options are named prefix plus amount, e.g. "Lines5", "Bet25", "Auto10", which are
            // the names "tap" uses.
            SubMenuOptions option = Obj(prefix + amounts[i], g).AddComponent<SubMenuOptions>();
            option.index = i;
            option.amount = amounts[i];
            submenu.submenuButtons[i] = option.gameObject.AddComponent<Button>();
            // option is declared inside the loop, so each button selects its own option.
            submenu.submenuButtons[i].onClick = () => submenu.SelectOption(option);
            options[i] = option;
        }
        return submenu;
    }
    #endregion Slot machine

    #region Simulator
    static void Simulator()
    {
        // No Common call here, so the simulator scene has neither a SoundManager nor a fader.
        GameObject canvas = Root("Canvas");
        RollSimulator simulator = Obj("RollSimulator", canvas).AddComponent<RollSimulator>();
        // These first four values match the starting texts of the Lines, Bet, Iterations and
        // Budget fields below.
        simulator.playerMoney = 10000.0f;
        simulator.maxIterations = 1000;
        simulator.linesBet = 11;
        simulator.bet = 1;
        simulator.lineOptions = new[] { 1, 3, 5, 7, 9, 11 };
        simulator.betOptions = new[] { 1, 5, 10, 25, 50, 100 };
        simulator.txtOutput01 = Label("Output1", canvas);
        simulator.txtOutput02 = Label("Output2", canvas);
        simulator.txtOutput03 = Label("Output3", canvas);
        simulator.columns = new RollSimulator.ColumnsSimulation[5];
        for (int c = 0; c < simulator.columns.Length; c++) simulator.columns[c] = new RollSimulator.ColumnsSimulation();
        // Only column 0 gets icon names here, Icon01…Icon10; the other columns keep what
        // ColumnsSimulation starts with.
        for (int k = 0; k < 10; k++) simulator.columns[0].iconsPosition[k] = "Icon" + (k + 1).ToString("00");

        Field("LinesField", canvas, "11", simulator.SetLinesBet);
        Field("BetField", canvas, "1", simulator.SetBetValue);
        Field("IterationsField", canvas, "1000", simulator.SetIterations);
        Field("BudgetField", canvas, "10000", simulator.SetPlayerBudget);
        // The three income fields start at 8, 0.5 and 12; their values are set only in the field
        // text.
        Field("IncomeBalancing", canvas, "8", simulator.ChangeIncomeBalancing);
        Field("IncomeProgression", canvas, "0.5", simulator.ChangeIncomeProgression);
        Field("IncomeWeightPerLine", canvas, "12", simulator.ChangeIncomeWeightPerLine);
        Toggle limit = Obj("LimitToggle", canvas).AddComponent<Toggle>();
        // The handler ignores isOn and passes the toggle itself, so the simulator reads its state
        // from the toggle.
        limit.onValueChanged = isOn => simulator.LimitIterations(limit);
        Toggle maxBet = Obj("MaxBetToggle", canvas).AddComponent<Toggle>();
        maxBet.onValueChanged = isOn => simulator.RecalculateMaxBet(maxBet);
        // One field per icon weight and per match table entry, named from 1, holding the current
        // value from Globals.
        for (int i = 0; i < Globals.iconsWeight.Length; i++) Weight("IconWeight" + (i + 1), canvas, i, Globals.iconsWeight[i], simulator.ChangeIconWeight);
        for (int i = 0; i < Globals.matchesTable.Length; i++) Weight("MatchWeight" + (i + 1), canvas, i, Globals.matchesTable[i].matchWeight, simulator.ChangeMatchWeight);

        Btn("SimulateButton", canvas, simulator.Simulate);
        // The runs field does nothing on end edit; MultiSimulation reads it when its button is
        // pressed.
        InputField runs = Field("RunsField", canvas, "10", field => { });
        Btn("MultiSimButton", canvas, () => simulator.MultiSimulation(runs));

        GameObject graphObject = Obj("Graph", canvas);
        Graph graph = graphObject.AddComponent<Graph>();
        simulator.graph = graph;
        graph.mat = new Material();
        graph.lineColor = new Color(0.0f, 1.0f, 0.0f, 1.0f);
        graph.thickness = 2.0f;
        graph.graphObject = Obj("GraphWindow", graphObject, false);
        // The origin and the two axis ends mark an 800 by 600 area centred on the graph window,
        // which starts inactive.
        graph.myRectTransform = (RectTransform)Obj("GraphOrigin", graph.graphObject, true, -400.0f, -300.0f).transform;
        graph.endRectTransformX = (RectTransform)Obj("GraphEndX", graph.graphObject, true, 400.0f, -300.0f).transform;
        graph.endRectTransformY = (RectTransform)Obj("GraphEndY", graph.graphObject, true, -400.0f, 300.0f).transform;
        graph.txtMiddleValue = Label("GraphMiddle", graph.graphObject);
        graph.txtMaxValue = Label("GraphMax", graph.graphObject);
        graph.txtYAxisTitle = Label("GraphYTitle", graph.graphObject, "Iterações");
        graph.btnSort = Btn("SortButton", graph.graphObject, graph.SortValues);
        graph.btnNext = Btn("NextButton", graph.graphObject, graph.ChangeGraph);
        // Next and previous both call ChangeGraph; previous starts non-interactable.
        graph.btnPrevious = Btn("PreviousButton", graph.graphObject, graph.ChangeGraph, false);
        Btn("CloseGraph", graph.graphObject, graph.CloseGraphWindow);

        canvas.SetActive(true);
    }

    static void Weight(string name, GameObject canvas, int index, float value, Action<IconWeightParameter> change)
    {
        IconWeightParameter parameter = null;
        // parameter is still null here but the lambda captures the variable, and it is set just
        // below, before any end edit can run; invariant culture writes 0.5 as "0.5".
        InputField field = Field(name, canvas, value.ToString(System.Globalization.CultureInfo.InvariantCulture), f => change(parameter));
        parameter = field.gameObject.AddComponent<IconWeightParameter>();
        parameter.myInputField = field;
        parameter.iconIndex = index;
    }
    #endregion Simulator
}
