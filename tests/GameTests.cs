/*
 * The xUnit tests drive the example through text commands given to Program.Run, which load scenes,
 * click named buttons, drag, press keys, tilt and step frames, and then check scene names, label
 * texts, saved values and object states. Each new instance points PlayerPrefs at its own empty
 * temp file, reseeds Random, zeroes the tilt, restores the frame step and captures console output,
 * because all of these are static and shared between tests. Scenes are registered once, in the
 * static constructor, before any instance exists. Fall and Climb place the player directly rather
 * than playing, so a test reaches a fall or a high stage in a few frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Plays the example's scenes through its commands, each test on fresh saved data.</summary>
public class GameTests
{
    /// <summary>
    /// C# runs a static constructor before the first instance is created, so the scenes are
    /// registered before any test's constructor or body.
    /// </summary>
    static GameTests() => Scenes.Register();

    /// <summary>
    /// GetTempFileName creates an empty file, so the first read of PlayerPrefs finds zero lines and
    /// each test starts with no saved keys.
    /// </summary>
    readonly string prefsFile = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        PlayerPrefs.Open(prefsFile);
        // Seeding with 1 makes every draw from UnityEngine.Random repeat from run to run, which
        // exact position checks such as 2.86 depend on.
        UnityEngine.Random.InitState(1);
        Input.acceleration = new Vector3(0, 0);
        // TiltSteersAtTheSameSpeedAtAnyFrameRate switches to 1/30, and Time is static, so the step
        // is restored here for the next test.
        Time.fixedStep = 1f / 60;
        // The stub's Debug.Log writes through Console, so the ad and analytics lines asserted
        // below collect in output.
        Console.SetOut(output);
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    /// <summary>
    /// GameObject.Find searches only active objects, so a hidden or missing label ends in a
    /// NullReferenceException here rather than in an empty text.
    /// </summary>
    static string Label(string name) => GameObject.Find(name).GetComponent<Text>().text;

    // End scene

    [Fact]
    public void PlayStartsTheRoundWithTheShopsCurrentCharacter()
    {
        PlayerPrefs.SetInt("Cat", 1);
        Run("load End", "drag -3", "click Play");
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal("Cat", JGameManager.Instance.playerGO.name);
        Assert.Equal(47, SaveData.ShopPanelPosition);
    }

    [Fact]
    public void ShopBuysTheCentredCharacterAndKeepsItOnANewStart()
    {
        SaveData.Coins = 40;
        Run("load End", "drag -3");
        Assert.Equal("30", Label("Price"));
        Run("click Buy");
        // 40 coins minus the 30 shown as the price leaves 10.
        Assert.Equal(10, SaveData.Coins);
        Assert.Equal(1, Shop.Instanse.currentItem);

        // Reopening the same file drops the cached values, so only what was written to disk
        // carries the bought flag and current item into the new start.
        PlayerPrefs.Open(prefsFile);
        Run("load End", "drag -3");
        Assert.True(Shop.Instanse.characters[1].bought);
        Assert.Equal(1, Shop.Instanse.currentItem);
    }

    [Fact]
    public void ShopWithTooFewCoinsTurnsThePriceRedAndBuysNothing()
    {
        // One coin short of the 30 price, the edge case for buying.
        SaveData.Coins = 29;
        Run("load End", "drag -3", "click Buy");
        Assert.Equal(Color.red, GameObject.Find("Price").GetComponent<Text>().color);
        Assert.Equal(29, SaveData.Coins);
        Assert.False(Shop.Instanse.characters[1].bought);
        Assert.Equal(0, Shop.Instanse.currentItem);
    }

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        Run("load End", "click Open Achievements");
        Assert.NotNull(GameObject.Find("Achievements Panel"));
        Run("click Close Achievements");
        // Find gives null once the panel is no longer active.
        Assert.Null(GameObject.Find("Achievements Panel"));
    }

    [Fact]
    public void MenuKeysAddCoinsAndDeleteSavedData()
    {
        // Key 1 adds 10 coins; Space then deletes the saved data, bringing coins back to 0.
        Run("load End", "key 1");
        Assert.Equal(10, SaveData.Coins);
        Assert.Equal("10", Label("Coins"));
        Run("key Space");
        Assert.Equal(0, SaveData.Coins);
    }

    [Fact]
    public void AchievementsHideAFadePanelPerBestStage()
    {
        SaveData.Achievement = 2;
        Run("load End", "click Open Achievements");
        // With a best stage of 2, panels 0 and 1 are hidden and the remaining three stay shown.
        Assert.Equal(new[] { false, false, true, true, true }, Achievements.Instance.fadePanels.Select(p => p.activeSelf));
    }

    [Fact]
    public void ButtonTapPlaysTheButtonSound()
    {
        Run("load End");
        // The stub's isPlaying only flips when Play is called, so checking it first shows that the
        // click started the sound.
        Assert.False(SoundManager.Instanse.button.isPlaying);
        Run("click Open Achievements");
        Assert.True(SoundManager.Instanse.button.isPlaying);
    }

    [Fact]
    public void EndScreenAddsTheRoundAndKeepsTheBestScore()
    {
        SaveData.Coins = 100;
        SaveData.BestScores = 10;
        SaveData.Scores = 12;
        SaveData.CoinsForRound = 5;
        Run("load End");
        // Score 12 beats the best of 10, so both labels read 12, and the coins become 100 + 5 =
        // 105.
        Assert.Equal(new[] { "12", "12", "105" }, new[] { Label("Score"), Label("Best"), Label("Coins") });

        // A lower score on the next load must leave the best at 12.
        SaveData.Scores = 3;
        Run("load End");
        Assert.Equal(12, SaveData.BestScores);
        Assert.Equal("12", Label("Best"));
    }

    // Game scene

    static JGameManager game => JGameManager.Instance;
    static JumpPlayerControl player => game.playerGO.GetComponent<JumpPlayerControl>();

    static void StartRound()
    {
        // With ShowTutorial at 1 the round starts running at once; the first test below shows that
        // at 0 the time scale stays 0 until the tutorial closes.
        SaveData.ShowTutorial = 1;
        Run("load Game");
    }

    static void Fall()
    {
        // Puts the player 6 units below the camera centre; one frame lets the game notice the
        // fall.
        player.transform.position = new Vector3(0, Camera.main.transform.position.y - 6);
        Run("frames 1");
    }

    /// <summary>Carries the player to the newest platform each frame, so each frame tries a spawn.</summary>
    static void Climb(int frames)
    {
        player.rb.isKinematic = true;
        for (int i = 0; i < frames; i++)
        {
            // Max throws when no Ground object is active, so Climb needs the Game scene to be
            // loaded.
            player.transform.position = new Vector3(0, Engine.ActiveObjects().Where(g => g.tag == "Ground").Max(g => g.transform.position.y));
            Run("frames 1");
        }
    }

    [Fact]
    public void FirstRoundSpawnsTheSavedCharacterAndWaitsForTheTutorial()
    {
        PlayerPrefs.SetInt("CurrentCharacter", 2);
        Run("load Game");
        Assert.Equal("Fox", game.playerGO.name);
        Assert.Equal(0, Time.timeScale);
        Run("click Close Tutorial");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Tutorial Panel"));
        Assert.Equal(1, SaveData.ShowTutorial);
    }

    [Fact]
    public void PlayerBouncesOnPlatformsSteersAndTheCameraFollows()
    {
        StartRound();
        Run("frames 60");
        // After 60 frames, one second at 1/60, the camera must have risen above y 4.
        Assert.True(Camera.main.transform.position.y > 4);
        Assert.Equal(game.scores.ToString(), Label("Score"));
        // New platforms must already be spawned more than 4 units above the player.
        Assert.True(Engine.ActiveObjects().Where(g => g.tag == "Ground").Max(g => g.transform.position.y) > player.transform.position.y + 4);
        Run("tilt 1", "frames 30");
        Assert.Equal(2.86f, player.transform.position.x);
        Run("key Jump");
        // The Jump key sets the vertical velocity to exactly 30.
        Assert.Equal(30, player.rb.velocity.y);
    }

    [Fact]
    public void TiltSteersAtTheSameSpeedAtAnyFrameRate()
    {
        StartRound();
        player.rb.isKinematic = true;
        Run("tilt 0.1", "frames 12");
        float at60 = player.transform.position.x;
        // Resetting x to 0 makes the second run start where the first did.
        player.transform.position = new Vector3(0, player.transform.position.y);
        Time.fixedStep = 1f / 30;
        Run("frames 6");
        // 12 frames at 1/60 and 6 frames at 1/30 are both 0.2 seconds, so x must match to 3
        // decimal places.
        Assert.Equal(at60, player.transform.position.x, 3);
    }

    [Fact]
    public void FarObjectsAreDroppedAndTheBackdropLeapfrogs()
    {
        StartRound();
        GameObject first = Engine.ActiveObjects().First(g => g.tag == "Ground");
        PlatformsBehaviour moving = Engine.ActiveObjects().Last(g => g.tag == "Ground").GetComponent<PlatformsBehaviour>();
        moving.moveable = true;
        float x = moving.transform.position.x;
        Climb(40);
        Assert.NotEqual(x, moving.transform.position.x);
        // The implicit bool of Object is false once destroyed, so this checks that the lowest
        // platform was dropped, not just moved.
        Assert.False(first);
        Assert.Contains(Engine.ActiveObjects(), g => g.tag == "Ground" && !g.GetComponent<BoxCollider2D>().enabled);
        Assert.All(new[] { "Background 0", "Background 1" }, name => Assert.True(GameObject.Find(name).transform.position.y > 10));
    }

    [Fact]
    public void EveryFifthPlatformHasACoinThatCountsAndFliesAway()
    {
        StartRound();
        // Takes a platform's y divided by 1.5 as its index; a coin on a platform at y 7.5 has
        // index 5, and 5 % 5 = 0 passes.
        Assert.All(Engine.ActiveObjects().Where(g => g.name == "Coin"), c => Assert.Equal(0, (int)Math.Round(c.transform.parent.position.y / 1.5f) % 5));
        GameObject coin = GameObject.Find("Coin");
        player.rb.isKinematic = true;
        player.transform.position = coin.transform.position;
        // Standing on the coin for one frame collects it; after 60 more frames it must be
        // destroyed.
        Run("frames 1");
        Assert.Equal("1", Label("Coins"));
        Run("frames 60");
        Assert.False(coin);
    }

    [Fact]
    public void HundredPlatformsRaiseTheStageAndSaveANewBest()
    {
        StartRound();
        Climb(200);
        // 200 climbing frames pass a hundred platforms, raising the stage from 0 to 1.
        Assert.Equal(1, game.orderIndex);
        Assert.Equal(1, SaveData.Achievement);
        Assert.Equal("Push", game.achievemtPanel.GetComponent<Animator>().lastTrigger);
        Assert.True(SoundManager.Instanse.achievement.isPlaying);
        Climb(10);
        // Ten more frames let the backdrop show the stage 1 sprite on at least one of the two
        // background objects.
        Assert.Contains(BGManagerJump.Instance.backSprites[1], new[] { "Background 0", "Background 1" }.Select(n => GameObject.Find(n).GetComponent<SpriteRenderer>().sprite));
    }

    [Fact]
    public void AStageBelowTheSavedBestSavesNoAchievement()
    {
        SaveData.Achievement = 3;
        StartRound();
        Climb(200);
        Assert.Equal(1, game.orderIndex);
        Assert.Equal(3, SaveData.Achievement);
        // lastTrigger stays null only if SetTrigger was never called, so no achievement popup ran.
        Assert.Null(game.achievemtPanel.GetComponent<Animator>().lastTrigger);
    }

    [Fact]
    public void FirstFallAsksToRespawnAndAFreeRespawnShowsAnAd()
    {
        StartRound();
        Fall();
        Assert.NotNull(GameObject.Find("Question Panel"));
        Run("click Free Respawn");
        Assert.Null(GameObject.Find("Question Panel"));
        Assert.Contains("Ad shown", output.ToString());
        Assert.True(player.rb.velocity.y > 45);
    }

    [Fact]
    public void PaidRespawnNeedsMoreThanFiftyRoundCoins()
    {
        StartRound();
        // Fifty round coins, one short of the more-than-fifty a paid respawn needs.
        for (int i = 0; i < 50; i++) game.GetCoin();
        Fall();
        Run("click Money Respawn");
        Assert.NotNull(GameObject.Find("Not Enough Coins Panel"));
        // The refusal shows its own panel and leaves the question open for another answer.
        Assert.NotNull(GameObject.Find("Question Panel"));

        game.GetCoin();
        Run("click Money Respawn");
        Assert.Null(GameObject.Find("Question Panel"));
        Assert.Contains("Analytics: resp_by_money resp_by_money=1", output.ToString());
    }

    [Fact]
    public void UnansweredRespawnQuestionEndsTheRound()
    {
        StartRound();
        Fall();
        // Left unanswered for 200 frames, the question ends the round and loads the End scene.
        Run("frames 200");
        Assert.Equal("End", Engine.SceneName);
    }

    [Theory]
    [InlineData("Keep Coins", 3)]
    [InlineData("Double Coins", 6)]
    public void SecondFallEndsTheRoundWithKeptOrDoubledCoins(string choice, int coins)
    {
        StartRound();
        for (int i = 0; i < 3; i++) game.GetCoin();
        Fall();
        Run("click Free Respawn");
        Fall();
        // Three round coins offer 3 to keep or 3 × 2 = 6 doubled; saved coins start at 0, so the
        // choice alone sets the total.
        Assert.Equal(new[] { "3", "6" }, new[] { Label("Choose Coins"), Label("Choose Double Coins") });
        Run("click " + choice);
        Assert.Equal("End", Engine.SceneName);
        Assert.Equal(coins, SaveData.Coins);
    }

    [Fact]
    public void PauseRestartAndDeleteKeys()
    {
        StartRound();
        Run("click Pause");
        Assert.Equal(0, Time.timeScale);
        Run("click UnPause");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Pause Panel"));
        JGameManager before = game;
        Run("key R");
        // Key R restarts the round with a new manager instance; key H resets ShowTutorial to 0.
        Assert.NotSame(before, game);
        Run("key H");
        Assert.Equal(0, SaveData.ShowTutorial);
    }

    [Fact]
    public void AnalyticsEventsAreSent()
    {
        StartRound();
        Fall();
        Run("click Free Respawn");
        Fall();
        Run("click Double Coins");
        string sent = output.ToString();
        Assert.Contains("Analytics: started", sent);
        Assert.Contains("Analytics: gameOver height=", sent);
        Assert.Contains("Analytics: respawn_Free respawn_Free=1", sent);
        Assert.Contains("Analytics: double_Money double_Money=1", sent);
    }

    // Kitchen scene

    static string Food(int slot)
    {
        ItemData data = Inventory.Instance.itemsDataArray[slot];
        // An ID of -1 marks an empty slot, shown as an empty string; otherwise the slot reads as
        // name, " x" and amount.
        return data.ID == -1 ? "" : ItemDatabase.GetItemByID(data.ID).Name + " x" + data.Ammount;
    }

    /// <summary>
    /// The Add button sits in a slot with two children; FindIndex gives -1 when no slot has two.
    /// </summary>
    static int AddButtonSlot() => Inventory.Instance.slots.FindIndex(s => s.transform.childCount == 2);

    [Fact]
    public void RoomsStepAndWrapShowingOnlyTheCurrentOne()
    {
        Run("load Kitchen", "click Prev Room");
        // Only the current room and its UI are active, so among names starting with B just the
        // bathroom pair shows.
        Assert.Equal(new[] { "Bathroom UI", "Bathroom" }, Engine.ActiveObjects().Select(g => g.name).Where(n => n.StartsWith("B")));
        Run("click Next Room");
        Assert.NotNull(GameObject.Find("Kitchen UI"));
        Run("click Next Room");
        Assert.NotNull(GameObject.Find("Bedroom UI"));
        Assert.Null(GameObject.Find("Kitchen"));
    }

    [Fact]
    public void InventoryBuysStartingFoodsAndStacksOrFillsSlots()
    {
        SaveData.Coins = 30;
        Run("load Kitchen");
        Assert.Equal(35, Inventory.Instance.slots.Count);
        Assert.Equal(new[] { "Apple x2", "Bread x3", "" }, Enumerable.Range(0, 3).Select(Food));
        // The starting two apples and three breads cost 30 − 22 = 8.
        Assert.Equal(22, Stats.Instance.coins);
        Assert.Equal(2, AddButtonSlot());

        Run("click Add Button", "click Buy Cake", "click Buy Cake", "click Buy Apple");
        Assert.Equal(new[] { "Apple x3", "Bread x3", "Cake x1", "Cake x1" }, Enumerable.Range(0, 4).Select(Food));
        Assert.Equal(4, AddButtonSlot());
        // Two cakes and one apple cost 22 − 15 = 7; the extra apple stacks onto slot 0, while each
        // cake takes a slot of its own and pushes the Add button on to slot 4.
        Assert.Equal(15, Stats.Instance.coins);

        Stats.Instance.coins = 100;
        for (int i = 0; i < 31; i++) Run("click Buy Cake");
        Assert.Equal("Cake x1", Food(34));
        // 31 single cakes fill the last 31 of 35 slots, ending at slot 34, and cost 100 − 7 = 93,
        // that is 3 each.
        Assert.Equal(7, Stats.Instance.coins);
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndCostNothing()
    {
        SaveData.Coins = 11;
        Run("load Kitchen", "click Add Button", "click Buy Cake");
        // 11 − 8 for the starting foods leaves 3, and the cake is still not bought, so a purchase
        // here needs more coins than its cost.
        Assert.Equal(3, Stats.Instance.coins);
        Assert.Equal("", Food(2));
    }

    [Fact]
    public void SelectedFoodIsEatenFromItsOwnSlot()
    {
        SaveData.Coins = 30;
        Run("load Kitchen", "click Add Button", "click Buy Milk", "click Fridge", "click Item 2");
        Assert.Null(GameObject.Find("Fridge Panel"));
        // Choosing an item closes the fridge and shows the selected slot's amount, 1 for the new
        // milk.
        Assert.Equal("1", Label("Current Amount"));
        Run("click Next Food");
        Assert.Equal("2", Label("Current Amount"));
        Run("click Prev Food", "click Current Item");
        Assert.False(Inventory.Instance.itemsDataArray[2]);
        // Eating the only milk empties slot 2, and nothing moves into slot 3.
        Assert.Equal("", Food(3));
        Run("click Fridge", "click Item 1", "click Current Item");
        Assert.Equal("2", Label("Current Amount"));
        // Eating once from three breads leaves two.
        Assert.Equal("Bread x2", Food(1));
    }

    [Fact]
    public void NextAndPrevFoodWithAnEmptyFridgeSelectNothing()
    {
        // With no saved coins the starting foods are not bought, so the fridge stays empty and
        // stepping through it selects nothing.
        Run("load Kitchen", "click Next Food", "click Prev Food");
        Assert.Equal("", Food(0));
    }

    [Fact]
    public void AddButtonShowsTheShopPanelsAndHidesTheFridge()
    {
        Run("load Kitchen", "click Add Button");
        Assert.NotNull(GameObject.Find("Shop Panels"));
        Assert.Null(GameObject.Find("Fridge Panel"));
    }
}
