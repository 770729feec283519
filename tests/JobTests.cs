/*
 * Plays each of the game's jobs end to end through Game's helpers, which send Program's text
 * commands (click, drag, key, wait) to the scene that Scene.Build makes, and then reads the
 * outcome back from shown objects, their components and static fields. Each test begins with
 * Game.Start, Title or Play, and all three reseed the random state and rebuild the scene. Start,
 * Title and Play also clear PlayerPrefs, so a test sees no data saved by an earlier one. The
 * assembly attribute in Game.cs turns off parallel runs because this state is static and shared.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, played through the scene as the start builds it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Goes through Game.Get, so a name that is not shown fails the test with its own message
    /// instead of giving a null text.
    /// </summary>
    static string Text(string name)
    {
        return Game.Get<TextMeshProUGUI>(name).text;
    }

    [Fact]
    public void Intro_EndsOnItsClip_AndShowsTheSkipButtonOnceItHasPlayed()
    {
        // Start clears PlayerPrefs, so the intro plays in full, and its skip button is not shown
        // during that first run.
        Game.Start();
        Assert.False(Game.Shown("EndIntroAnimation"));
        Game.Do("wait 4.1");
        Assert.True(Game.Shown("ButtonPlay"));

        // Restart keeps the PlayerPrefs the first run wrote, so this start counts the intro as
        // already played, and the skip button can be clicked at once.
        Game.Restart();
        Game.Do("click EndIntroAnimation");
        Assert.Equal(GAME_SCENE.TITLE_SCREEN, GameController.CurScene);
    }

    [Fact]
    public void BackKeyOnTheTitle_OpensTheExitDialog()
    {
        Game.Start();
        // The 4.1 s wait lets the intro end on the title before the key is pressed. The second
        // escape then closes the dialog without leaving the title.
        Game.Do("wait 4.1", "key escape");
        Assert.True(Game.Shown("ExitGame"));
        Game.Do("key escape");
        Assert.Equal(GAME_SCENE.TITLE_SCREEN, GameController.CurScene);
        Game.Do("key escape", "click ExitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void StageSelection_ShowsStarsLocksAndNewItems()
    {
        // Save keys count stages from 0 while button names count from 1: StageStars0 = 2 gives
        // stage 1 two stars, and StageUnlocked1 opens stage 2.
        Game.Title(() =>
        {
            PlayerPrefs.SetInt("StageStars0", 2);
            PlayerPrefs.SetInt("StageUnlocked1", 1);
        });
        Game.Do("click ButtonPlay");

        // Two saved stars fill Star1 and Star2 and leave Star3 empty.
        Assert.Equal("star full", Game.Get<Image>("Stage1/Stars/Star2").sprite.name);
        Assert.Equal("star empty", Game.Get<Image>("Stage1/Stars/Star3").sprite.name);
        Assert.True(Game.Get<Button>("Stage2/OnStageButtonPressed").interactable);
        // No StageUnlocked2 key is set, so stage 3 is locked: its button cannot be pressed, it
        // shows the locked sprite, and its stars are hidden.
        Assert.False(Game.Get<Button>("Stage3/OnStageButtonPressed").interactable);
        Assert.Equal("stage locked", Game.Get<Image>("Stage3/OnStageButtonPressed").sprite.name);
        Assert.False(Game.Shown("Stage3/Stars"));
        Assert.Equal("cola", Game.Get<Image>("Stage2/New").sprite.name);
        Assert.Equal("cheese", Game.Get<Image>("Stage3/New").sprite.name);
        Assert.False(Game.Shown("Stage1/New"));
    }

    [Fact]
    public void PlayStage_TimeHasTheCashierBonus_AndTheStoreClosesWhenItRunsOut()
    {
        Game.Play(1);
        // 60 s of stage 1 and the cashier's 10 s, one frame gone.
        Assert.Equal("01:09", Text("InGame/Time"));
        // Stage 1's three star goals, in coins. RuleTests gives one star as each of them is
        // passed.
        Assert.Equal(new float[] { 40, 80, 120 }, StageManager.Instance._goals);
        Assert.Equal(0, Game.Get<Image>("InGame/Goal").fillAmount);
        // 69 s plus the frame already gone leaves the clock just short of 70 s. One more second
        // takes it past, so the store closes and the clock stops at zero.
        Game.Do("wait 69");
        Assert.False(StageManager._storeClose);
        Game.Do("wait 1");
        Assert.True(StageManager._storeClose);
        Assert.Equal("00:00", Text("InGame/Time"));
    }

    [Fact]
    public void Customers_ArriveOrderAndWait()
    {
        Game.Play(1);
        // Customers still walking in when the stage is left order nothing in the next one.
        Game.Do("wait 2", "click ButtonPause", "click ButtonExit", "click Stage1/OnStageButtonPressed", "click ButtonStartStage", "wait 2.5");
        // Sums the order icons under all three bubbles. A total of 0 means that 2.5 s into the
        // replayed stage, no order from the stage that was left shows.
        Assert.Equal(0, Enumerable.Range(1, 3).Sum(i => Game.Get<Transform>("Bubble" + i + "/Primary").childCount));
        // 2.5 + 1.7 = 4.2 s, the same wait the other tests use before serving.
        Game.Do("wait 1.7");
        Assert.True(Game.Shown("Slot3/Customer(Clone)"));
        // Stage 1's first order is the tutorial's; the others want sauce and pepperoni.
        Assert.Equal(new[] { 1, 0, 0, 0 }, Game.Get<FoodItemRequest>("Bubble1")._toppings.Take(4));
        Assert.True(Game.Get<Image>("Bubble2/Primary/PizzaRequest(Clone)/Pepperoni").enabled);
        Assert.False(Game.Get<Image>("Bubble2/Primary/PizzaRequest(Clone)/Mushroom").enabled);
        // Patience is read as a fill amount, and it must fall while the order waits.
        float patience = Game.Get<Image>("Bubble2/Patience").fillAmount;
        Game.Do("wait 2");
        Assert.True(Game.Get<Image>("Bubble2/Patience").fillAmount < patience);
    }

    [Fact]
    public void MakeAPizza_Tap_Toppings_Oven_RecycleBin()
    {
        Game.Play(1);
        // A topping dragged onto the desk's pizza both enables its image and counts it in
        // _toppings, at index 0 for the sauce.
        Game.Do("click TapPreparePizza", "drag Kitchen/TomatoSauce Desk0/Pizza(Clone)");
        Assert.True(Game.Get<Image>("Desk0/Pizza(Clone)/TomatoSauce").enabled);
        Assert.Equal(1, Game.Get<ServeItem>("Desk0/Pizza(Clone)")._toppings[0]);

        // An oven's pizza already sits under ReadyToServe, uncooked. It is still uncooked at 4.8 s
        // and cooked at 5.2 s, so baking ends between the two, which is why Game.Bake waits 5.2 s.
        Game.Do("drag Desk0/Pizza(Clone) Oven", "wait 4.8");
        Assert.False(Game.Get<ServeItem>("ReadyToServe/Pizza(Clone)")._cooked);
        Game.Do("wait 0.4");
        Assert.True(Game.Get<ServeItem>("ReadyToServe/Pizza(Clone)")._cooked);
        Assert.True(Game.Shown("ReadyToServe/Pizza(Clone)/Box"));
        Assert.Equal("baked tomato sauce", Game.Get<Image>("ReadyToServe/Pizza(Clone)/TomatoSauce").sprite.name);

        // The bare name is asserted not shown after the bin takes the only pizza.
        Game.Do("drag ReadyToServe/Pizza(Clone) RecycleBin");
        Assert.False(Game.Shown("Pizza(Clone)"));

        // A new stage starts with no pizza of the last, baked, baking or on a desk, and a free oven.
        Game.Bake();
        // This leaves a baked pizza waiting, a second one in the oven, and dough dragged to Desk1
        // twice, all before the stage is left and started again.
        Game.Do("click TapPreparePizza", "drag Desk0/Pizza(Clone) Oven", "drag Dough Desk1", "drag Dough Desk1");
        Game.Do("click ButtonPause", "click ButtonExit", "click Stage1/OnStageButtonPressed", "click ButtonStartStage", "wait 5");
        Assert.False(Game.Shown("Pizza(Clone)"));
        Assert.False(Game.Shown("Oven/Timer"));
        // A pizza shows under ReadyToServe as soon as the oven takes it, as the 4.8 s check above
        // shows. So this passes only if the oven came back free.
        Game.Do("click TapPreparePizza", "drag Desk0/Pizza(Clone) Oven");
        Assert.True(Game.Shown("ReadyToServe/Pizza(Clone)"));
    }

    [Fact]
    public void DoughSlot_FeedsTheServeSlot_AndIsCookedAgainWhenEmpty()
    {
        Game.Play(1);
        Transform desk = Game.Get<Transform>("Desk1");
        // Dough that went back makes nothing of a pizza dropped on the serve desk.
        Game.Do("drag Dough RecycleBin", "click TapPreparePizza", "drag Desk0/Pizza(Clone) Desk1");
        // The serve desk counts its children, and the dropped pizza adds none.
        Assert.Equal(0, desk.childCount);
        // Six drags put only five pieces on the desk: the dough runs out after five.
        for (int i = 0; i < 6; i++)
            Game.Do("drag Dough Desk1");
        Assert.Equal(5, desk.childCount);

        // The cook button refills the dough, but not after 6.9 s. It is ready 0.2 s later, so
        // cooking ends between 6.9 and 7.1 s.
        Game.Do("click Dough/OnCookButtonPressed", "wait 6.9", "drag Dough Desk1");
        Assert.Equal(5, desk.childCount);
        Game.Do("wait 0.2", "drag Dough Desk1");
        Assert.Equal(6, desk.childCount);
    }

    [Fact]
    public void Drinks_AreServedFromTheirStation()
    {
        // Play(2) unlocks stage 2 and opens it, so its orders can hold a drink.
        Game.Play(2);
        Game.Do("wait 4.2");
        Assert.False(Game.Shown("Drink2"));
        // A pizza binned while dragged leaves no drag behind.
        Game.Do("click TapPreparePizza", "drag Desk0/Pizza(Clone) RecycleBin");
        // Picks the bubble whose drink order is food type 16, whichever slot it is in, because the
        // seed decides the slot. Drink1 serves that order, as the drag below shows.
        FoodItemRequest bubble = new[] { "Bubble1", "Bubble2", "Bubble3" }.Select(Game.Get<FoodItemRequest>).First(b => b._drinkItem == (FOOD_TYPE)16);
        // A drink dropped on the serve desk goes back to its station.
        Game.Do("drag Drink1 Desk1", "drag Drink1 " + bubble.name);
        // A served drink clears the order and hides the bubble's drink container.
        Assert.Equal(FOOD_TYPE.NONE, bubble._drinkItem);
        Assert.False(bubble._secondaryItemContainer.gameObject.activeSelf);
        // The station holds one fewer drink once a drink is taken from it.
        Assert.Equal(4, Game.Get<FoodSlot>("Drink1")._soupCount);
    }

    [Fact]
    public void ServeAndGetPaid_CoinsGoldAndStars()
    {
        Game.Play(1);
        Game.Do("wait 4.2");
        // Only the tutorial's first order is sauce alone; the second customer wants pepperoni too.
        Game.Bake("TomatoSauce");
        Game.Do("drag ReadyToServe/Pizza(Clone) Bubble1", "wait 2");
        // Each pizza pays 20 coins, shown after the 2 s the coin takes.
        Assert.Equal("20", Text("InGame/Gold"));
        Assert.Equal(0, StageManager.Instance._starCollect);

        Game.Bake("TomatoSauce", "Pepperoni");
        Game.Do("drag ReadyToServe/Pizza(Clone) Bubble2", "wait 2");
        Assert.Equal("40", Text("InGame/Gold"));
        // 40 coins reach the first goal of 40, which gives one star.
        Assert.Equal(1, StageManager.Instance._starCollect);
        // The goal bar is measured against the last goal: 40 / 120 ≈ 0.333.
        Assert.Equal(40f / 120f, Game.Get<Image>("InGame/Goal").fillAmount, 3);

        Game.Do("click ButtonPause", "click ButtonExit");
        // Leaving the stage adds its 40 coins to the saved total.
        Assert.Equal(40, GameDataManager.GetTotalGoldCollected());
    }

    [Fact]
    public void Pause_StopsTheClock_ResumeRestartsIt_ExitLeaves()
    {
        Game.Play(1);
        Game.Do("click ButtonPause");
        // Reads the clock while paused, then checks that 2 s of waiting leaves it unchanged.
        string time = Text("InGame/Time");
        Game.Do("wait 2");
        Assert.Equal(time, Text("InGame/Time"));
        Assert.True(Game.Shown("ButtonResume"));

        Game.Do("click ButtonResume", "wait 2");
        Assert.NotEqual(time, Text("InGame/Time"));
        Assert.False(Game.Shown("ButtonResume"));

        Game.Do("click ButtonPause", "click ButtonExit");
        Assert.Equal(GAME_SCENE.STAGE_SELECTION, GameController.CurScene);
    }

    [Fact]
    public void Result_CountsTheCoins_ShowsAndSavesTheStars_UnlocksTheNextStage()
    {
        Game.WinStageOne();

        // Two pizzas at 20 each make 40, exactly the first goal, so one star shows and the result
        // offers NEXT.
        Assert.Equal("40", Text("Result/Income"));
        Assert.True(Game.Shown("Result/Star1"));
        Assert.False(Game.Shown("Result/Star2"));
        Assert.Equal("NEXT", Text("ButtonNext/Label"));
        // The star and the unlock of stage 2 are written to PlayerPrefs with zero-based keys.
        Assert.Equal(1, PlayerPrefs.GetInt("StageStars0"));
        Assert.Equal(1, PlayerPrefs.GetInt("StageUnlocked1"));

        // NEXT and then Back return to stage selection, where stage 2 can now be pressed.
        Game.Do("click ButtonNext", "click ButtonBack");
        Assert.True(Game.Get<Button>("Stage2/OnStageButtonPressed").interactable);
    }

    [Fact]
    public void SavingsGoal_TakesTheGold_AndReachesMilestones()
    {
        // Title clears PlayerPrefs, so the 2000 gold is all there is to deposit. The 3.5 s wait
        // lets the deposit finish before it is read.
        Game.Title(() => PlayerPrefs.SetFloat("TotalGold", 2000));
        Game.Do("click OpenTabungConfirm", "click ButtonTabung", "wait 3.5");

        Assert.Equal("2000/5000", Game.Get<Text>("Savings/ProgressText").text);
        // 2000 / 5000 = 0.4.
        Assert.Equal(0.4f, Game.Get<Image>("Savings/ProgressBar").fillAmount, 3);
        Assert.Equal("Cash box", Game.Get<Text>("MilestoneReached").text);
        Assert.Equal("Safe", Game.Get<Text>("MilestoneNext").text);
        Assert.Equal("Tips + 10", Game.Get<Text>("Savings/Buff").text);
        // The deposit moves the whole total from TotalGold into Achievement0.
        Assert.Equal(0, PlayerPrefs.GetFloat("TotalGold"));
        Assert.Equal(2000, PlayerPrefs.GetFloat("Achievement0"));
    }

    [Fact]
    public void Totals_AreShownAndFollowTheGold()
    {
        Game.Play(1, gold: 12500);
        // Gold is shown with a thousands separator.
        Assert.Equal("12,500", Text("Coins/Gold"));
        Game.Do("wait 4.2");
        Game.Bake("TomatoSauce");
        Game.Do("drag ReadyToServe/Pizza(Clone) Bubble1", "wait 2", "click ButtonPause", "click ButtonExit");
        // Serving one sauce-only pizza and leaving adds its 20: 12,500 + 20 = 12,520.
        Assert.Equal("12,520", Text("Coins/Gold"));
    }

    [Fact]
    public void Shop_ShowsPrices_AndAPurchaseIsUnpaidHere()
    {
        Game.Play(1);
        // No coin is earned in 175 s, so the stage is lost, and NEXT on a loss leads to the shop.
        Game.Do("wait 175", "click ButtonNext");
        Assert.Equal(GAME_SCENE.SHOP, GameController.CurScene);
        Assert.Equal("$0.99", Game.Get<Text>("Diamond100/Price").text);
        Assert.Equal("$34.99", Game.Get<Text>("Diamond5000/Price").text);

        // Output captures what the purchase prints. With the store not set to pay, the diamonds
        // stay at 0.
        Assert.Contains("not paid", Game.Output("click Diamond100", "click BuyProduct1"));
        Assert.Equal("0", Text("Coins/Diamond"));
    }

    [Fact]
    public void Ads_DoubleTheRewardByUnityAdsAndYouAppi_AndShowAnAdMobInterstitial()
    {
        Game.WinStageOne();
        // The won stage's 40 coins are already in the total before any ad.
        Assert.Equal(40, GameDataManager.GetTotalGoldCollected());

        // The stage's 40 coins and its 50 gold once more.
        Assert.Contains("Unity Ads", Game.Output("click ShowRewardedAds"));
        // The rewarded ad adds 130 − 40 = 90, the 40 coins plus 50.
        Assert.Equal(130, GameDataManager.GetTotalGoldCollected());
        Assert.Equal("180", Text("Result/Income"));
        Game.Do("click showYouAppiRewardedVideoAd");
        // The YouAppi video pays the same 90 again: 130 + 90 = 220.
        Assert.Equal(220, GameDataManager.GetTotalGoldCollected());
        Assert.Contains("AdMob: interstitial pizza-interstitial shown", Game.Output("click ButtonNext"));
    }

    [Fact]
    public void Tutorial_LeadsThroughAPizza_AndStartsAgainAfterTheCoin()
    {
        Game.Play(1);
        UITutorial tutorial = Game.Get<UITutorial>("Tutorial");
        Assert.True(Game.Shown("Tutorial/Hand"));
        Game.Do("wait 4.2", "click TapPreparePizza");
        Assert.Equal("tomato sauce", Game.Get<Image>("Hand/DragImage").sprite.name);
        Game.Do("drag Kitchen/TomatoSauce Desk0/Pizza(Clone)");
        Assert.Equal("pepperoni", Game.Get<Image>("Hand/DragImage").sprite.name);
        Game.Do("drag Kitchen/Pepperoni Desk0/Pizza(Clone)");
        Assert.Equal("raw pizza", Game.Get<Image>("Hand/DragImage").sprite.name);
        Game.Do("drag Desk0/Pizza(Clone) Oven");
        Assert.False(Game.Shown("Tutorial/Hand"));
        Game.Do("wait 5.2");
        Assert.Equal("baked pizza", Game.Get<Image>("Hand/DragImage").sprite.name);

        // The first customer wants sauce only and takes the hand's pizza; then the coin step, and the
        // tutorial starts over.
        Game.Do("drag ReadyToServe/Pizza(Clone) Bubble1");
        // Serving the tutorial's pizza moves it to step 7. After the 2 s coin step it is back at
        // step 1, and the hand shows again.
        Assert.Equal(7, tutorial._tutorialId);
        Game.Do("wait 2");
        Assert.Equal(1, tutorial._tutorialId);
        Assert.True(Game.Shown("Tutorial/Hand"));

        // A pizza baked before its toppings starts the tutorial over: the hand taps, and its drag slides on no more.
        Game.Do("click TapPreparePizza", "wait 1.5", "drag Desk0/Pizza(Clone) Oven");
        // The hand is compared with the tutorial's own pizza position, so any leftover drag would
        // move it off that point.
        Assert.Equal(tutorial._pizza.position, Game.Get<Transform>("Tutorial/Hand").position);
    }

    [Fact]
    public void Review_SupportLinksOpen_AfterTheFifthWin()
    {
        Game.Play(1);
        // TotalWins is set both in PlayerPrefs and in the static field, so either source reads 4.
        // The 40 coins reach the first goal, so the stage ends as the fifth win.
        PlayerPrefs.SetInt("TotalWins", 4);
        GameDataManager.TotalWins = 4;
        EventManager.AddCoinMethod(40);
        Game.Do("wait 175", "click ButtonNext");
        Assert.Equal(GAME_SCENE.REVIEW, GameController.CurScene);

        // Output captures the link the rate button opens.
        string rate = Game.Output("click OnRateUs");
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.coffeeshop", rate);
        Assert.Equal(GAME_SCENE.STAGE_CONFIRM, GameController.CurScene);
    }

    [Fact]
    public void FpsLabel_AndTheBubbleFollowingItsSlotsHeight()
    {
        Game.Play(1);
        Game.Do("wait 1");
        // Frames over the time since the last update, which keeps the leftover: 28 to 30 at 30 a second.
        Assert.Matches("^FPS: (28|30).00$", Game.Get<Text>("FPS").text);
        // The bubble takes its slot's height and stays at x = 0.
        Assert.Equal(Game.Get<Transform>("Slot2").position.y, Game.Get<Transform>("Bubble2").position.y);
        Assert.Equal(0, Game.Get<Transform>("Bubble2").position.x);
    }
}
