/*
 * Checks the rules under the jobs, often by paying coins with EventManager.AddCoinMethod or by
 * sending Program's commands, and then reading the fields of StageManager, CustomerManager,
 * GameDataManager and the customers and bubbles. Tests that need a given customer or bubble find
 * it by what it ordered, by its type or by its patience, because the seed decides which slot it is
 * in. Each test starts through Game.Play or Game.Title, so PlayerPrefs and the random state begin
 * the same way every time.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    static FoodItemRequest[] Bubbles()
    {
        // Each bubble goes through Game.Get, so the test fails if any of the three is not shown.
        return new[] { "Bubble1", "Bubble2", "Bubble3" }.Select(Game.Get<FoodItemRequest>).ToArray();
    }

    [Fact]
    public void Stars_OneAThresholdACoin_AndThreeStarsPayTheStageBonus()
    {
        Game.Play(1);
        // 39 coins fall one short of the first goal of 40, and the next coin reaches it.
        EventManager.AddCoinMethod(39);
        Assert.Equal(0, StageManager.Instance._starCollect);
        EventManager.AddCoinMethod(1);
        Assert.Equal(1, StageManager.Instance._starCollect);
        // 140 passes both other goals, but one payment earns one star.
        EventManager.AddCoinMethod(100);
        Assert.Equal(2, StageManager.Instance._starCollect);
        // 140 + 20 = 160 passes the third goal of 120 with a third payment, which gives the third
        // star.
        EventManager.AddCoinMethod(20);
        Assert.Equal(3, StageManager.Instance._starCollect);

        Game.Do("wait 175");
        Assert.True(Game.Shown("Result/Star3"));
        Assert.True(Game.Shown("Result/Bonus"));
        // The saved total is the 160 coins plus 50 more gold.
        Assert.Equal(160 + 50, GameDataManager.GetTotalGoldCollected());
        Assert.Equal(5, GameDataManager.GetTotalDiamondCollected());
    }

    [Fact]
    public void Orders_TakeNoMissingTopping_NoUnbakedPizza_NoWrongDrink_NorWaitForAnOldDrink()
    {
        // Stage 4 has drinks, so a bubble that wants drink type 16 can be chosen.
        Game.Play(4);
        Game.Do("wait 4.2");
        FoodItemRequest bubble = Bubbles().First(b => b._drinkItem == (FOOD_TYPE)16);
        string name = bubble.name;

        // Orders past the tutorial always hold a topping besides the sauce.
        Game.Bake("TomatoSauce");
        Game.Do("drag ReadyToServe/Pizza(Clone) " + name);
        // A pizza with sauce only is refused: the order keeps its plate, and the pizza stays where
        // it was.
        Assert.Equal(FOOD_TYPE.PIZZA_PLATE, bubble._base);
        Assert.True(Game.Shown("ReadyToServe/Pizza(Clone)"));

        Game.Do("drag ReadyToServe/Pizza(Clone) RecycleBin", "click TapPreparePizza");
        string[] toppings = { "TomatoSauce", "Mushroom", "Pepperoni", "Cheese" };
        // Builds exactly the ordered toppings, index by index, and then serves the pizza straight
        // from the desk unbaked.
        for (int i = 0; i < toppings.Length; i++)
            if (bubble._toppings[i] > 0)
                Game.Do("drag Kitchen/" + toppings[i] + " Desk0/Pizza(Clone)");
        Game.Do("drag Desk0/Pizza(Clone) " + name);
        Assert.Equal(FOOD_TYPE.PIZZA_PLATE, bubble._base);
        Assert.True(Game.Shown("Desk0/Pizza(Clone)"));

        // The wrong station's drink is refused, and Drink2 keeps its 5.
        Game.Do("drag Drink2 " + name);
        Assert.Equal((FOOD_TYPE)16, bubble._drinkItem);
        Assert.Equal(5, Game.Get<FoodSlot>("Drink2")._soupCount);

        Game.Do("drag Desk0/Pizza(Clone) Oven", "wait 5.2", "drag ReadyToServe/Pizza(Clone) " + name);
        // _base turns NONE once the baked pizza is taken, while the drink is still ordered.
        Assert.Equal(FOOD_TYPE.NONE, bubble._base);

        // Stage 1 has no drinks: its orders keep none of the drink still ordered here.
        Game.Do("click ButtonPause", "click ButtonExit", "click Stage1/OnStageButtonPressed", "click ButtonStartStage", "wait 4.2");
        Game.Bake("TomatoSauce", "Pepperoni");
        Game.Do("drag ReadyToServe/Pizza(Clone) " + name, "wait 2");
        // The pizza pays its 20 at once, without waiting for the drink that bubble held in stage
        // 4.
        Assert.Equal(20, StageManager.Instance._coinCollected);
    }

    [Fact]
    public void ForgetfulCustomer_HidesTheOrderFiveSecondsInTen()
    {
        // Seed 4 makes a char06 customer arrive among the first three, and First fails the test if
        // none does.
        Game.Play(1, seed: 4);
        Game.Do("wait 4.2");
        CustomerClass customer = Enumerable.Range(1, 3).Select(i => Game.Get<CustomerClass>("Slot" + i + "/Customer(Clone)")).First(c => c._customerType == CUSTOMER_TYPE.char06);
        // Slot ids count from 0 while bubble names count from 1.
        string bubble = "Bubble" + (customer._slotId + 1);
        // A false switch shows the forgotten balloon and a true one hides it, so the order shows for
        // the first ten seconds.
        Game.Do("wait 9");
        Assert.True(Game.Shown(bubble + "/Primary"));
        Game.Do("wait 1");
        Assert.True(Game.Shown(bubble + "/Forgotten"));
        Assert.False(Game.Shown(bubble + "/Primary"));
        Game.Do("wait 5");
        Assert.False(Game.Shown(bubble + "/Forgotten"));
        Assert.True(Game.Shown(bubble + "/Primary"));
    }

    [Fact]
    public void Patience_RunsOut_AndTheCustomerLeavesAngry_ForANewOne_ButNotOnceServed()
    {
        // The customer who runs out first is the one with the lowest _cooldown.
        CustomerClass Impatient() => Enumerable.Range(1, 3).Select(i => Game.Get<CustomerClass>("Slot" + i + "/Customer(Clone)")).OrderBy(c => c._cooldown).First();
        // The invariant culture keeps the decimal point, so the command reads "wait 3.5" and not
        // "wait 3,5" under a comma locale.
        string Wait(float seconds) => "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture);
        Game.Play(1);
        Game.Do("wait 4.2");
        CustomerClass customer = Impatient();
        string slot = "Slot" + (customer._slotId + 1);
        Game.Do(Wait(customer._cooldown + 0.1f));
        Assert.Equal(CUSTOMER_STATE.ANGRY, customer._state);
        // An angry customer's order is cleared from its bubble.
        Assert.Equal(0, Game.Get<FoodItemRequest>("Bubble" + (customer._slotId + 1))._primaryItemContainer.childCount);
        Game.Do("wait 5.2");
        // After 5.2 s the angry customer has left, the count is 1, and a new customer is walking
        // into the same slot.
        Assert.Equal(1, StageManager.Instance._customerServed);
        Assert.Equal(4, CustomerManager.Instance._wave);
        Assert.Equal(CUSTOMER_STATE.ENTER_POSITION, Game.Get<CustomerClass>(slot + "/Customer(Clone)")._state);

        // A customer served in its last second runs out of patience no more, and is counted once.
        Game.Play(1);
        Game.Do("wait 4.2");
        customer = Impatient();
        Game.Bake("TomatoSauce", "Pepperoni");
        // Serving 0.5 s before patience ends, then waiting past the old deadline, still counts the
        // customer only once.
        Game.Do(Wait(customer._cooldown - 0.5f), "drag ReadyToServe/Pizza(Clone) Bubble" + (customer._slotId + 1), "wait 6");
        Assert.Equal(1, StageManager.Instance._customerServed);
    }

    [Fact]
    public void ClosedStore_LetsNoCustomerIn_AndEndsTheStageWhenTheLastHasLeft()
    {
        Game.Play(1);
        Game.Do("wait 70");
        // By 70 s the store has closed, so the wave is read at closing.
        int wave = CustomerManager.Instance._wave;
        Assert.Equal(GAME_SCENE.INGAME, GameController.CurScene);

        Transform[] slots = CustomerManager.Instance._customerSlotPosition;
        // Waits up to 120 s while any slot still holds a customer, and the stage must not end
        // before that.
        for (int second = 0; second < 120 && slots.Any(slot => slot.childCount > 0); second++)
        {
            Assert.Equal(GAME_SCENE.INGAME, GameController.CurScene);
            Game.Do("wait 1");
        }
        Game.Do("wait 0.1");
        // An unchanged wave means no customer came in after closing.
        Assert.Equal(wave, CustomerManager.Instance._wave);
        Assert.Equal(GAME_SCENE.RESULT, GameController.CurScene);
    }

    [Fact]
    public void ALoss_SavesNothing_AndLeadsToTheShop()
    {
        Game.Play(1);
        // 39 coins fall one short of the first goal, so the stage is lost.
        EventManager.AddCoinMethod(39);
        Game.Do("wait 175");
        Assert.Equal("SHOP", Game.Get<TextMeshProUGUI>("ButtonNext/Label").text);
        Assert.False(Game.Shown("Result/Star1"));
        // Stage 2, at index 1, stays locked after the loss.
        Assert.False(GameDataManager.Instance._stageSaveDataList[1]._isUnlocked);
        Assert.Equal(0, PlayerPrefs.GetInt("StageStars0"));
        Game.Do("click ButtonNext");
        Assert.Equal(GAME_SCENE.SHOP, GameController.CurScene);
    }

    [Fact]
    public void WinningTheLastStage_UnlocksTheEntryAfterIt_AndNextPlaysItAgain()
    {
        Game.Play(5);
        // One payment of 120 passes all three goals but earns one star, so StageStars4 is 1.
        EventManager.AddCoinMethod(120);
        Game.Do("wait 175");
        Assert.Equal(GAME_SCENE.RESULT, GameController.CurScene);
        Assert.Equal(1, PlayerPrefs.GetInt("StageStars4"));
        // StageUnlocked5 is written although stage 5 is the last.
        Assert.Equal(1, PlayerPrefs.GetInt("StageUnlocked5"));
        Assert.Equal(1, GameDataManager.TotalWins);

        // NEXT after the last stage leads to the last stage again.
        Game.Do("click ButtonNext", "click ButtonStartStage");
        Assert.Equal(GAME_SCENE.INGAME, GameController.CurScene);
        Assert.Equal(5, StageManager.Instance._curStage);
    }

    [Fact]
    public void SavingsDeposit_IsCappedAtTheGoal_AndItsMilestoneBuffPaysTips()
    {
        Game.Title(() =>
        {
            // 4500 is already saved, so only 500 of the 2000 fits under the 5000 goal, and 1500
            // stays as gold.
            PlayerPrefs.SetFloat("TotalGold", 2000);
            PlayerPrefs.SetFloat("Achievement0", 4500);
        });
        Game.Do("click OpenTabungConfirm", "click ButtonTabung", "wait 3.5");
        Assert.Equal(1500, GameDataManager.GetTotalGoldCollected());
        Assert.Equal("5000/5000", Game.Get<Text>("Savings/ProgressText").text);
        Assert.True(Game.Shown("Savings/Ending"));

        // A restart draws the panel, with the last milestone of the complete goal, and its buff pays.
        Game.Restart();
        Game.Do("click EndIntroAnimation");
        // Game.Restart sets TotalTipsBuff to 0, so the 20 tip shown next comes from the saved
        // savings alone.
        Assert.Equal("Bank", Game.Get<Text>("MilestoneNext").text);
        Assert.Equal("Tips + 20", Game.Get<Text>("Savings/Buff").text);
        Game.Do("click ButtonPlay", "click Stage1/OnStageButtonPressed", "click ButtonStartStage", "wait 4.2");
        Game.Bake("TomatoSauce");
        Game.Do("drag ReadyToServe/Pizza(Clone) Bubble1", "wait 0.1");
        Transform collector = Game.Get<Transform>("CoinCollector");
        // Collects the texts of the coin collector's children that carry a TextMeshProUGUI, in
        // child order.
        string[] texts = Enumerable.Range(0, collector.childCount).Select(i => collector.GetChild(i).GetComponent<TextMeshProUGUI>()).Where(t => t != null).Select(t => t.text).ToArray();
        Assert.Equal(new[] { " + 20", "TIPS + 20" }, texts);
        Game.Do("wait 2");
        // 20 for the pizza plus the 20 tip buff make 40.
        Assert.Equal(40, StageManager.Instance._coinCollected);
    }

    [Fact]
    public void Purchases_ArePaidOnlyWhenTheTestSetsTheStoreToPay()
    {
        Game.Play(1);
        Game.Do("wait 175", "click ButtonNext", "click Diamond250");
        // Opening a product with the store not set to pay adds no diamonds.
        Assert.Equal(0, GameDataManager.GetTotalDiamondCollected());
        UnityPurchasing.SetPayingForTests(true);
        try
        {
            Game.Do("click Diamond250", "click BuyProduct5");
        }
        finally
        {
            // The finally block sets paying off again, so a later test's purchase stays unpaid
            // even if this one fails.
            UnityPurchasing.SetPayingForTests(false);
        }
        Assert.Equal(250 + 5000, GameDataManager.GetTotalDiamondCollected());
        // Diamonds are shown with a thousands separator.
        Assert.Equal("5,250", Game.Get<TextMeshProUGUI>("Coins/Diamond").text);
    }

    [Fact]
    public void BackKey_PressesTheSceneButton_AndNothingWhereThereIsNone()
    {
        Game.Play(1);
        // On the stage, escape pauses, and a second escape resumes.
        Game.Do("key escape");
        Assert.Equal(GAME_SCENE.PAUSE, GameController.CurScene);
        Game.Do("key escape");
        Assert.Equal(GAME_SCENE.INGAME, GameController.CurScene);
        // Escape at stage selection leaves the scene unchanged.
        Game.Do("key escape", "click ButtonExit", "key escape");
        Assert.Equal(GAME_SCENE.STAGE_SELECTION, GameController.CurScene);
        // Escape after a stage is chosen goes back to stage selection.
        Game.Do("click Stage1/OnStageButtonPressed", "key escape");
        Assert.Equal(GAME_SCENE.STAGE_SELECTION, GameController.CurScene);
    }
}
