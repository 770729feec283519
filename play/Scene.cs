/*
 * Builds the whole game scene in code: Build creates the managers, sprites and prefabs, then one
 * panel per GAME_SCENE, handing the in-game, result and shop panels to their own builders. The
 * small factories at the end (Add, AddImage, AddButton, Panel, Prefab, Blank) create each object
 * and set its parent, position and sprite. Two arrays indexed by GAME_SCENE, the panels and the
 * back buttons, are filled across these builders and were already given to GameController before
 * being filled. The order of Toppings and Drinks fixes many indexes: food sprites, topping slots,
 * pizza topping images and request images all follow it.
 */
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VeltaRo;

/// <summary>
/// Builds the game's scene as Unity's editor would hold it: every object under an inactive root, the
/// fields filled as the inspector would, buttons calling the method they are named after, prefabs as
/// inactive templates and sprites as blank placeholders named after what they show. The root is
/// activated at the end, so Awake runs on filled fields.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Replaced on every Build. Program's Find and Show start their walk from this object, so
    /// anything not under it, such as the prefabs, is never found or printed.
    /// </summary>
    public static GameObject Root;

    /// <summary>
    /// Index i here is TOPPING_FOOD_ITEM i, food sprite 6 + i, ToppingSlot i and pizza topping
    /// image i, so reordering the entries changes all of those together.
    /// </summary>
    static readonly string[] Toppings = { "tomato sauce", "mushroom", "pepperoni", "cheese" };
    /// <summary>
    /// Drink i uses food sprite 16 + i and FOOD_TYPE 16 + i, so cola is 16 and lemonade is 17.
    /// </summary>
    static readonly string[] Drinks = { "cola", "lemonade" };

    public static void Build()
    {
        // A scene built before this one ends.
        if (Root != null)
            Root.SetActive(false);
        PlayerLoop.Clear();

        // A new root each time, so a rebuilt scene never reuses objects from the old one.
        Root = new GameObject("Scene");
        // Kept inactive until the end of Build, so no component added below wakes before its
        // fields are set.
        Root.SetActive(false);
        Transform root = Root.transform;
        // Ten entries, one per scene this method creates, indexed by (int)GAME_SCENE. INTRO and
        // STAGE_SELECTION never get a back button, so those two entries stay null.
        GameObject[] panels = new GameObject[10];
        Button[] backButtons = new Button[10];

        // Managers; the content is loaded before the saved data that reads it.
        Transform managers = Add(root, "Managers").transform;
        GameController game = Add<GameController>(managers, "GameController");
        game._panels = panels;
        game._backButtons = backButtons;
        game._backButtonHandler = Add<AndroidBackButtonHandler>(managers, "AndroidBackButtonHandler");
        Add<GameContentManager>(managers, "GameContentManager");
        GameDataManager data = Add<GameDataManager>(managers, "GameDataManager");
        // One level per upgradable item, each starting at 1: six tools, three ingredients and two
        // drinks. The drink count matches Drinks.
        data._toolsUpgradeLevel = new List<int> { 1, 1, 1, 1, 1, 1 };
        data._ingrediendtUpgradeLevel = new List<int> { 1, 1, 1 };
        data._drinkUpgradeLevel = new List<int> { 1, 1 };
        StageManager stage = Add<StageManager>(managers, "StageManager");
        // Three goals and three active flags, matching the three goal stars in game and on each
        // stage button.
        stage._goals = new float[3];
        stage._activeGoals = new bool[3];
        // One entry per topping and one per drink, in the order of Toppings and Drinks.
        stage._toppingUnlock = new int[] { 1, 1, 1, 3 };
        stage._drinkUnlock = new int[] { 2, 4 };
        ItemManager items = Add<ItemManager>(managers, "ItemManager");
        CustomerManager customers = Add<CustomerManager>(managers, "CustomerManager");
        CustomerRequestManager requests = Add<CustomerRequestManager>(managers, "CustomerRequestManager");
        UIMenu menu = Add<UIMenu>(managers, "UIMenu");
        AdMobController adMob = Add<AdMobController>(managers, "AdMobController");
        adMob._sBannerId = "pizza-banner";
        adMob._sInterstitilaId = "pizza-interstitial";
        adMob._sRewardedVideAdsId = "pizza-rewarded";
        Add<GooglePlayServiceController>(managers, "GooglePlayServiceController");
        YouappiWrapper youappi = Add<YouappiWrapper>(managers, "YouappiWrapper");
        // The buttons below are named after the method they call, so a click command can reach
        // them by name.
        youappi._tDebug = Add<Text>(youappi.transform, "DebugText");
        AddButton(youappi.transform, "showYouAppiRewardedVideoAd", youappi.showYouAppiRewardedVideoAd);
        AddButton(youappi.transform, "showYouAppiInterstitialAd", youappi.showYouAppiInterstitialAd);
        AddButton(youappi.transform, "showYouAppiInterstitialVideoAd", youappi.showYouAppiInterstitialVideoAd);
        AddButton(youappi.transform, "ClearText", youappi.ClearText);

        MiscManager misc = Add<MiscManager>(root, "FPS");
        // The label sits on the same object as the manager rather than on a child.
        misc.fpsLabel = misc.gameObject.AddComponent<Text>();
        misc.isFPS = true;
        UICoin coins = Add<UICoin>(root, "Coins");
        coins._tCoin = Add<TextMeshProUGUI>(coins.transform, "Gold");
        coins._tDiamond = Add<TextMeshProUGUI>(coins.transform, "Diamond");

        // Sprites and prefabs.
        items._stageButtonSprites = Sprites("stage locked", "stage open");
        items._starSprites = Sprites("star empty", "star full");
        items._foodSprites = new Sprite[18];
        for (int i = 0; i < items._foodSprites.Length; i++)
            items._foodSprites[i] = Blank(i >= 16 ? Drinks[i - 16] : i >= 6 && i < 10 ? Toppings[i - 6] : ((FOOD_TYPE)i).ToString().ToLower());
        // Holds the same Sprite objects as food sprites 16 and 17, not copies.
        items._drinkSprites = new Sprite[] { items._foodSprites[16], items._foodSprites[17] };
        // Each entry holds five upgrade sprites, in the order dough table, desk, oven. This order
        // matches the images given to upgrades._primaryItems in BuildInGame.
        items._primaryItemSprites = new ItemSpritesClass[] { Steps("dough table"), Steps("desk"), Steps("oven") };
        items._secondaryItemSprites = new ItemSpritesClass[] { Steps(Drinks[0] + " machine"), Steps(Drinks[1] + " machine") };
        items._serveItems = new ServeItem[] { PizzaPrefab(items) };
        // The topping and food prefabs get a bare Image with no sprite.
        items._toppingItem = Prefab("Topping").AddComponent<ToppingItem>();
        items._toppingItem.gameObject.AddComponent<Image>();
        items._foodItem = Prefab("Food").AddComponent<FoodItem>();
        items._foodItem.gameObject.AddComponent<Image>();
        items._coin = Prefab("Coin").AddComponent<CoinClass>();
        AddImage(items._coin.transform, "Image", "coin");
        items._coinText = Prefab("CoinText").AddComponent<CoinTextClass>();
        items._coinText._text = items._coinText.gameObject.AddComponent<TextMeshProUGUI>();
        items._coinText._anim = items._coinText.gameObject.AddComponent<Animator>();
        // Both the coin clip and the tips clip call EndAnimation at time 1, so a spawned text ends
        // the same way whichever trigger played.
        items._coinText._anim.AddClipEvent("triggerCoin", 1, "EndAnimation");
        items._coinText._anim.AddClipEvent("triggerTips", 1, "EndAnimation");
        // The pizza and tutorial requests each get four topping images, one per entry of Toppings.
        // The drink request gets none.
        requests._itemRequests = new ItemRequest[] { RequestPrefab("PizzaRequest", "pizza", Toppings), RequestPrefab("TutorialRequest", "pizza", Toppings), RequestPrefab("DrinkRequest", "drink", new string[0]) };
        customers._customer = CustomerPrefab();

        // Intro: its clip ends after 4 seconds.
        UIIntro intro = Add<UIIntro>(Panel(root, panels, GAME_SCENE.INTRO, "Intro"), "IntroClip");
        // The null clip name gives this event to the intro's clip without naming one.
        intro.gameObject.AddComponent<Animator>().AddClipEvent(null, 4, "EndIntroAnimation");
        intro._skipButton = AddButton(intro.transform, "EndIntroAnimation", intro.EndIntroAnimation).gameObject;

        // Title with the savings goal.
        Transform title = Panel(root, panels, GAME_SCENE.TITLE_SCREEN, "Title");
        AddButton(title, "ButtonPlay", menu.ButtonPlay);
        // On the title screen the back action quits.
        backButtons[(int)GAME_SCENE.TITLE_SCREEN] = AddButton(title, "ButtonQuit", menu.ButtonQuit);
        UIAchievement savings = Add<UIAchievement>(title, "Savings");
        savings._animAchieve = savings.gameObject.AddComponent<Animator>();
        savings._progressBar = AddImage(savings.transform, "ProgressBar", "savings bar");
        savings._progressText = Add<Text>(savings.transform, "ProgressText");
        savings._progressBarMicro = AddImage(savings.transform, "MilestoneBar", "milestone bar");
        savings._progressTextMicro = Add<Text>(savings.transform, "MilestoneText");
        savings._textMicroTitle = Add<Text>(savings.transform, "MilestoneReached");
        savings._textMicroTitle2 = Add<Text>(savings.transform, "MilestoneNext");
        savings._tAchievementBuff = Add<Text>(savings.transform, "Buff");
        savings._tJumlahTabung = Add<Text>(savings.transform, "Deposit");
        AddButton(savings.transform, "OpenTabungConfirm", savings.OpenTabungConfirm);
        // A holder for the confirm and hide buttons of a deposit.
        savings._confirmTabung = Add(savings.transform, "Confirm");
        AddButton(savings._confirmTabung.transform, "ButtonTabung", savings.ButtonTabung);
        AddButton(savings._confirmTabung.transform, "HideConfirmation", savings.HideConfirmation);
        savings._ending = AddImage(savings.transform, "Ending", "goal reached").gameObject;

        // Stage selection.
        Transform selection = Panel(root, panels, GAME_SCENE.STAGE_SELECTION, "StageSelection");
        // Five stage buttons, named Stage1 to Stage5, so a click command can name one as
        // Stage3/OnStageButtonPressed.
        menu._stageButtons = new StageButton[5];
        for (int i = 0; i < menu._stageButtons.Length; i++)
        {
            StageButton button = Add<StageButton>(selection, "Stage" + (i + 1));
            menu._stageButtons[i] = button;
            // The Image is added to the child button object, not to the StageButton object itself.
            button._buttonImage = AddButton(button.transform, "OnStageButtonPressed", button.OnStageButtonPressed).gameObject.AddComponent<Image>();
            button._tStage = Add<TextMeshProUGUI>(button.transform, "Label");
            button._starRoot = Add(button.transform, "Stars");
            button._stars = new Image[3];
            // Every star starts empty.
            for (int k = 0; k < 3; k++)
                button._stars[k] = AddImage(button._starRoot.transform, "Star" + (k + 1), "star empty");
            button._newFeatureImage = AddImage(button.transform, "New", "new");
            button._newFeature = button._newFeatureImage.gameObject;
            // Starts inactive, so Find and Show skip it and its children until the game turns it
            // on.
            button._newFeature.SetActive(false);
        }

        Transform confirm = Panel(root, panels, GAME_SCENE.STAGE_CONFIRM, "StageConfirm");
        AddButton(confirm, "ButtonStartStage", menu.ButtonStartStage);
        backButtons[(int)GAME_SCENE.STAGE_CONFIRM] = AddButton(confirm, "ButtonBack", menu.ButtonBack);

        // Must run before the pause panel is built, because the pause buttons read the UIInGame
        // that this call adds to the in-game panel.
        BuildInGame(Panel(root, panels, GAME_SCENE.INGAME, "InGame"), stage, items, customers, backButtons);

        Transform pause = Panel(root, panels, GAME_SCENE.PAUSE, "Pause");
        menu._gamePause = pause.gameObject;
        UIInGame inGame = panels[(int)GAME_SCENE.INGAME].GetComponent<UIInGame>();
        // Resuming is also the back action while paused.
        backButtons[(int)GAME_SCENE.PAUSE] = AddButton(pause, "ButtonResume", inGame.ButtonResume);
        AddButton(pause, "ButtonExit", inGame.ButtonExit);

        BuildResult(Panel(root, panels, GAME_SCENE.RESULT, "Result"), backButtons);
        BuildShop(Panel(root, panels, GAME_SCENE.SHOP, "Shop"), menu, backButtons);

        SupportManager support = Add<SupportManager>(Panel(root, panels, GAME_SCENE.REVIEW, "Review"), "Support");
        AddButton(support.transform, "OnRateUs", support.OnRateUs);
        AddButton(support.transform, "SendEmail", support.SendEmail);
        AddButton(support.transform, "KirimEmail", support.KirimEmail);
        // Placed on the review panel, next to the Support object rather than inside it.
        backButtons[(int)GAME_SCENE.REVIEW] = AddButton(support.transform.parent, "ButtonBack", menu.ButtonBack);

        UIExitScreen exit = Add<UIExitScreen>(Panel(root, panels, GAME_SCENE.EXIT, "Exit"), "ExitDialog");
        AddButton(exit.transform, "ExitGame", exit.ExitGame);
        backButtons[(int)GAME_SCENE.EXIT] = AddButton(exit.transform, "ResumeGame", exit.ResumeGame);

        // Activating the root wakes every component under it that sits on an active object, now
        // that their fields are filled.
        Root.SetActive(true);
    }

    static void BuildInGame(Transform panel, StageManager stage, ItemManager items, CustomerManager customers, Button[] backButtons)
    {
        // Both components sit on the panel object itself, which is why Build can fetch UIInGame
        // from panels[INGAME].
        UIInGame ui = panel.gameObject.AddComponent<UIInGame>();
        UIInGameUpgradebleItems upgrades = panel.gameObject.AddComponent<UIInGameUpgradebleItems>();
        ui._tStageTransition = Add<TextMeshProUGUI>(panel, "Transition");
        ui._animTransition = ui._tStageTransition.gameObject.AddComponent<Animator>();
        ui._tGold = Add<TextMeshProUGUI>(panel, "Gold");
        ui._tTime = Add<TextMeshProUGUI>(panel, "Time");
        ui._goalProgress = AddImage(panel, "Goal", "goal bar");
        ui._goalStarAnims = new Animator[3];
        for (int i = 0; i < 3; i++)
            ui._goalStarAnims[i] = AddImage(panel, "GoalStar" + (i + 1), "goal star").gameObject.AddComponent<Animator>();
        backButtons[(int)GAME_SCENE.INGAME] = AddButton(panel, "ButtonPause", ui.ButtonPause);
        // CustomerManager parents each coin and coin text it spawns to this object.
        stage._coinCollector = Add(panel, "CoinCollector", -500, 450).transform;

        // Three customer slots, two doors and one order bubble per slot.
        Transform customerArea = Add(panel, "Customers").transform;
        // With x = -300 + 300 * i the slots sit at -300, 0 and 300, all at y = 200. The slots are
        // created without children, because CustomerManager treats a slot with no children as
        // free.
        customers._customerSlotPosition = new Transform[3];
        for (int i = 0; i < 3; i++)
            customers._customerSlotPosition[i] = Add(customerArea, "Slot" + (i + 1), -300 + 300 * i, 200).transform;
        // CustomerManager picks one of these two doors at random for each new customer.
        customers._customerSpawnPosition = new Transform[] { Add(customerArea, "DoorLeft", -900, 200).transform, Add(customerArea, "DoorRight", 900, 200).transform };
        for (int i = 0; i < 3; i++)
        {
            // Bubbles are children of the panel, not of the slots, so they never count as a
            // customer in a slot's child count. Each takes its slot's x at y = 0.
            FoodItemRequest bubble = Add<FoodItemRequest>(panel, "Bubble" + (i + 1));
            bubble.transform.localPosition = new Vector3(-300 + 300 * i, 0, 0);
            bubble.gameObject.AddComponent<Animator>();
            // Each bubble's pivot points at the slot with the same index.
            bubble.gameObject.AddComponent<UpdatePivot>()._pivot = customers._customerSlotPosition[i];
            bubble._slotId = i;
            bubble._gauge = AddImage(bubble.transform, "Patience", "patience bar");
            bubble._baloon = AddImage(bubble.transform, "Balloon", "balloon");
            bubble._forgetBaloon = AddImage(bubble.transform, "Forgotten", "forgotten order").gameObject;
            bubble._primaryItemContainer = Add(bubble.transform, "Primary").transform;
            bubble._secondaryItemContainer = Add(bubble.transform, "Secondary").transform;
            bubble._secondaryItemContainer2 = Add(bubble.transform, "Secondary2").transform;
            bubble._thirdItemContainer = Add(bubble.transform, "Third").transform;
        }

        // The kitchen.
        Transform kitchen = Add(panel, "Kitchen").transform;
        ServeDesk desk = Add<ServeDesk>(kitchen, "ServeDesk");
        Image deskImage = desk.gameObject.AddComponent<Image>();
        AddButton(desk.transform, "TapPreparePizza", desk.TapPreparePizza);
        ServeSlot serveSlot = Add<ServeSlot>(desk.transform, "Desk1");
        serveSlot.gameObject.AddComponent<Image>().sprite = Blank("serve desk");
        serveSlot._slotId = 1;
        // Index 0 is a plain point at (-200, -200) and index 1 is the ServeSlot, whose _slotId is
        // 1 to match. The tutorial's pizza points at index 0.
        desk._serveDesks = new Transform[] { Add(desk.transform, "Desk0", -200, -200).transform, serveSlot.transform };
        ui._topping = new GameObject[Toppings.Length];
        for (int i = 0; i < Toppings.Length; i++)
        {
            // ObjectName turns each topping into an object name, so "tomato sauce" becomes
            // TomatoSauce.
            ToppingSlot slot = Add<ToppingSlot>(kitchen, ObjectName(Toppings[i]));
            slot.gameObject.AddComponent<Image>().sprite = Blank(Toppings[i] + " bowl");
            // The loop index is cast to the enum, so the lookups by TOMATO_SAUCE and PEPPERONI
            // below find the right bowl only while Toppings follows that enum's order.
            slot._toppingItemType = (TOPPING_FOOD_ITEM)i;
            ui._topping[i] = slot.gameObject;
        }
        FoodSlot dough = AddFoodSlot(kitchen, "Dough", FOOD_TYPE.BASE_PIZZA);
        ui._drinks = new GameObject[Drinks.Length];
        upgrades._secondaryItems = new Image[Drinks.Length];
        for (int i = 0; i < Drinks.Length; i++)
        {
            // FOOD_TYPE 16 + i lines up with the drink food sprites 16 and 17.
            FoodSlot drink = AddFoodSlot(kitchen, "Drink" + (i + 1), (FOOD_TYPE)(16 + i));
            ui._drinks[i] = drink.gameObject;
            // Relies on AddFoodSlot adding the Image to the slot object itself.
            upgrades._secondaryItems[i] = drink.GetComponent<Image>();
        }

        Ovenslot oven = Add<Ovenslot>(kitchen, "Oven");
        oven.transform.localPosition = new Vector3(300, -200, 0);
        Image ovenImage = oven.gameObject.AddComponent<Image>();
        oven._anim = oven.gameObject.AddComponent<Animator>();
        oven._oven = Add(oven.transform, "Rack").transform;
        oven._timerObject = AddImage(oven.transform, "Timer", "timer ring").gameObject;
        oven._cookProgressBar = Add(oven.transform, "CookProgress");
        oven._cookProgressImage = AddImage(oven._cookProgressBar.transform, "Fill", "cook bar");
        AddImage(kitchen, "RecycleBin", "recycle bin").gameObject.AddComponent<RecycleBinSlot>();
        items._readyToServe = Add(kitchen, "ReadyToServe", 300, -100).transform;
        // Same order as _primaryItemSprites: dough, desk, oven.
        upgrades._primaryItems = new Image[] { dough.GetComponent<Image>(), deskImage, ovenImage };

        UITutorial tutorial = Add<UITutorial>(panel, "Tutorial");
        tutorial._anim = tutorial.gameObject.AddComponent<Animator>();
        tutorial._tutorialHand = AddImage(tutorial.transform, "Hand", "hand").gameObject.AddComponent<TutorialHand>();
        tutorial._tutorialHand._dragObjectImage = Add<Image>(tutorial._tutorialHand.transform, "DragImage");
        tutorial._pizza = desk._serveDesks[0];
        tutorial._tomatoSauce = ui._topping[(int)TOPPING_FOOD_ITEM.TOMATO_SAUCE].transform;
        tutorial._peperoni = ui._topping[(int)TOPPING_FOOD_ITEM.PEPPERONI].transform;
        tutorial._oven = oven.transform;
        tutorial._pizzaReady = items._readyToServe;
        // The first two customer slots are used both as the customers and as the coins to tap.
        tutorial._customer1 = tutorial._coinTap1 = customers._customerSlotPosition[0];
        tutorial._customer2 = tutorial._coinTap2 = customers._customerSlotPosition[1];
        // Food sprites 6 and 8 are tomato sauce and pepperoni under the indexing above.
        tutorial._imageTomatoSauce = items._foodSprites[6];
        tutorial._imagePeperoni = items._foodSprites[8];
        tutorial._imagePizzaRaw = Blank("raw pizza");
        tutorial._imagePizzaReady = Blank("baked pizza");

        // The desk and the item manager share one drag container. Added last, it is the panel's
        // last child, which Unity UI draws above its earlier siblings.
        desk._dragContainer = items._dragContainer = Add(panel, "DragContainer").transform;
    }

    static FoodSlot AddFoodSlot(Transform parent, string name, FOOD_TYPE type)
    {
        FoodSlot slot = Add<FoodSlot>(parent, name);
        slot._foodType = type;
        // The sprite name comes from the object name, so "Drink1" gets "drink1 station".
        slot.gameObject.AddComponent<Image>().sprite = Blank(name.ToLower() + " station");
        slot._anim = slot.gameObject.AddComponent<Animator>();
        // The gauge sits inside this holder rather than directly on the slot.
        slot._cookTimeImage = Add(slot.transform, "CookTime");
        slot._cookTimeGauge = AddImage(slot._cookTimeImage.transform, "Gauge", "cook gauge");
        // Reached by a click command such as Dough/OnCookButtonPressed.
        AddButton(slot.transform, "OnCookButtonPressed", slot.OnCookButtonPressed);
        return slot;
    }

    static void BuildResult(Transform panel, Button[] backButtons)
    {
        UIGameResult result = panel.gameObject.AddComponent<UIGameResult>();
        result._anim = panel.gameObject.AddComponent<Animator>();
        // Once the show clip has played for 1, ShowAnimationFinish is called.
        result._anim.AddClipEvent("PlayShow", 1, "ShowAnimationFinish");
        for (int i = 1; i <= 3; i++)
            result._anim.AddClipEvent("PlayWin", 0.5f * i, "ShowStar", i);
        result._anim.AddClipEvent("PlayWin", 2, "CheckBonusReward");
        result._tStage = Add<TextMeshProUGUI>(panel, "Stage");
        result._tPenghasilan = Add<TextMeshProUGUI>(panel, "Income");
        result._bonusReward = Add(panel, "Bonus");
        result._tBonusReward = Add<TextMeshProUGUI>(result._bonusReward.transform, "BonusGold");
        result._tBonusDiamondReward = Add<TextMeshProUGUI>(result._bonusReward.transform, "BonusDiamond");
        result._stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            StarAnimation star = AddImage(panel, "Star" + (i + 1), "star full").gameObject.AddComponent<StarAnimation>();
            // Star ids run from 0 to 2.
            star._starId = i;
            // Each star's clip calls PlaySound at its start.
            star.gameObject.AddComponent<Animator>().AddClipEvent(null, 0, "PlaySound");
            result._stars[i] = star.gameObject;
        }
        // The label is a child of the Next button, not of the panel.
        result._tLanjut = Add<TextMeshProUGUI>(AddButton(panel, "ButtonNext", result.ButtonNext).transform, "Label");
        backButtons[(int)GAME_SCENE.RESULT] = AddButton(panel, "BackButton", result.BackButton);
        result._doubleRewardButton = AddButton(panel, "ShowRewardedAds", result.ShowRewardedAds);
        // Both coin texts live under the double-reward button.
        result._tCoinBefore = Add<TextMeshProUGUI>(result._doubleRewardButton.transform, "CoinBefore");
        result._tCoinAfter = Add<TextMeshProUGUI>(result._doubleRewardButton.transform, "CoinAfter");
        AddButton(panel, "ShowVideoAds", result.ShowVideoAds);
    }

    static void BuildShop(Transform panel, UIMenu menu, Button[] backButtons)
    {
        // Six packs, each giving a button named Diamond plus the amount and a product id such as
        // diamond_250.
        string[] packs = { "100", "250", "500", "1000", "2500", "5000" };
        IAPManager store = Add<IAPManager>(panel, "IAPManager");
        for (int i = 0; i < packs.Length; i++)
        {
            // It is passed a null call, so AddButton adds no click listener to these pack buttons.
            IAPButtonUI pack = AddButton(panel, "Diamond" + packs[i], null).gameObject.AddComponent<IAPButtonUI>();
            pack.productId = "diamond_" + packs[i];
            pack.priceText = Add<Text>(pack.transform, "Price");
            pack.onPurchaseComplete = new IAPButtonUI.OnPurchaseCompletedEvent();
            pack.onPurchaseFailed = new IAPButtonUI.OnPurchaseFailedEvent();
            // A copy for each pass, because the for loop's i is one shared variable. A lambda over
            // i would call BuyProduct(6) from every button once the loop ends, while with index
            // the button BuyProduct2 calls BuyProduct(2).
            int index = i;
            AddButton(store.transform, "BuyProduct" + i, () => store.BuyProduct(index));
        }
        AddButton(store.transform, "RestorePurchase", store.RestorePurchase);
        // Like the pack buttons, this gets no click listener here, and its IAPButtonUI is set to
        // the restore type.
        AddButton(panel, "Restore", null).gameObject.AddComponent<IAPButtonUI>().buttonType = IAPButtonUI.ButtonType.Restore;
        backButtons[(int)GAME_SCENE.SHOP] = AddButton(panel, "ButtonBack", menu.ButtonBack);
    }

    static ServeItem PizzaPrefab(ItemManager items)
    {
        ServeItem pizza = Prefab("Pizza").AddComponent<ServeItem>();
        pizza.gameObject.AddComponent<Image>().sprite = Blank("pizza");
        // Both arrays follow the order of Toppings, with child images named like TomatoSauce and
        // cooked sprites named like "baked tomato sauce".
        pizza._toppingImages = new Image[Toppings.Length];
        pizza._cookedToppingSprites = new Sprite[Toppings.Length];
        for (int i = 0; i < Toppings.Length; i++)
        {
            pizza._toppingImages[i] = Add<Image>(pizza.transform, ObjectName(Toppings[i]));
            pizza._cookedToppingSprites[i] = Blank("baked " + Toppings[i]);
        }
        pizza._box = AddImage(pizza.transform, "Box", "pizza box").gameObject;
        return pizza;
    }

    static ItemRequest RequestPrefab(string name, string sprite, string[] toppings)
    {
        ItemRequest request = Prefab(name).AddComponent<ItemRequest>();
        request._image = request.gameObject.AddComponent<Image>();
        request._image.sprite = Blank(sprite);
        request._toppingImages = new Image[toppings.Length];
        for (int i = 0; i < toppings.Length; i++)
            request._toppingImages[i] = AddImage(request.transform, ObjectName(toppings[i]), toppings[i]);
        return request;
    }

    static CustomerClass CustomerPrefab()
    {
        // The movement Animator sits on the customer's root, and the skeleton animator and its
        // Animator sit on the Body child.
        CustomerClass customer = Prefab("Customer").AddComponent<CustomerClass>();
        customer._movementAnim = customer.gameObject.AddComponent<Animator>();
        GameObject body = Add(customer.transform, "Body");
        customer._skeletonAnim = body.AddComponent<Spine.Unity.SkeletonAnimator>();
        customer._spineAnim = body.AddComponent<Animator>();
        return customer;
    }

    static Transform Panel(Transform root, GameObject[] panels, GAME_SCENE scene, string name)
    {
        GameObject panel = Add(root, name);
        // Only the intro panel starts active. Every other panel stays hidden until the game turns
        // it on.
        panel.SetActive(scene == GAME_SCENE.INTRO);
        // Stored at its scene's index, so each GAME_SCENE value passed here must be below 10.
        panels[(int)scene] = panel;
        return panel.transform;
    }

    static GameObject Prefab(string name)
    {
        // Prefabs are inactive and have no parent. They stay outside Root, so Find and Show never
        // reach them.
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject Add(Transform parent, string name, float x = 0, float y = 0)
    {
        GameObject gameObject = new GameObject(name);
        // Passing false keeps the local values, and the next line then places the object at (x, y,
        // 0) within its parent.
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    /// <summary>
    /// Used for every component type added with a name, such as Text, Image, Button or a game
    /// component.
    /// </summary>
    static T Add<T>(Transform parent, string name) where T : Component, new()
    {
        return Add(parent, name).AddComponent<T>();
    }

    static Image AddImage(Transform parent, string name, string sprite)
    {
        Image image = Add<Image>(parent, name);
        image.sprite = Blank(sprite);
        return image;
    }

    static Button AddButton(Transform parent, string name, UnityAction call)
    {
        Button button = Add<Button>(parent, name);
        // A null call adds no listener, so invoking such a button's onClick does nothing by
        // itself.
        if (call != null)
            button.onClick.AddListener(call);
        return button;
    }

    // "tomato sauce" names the object TomatoSauce.
    static string ObjectName(string words)
    {
        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(words).Replace(" ", "");
    }

    static Sprite Blank(string name)
    {
        // Only the name is set. Show prints it in brackets for each visible Image that has a
        // sprite.
        return new Sprite { name = name };
    }

    static Sprite[] Sprites(params string[] names)
    {
        // One blank sprite per name, in the same order as the names.
        return System.Array.ConvertAll(names, Blank);
    }

    // Five upgrade steps of one item.
    static ItemSpritesClass Steps(string name)
    {
        // For example, Steps("desk") gives sprites named "desk 1" to "desk 5".
        ItemSpritesClass steps = new ItemSpritesClass { _sprites = new Sprite[5] };
        for (int i = 0; i < 5; i++)
            steps._sprites[i] = Blank(name + " " + (i + 1));
        return steps;
    }
}
