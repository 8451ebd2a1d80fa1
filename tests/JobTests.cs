using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>
/// Each job of the game played through the scene as the host plays it: taps, waits, then what the
/// screen and the saved data show.
/// </summary>
public class JobTests
{
    private static DataService DS
    {
        get { return DataService.DS; }
    }

    [Fact]
    public void EarningsLoopAddsEarningTimesBoostEverySecond()
    {
        GameScene scene = Play.Start();
        scene.Tap("MainViewScript.boyButton");
        Simulation.Run(10);

        Assert.Equal(100, DS.totalCash);
        string[] mainTexts = { "idleEarning", "earning", "totalCash", "boostFactor" };
        string[] gameTexts = { "gameIdleEarning", "gameEarning", "gameTotalCash", "gameBoostFactor" };
        string[] shown = { "IDLE CASH\n1/Sec", "CASH\n10/Sec", "TOTAL CASH\n100", "1x" };
        for (int i = 0; i < shown.Length; i++)
        {
            Assert.Equal(shown[i], scene.Text("GameManagerScript." + mainTexts[i]));
            Assert.Equal(shown[i], scene.Text("GameManagerScript." + gameTexts[i]));
        }
    }

    [Fact]
    public void FactoriesAreBoughtWithCashAndOpenWithoutCharge()
    {
        GameScene scene = Play.Start();
        scene.Tap("MainViewScript.boyButton");
        Assert.False(scene.Shown("MainViewScript.boyLock"));
        Assert.True(scene.Shown("GameViewScript.playerBoy"));
        Assert.Equal(0, DS.totalCash);

        scene.Tap("GameViewScript.closeButton");
        scene.Tap("MainViewScript.girlButton");
        Assert.Contains("Need 1.00 M cash", scene.Messages());
        Assert.True(scene.Shown("MainViewScript.girlLock"));
        Assert.False(scene.Shown("GameViewScript.playerGirl"));

        double cash = DS.totalCash;
        scene.Tap("MainViewScript.boyButton");
        Assert.Equal(cash, DS.totalCash);
        Assert.True(scene.Shown("GameViewScript.playerBoy"));

        scene.Tap("GameViewScript.closeButton");
        scene.Tap("MainViewScript.questionButton");
        Assert.False(scene.Shown("MainViewScript.questionHandObj"));
        Assert.True(scene.Shown("MainViewScript.girlHandObj"));
        Assert.Contains("Need 1.00 Sext cash", scene.Messages());
    }

    [Fact]
    public void LockedTableShowsItsCostUntilAffordableThenIsBought()
    {
        GameScene scene = Play.Start();
        scene.Tap("MainViewScript.boyButton");
        Assert.True(scene.Shown("GameViewScript.tableGroup.0"));
        Assert.Equal("Need 100 Cash", scene.Text("GameViewScript.tableGroupText.0"));
        Assert.False(scene.Shown("GameViewScript.tableGroupButton.0"));

        Simulation.Run(10);
        Assert.False(scene.Shown("GameViewScript.tableGroupText.0"));
        scene.Tap("GameViewScript.tableGroupButton.0");

        Assert.True(scene.Shown("GameViewScript.tableGroup.1"));
        Assert.False(scene.Shown("GameViewScript.tableGroupButton.0"));
        Assert.Equal(0, DS.totalCash);
        Assert.Equal(100, DS.earning);
        Assert.True(DS.factoryLock[0, 1]);
    }

    [Fact]
    public void TapperCoinsEachAddIdleEarningWhenTheyLand()
    {
        GameScene scene = Play.Start();
        scene.Tap("MainViewScript.boyButton");
        Simulation.Run(2);
        double cash = DS.totalCash;
        scene.Tap("GameViewScript.tapperButton");
        TapCash burst = scene.Get<DataService>().tapCashParentTransform.GetChild(0).gameObject.GetComponent<TapCash>();
        int coins = burst.tapCashObj.Count(coin => coin.activeSelf);

        Simulation.Run(1);

        Assert.InRange(coins, 1, 4);
        Assert.Equal(cash + 10 + coins * DS.idleEarning, DS.totalCash);
    }

    [Fact]
    public void AdGiftGivesOneMinuteFiveTimesBoostAndAnIgnoredGiftComesBack()
    {
        GameScene scene = Play.Start();
        scene.Tap("MainViewScript.boyButton");
        Simulation.Run(29);
        Assert.False(scene.Shown("GameViewScript.adGiftObj"));
        Simulation.Run(1);
        scene.Tap("GameViewScript.adGiftButton");
        Assert.Equal("Hurrayyy!\n5x My Earnings for 1 Minute\n!Tap Tap!", scene.Text("AdBoostPopup.descriptionText"));

        scene.Tap("AdBoostPopup.playButton");
        Assert.Equal("1:0", scene.Text("GameViewScript.powerAdTimerText"));
        Assert.False(scene.Shown("GameViewScript.closeButton"));
        Assert.Equal("powerMusic", DS.musicAudioSource.clip.name);
        Simulation.Run(1);
        Assert.Equal("0:59", scene.Text("GameViewScript.powerAdTimerText"));
        Assert.Equal("6x", scene.Text("GameManagerScript.gameBoostFactor"));

        Simulation.Run(60);
        Assert.Equal("1x", scene.Text("GameManagerScript.gameBoostFactor"));
        Assert.True(scene.Shown("GameViewScript.closeButton"));
        Assert.Equal("gameMusic", DS.musicAudioSource.clip.name);

        scene = Play.Start();
        scene.Tap("MainViewScript.boyButton");
        Simulation.Run(30);
        Assert.True(scene.Shown("GameViewScript.adGiftButton"));
        Simulation.Run(30);
        Assert.False(scene.Shown("GameViewScript.adGiftButton"));
        Simulation.Run(120);
        Assert.True(scene.Shown("GameViewScript.adGiftButton"));
    }

    [Fact]
    public void TvAdsAddFourHourBoostsUntilNoneIsLeft()
    {
        GameScene scene = Play.Start();
        Simulation.Run(1);
        scene.Tap("MainViewScript.tvButton");
        Assert.Equal("6", scene.Text("TvPopup.adAvailableText"));
        Assert.Equal("6", scene.Text("GameManagerScript.adNotiText"));

        scene.Tap("TvPopup.playButton");
        Assert.Equal(1, scene.Get<TvPopup>().tvScreenTransform.childCount);
        Assert.Equal("5", scene.Text("TvPopup.adAvailableText"));
        Simulation.Run(2);
        Assert.Equal("2x", scene.Text("GameManagerScript.boostFactor"));
        Assert.Equal("3 hr 59 min", scene.Text("GameManagerScript.mainBoostTimer"));
        Assert.Equal("3 hr 59 min", scene.Text("GameManagerScript.gameBoostTimer"));
        Assert.Equal("Current Boost: 3 hr 59 min", scene.Text("TvPopup.currentBoostText"));

        for (int ad = 2; ad <= 6; ad++)
        {
            scene.Tap("TvPopup.playButton");
        }
        Assert.False(scene.Shown("GameManagerScript.adNotiObject"));
        Assert.False(scene.Shown("TvPopup.adAvailableObj"));
        scene.Tap("TvPopup.playButton");
        Assert.Contains("Max Boost", scene.Messages());
        Assert.Equal(6, scene.Get<TvPopup>().tvScreenTransform.childCount);
    }

    [Fact]
    public void OfflineEarningsAreOfferedForDoublingAboveTenAndPaidAtOnceBelow()
    {
        string folder = Play.NewFolder();
        GameScene scene = Play.Start(folder);
        scene.Tap("MainViewScript.boyButton");
        Simulation.Run(2);

        double saved = Restart(ref scene, folder, 100);
        Assert.Contains("My Friends Have Made 100 Idle Cash For Me", scene.Text("AdBoostPopup.descriptionText"));
        scene.Tap("AdBoostPopup.closeButton");
        Assert.Equal(saved + 10 + 100, DS.totalCash);

        saved = Restart(ref scene, folder, 100);
        Simulation.Run(1);
        scene.Tap("AdBoostPopup.playButton");
        Assert.Equal(saved + 20 + 200, DS.totalCash);
        Assert.Contains(scene.Show("TapCash(Clone)"), line => line.EndsWith("TapCash(Clone)"));
        Assert.False(scene.Shown("AdBoostPopup.playButton"));

        saved = Restart(ref scene, folder, 5);
        Assert.False(scene.Shown("AdBoostPopup.playButton"));
        Assert.Equal(saved + 10 + 5, DS.totalCash);
    }

    /// <summary>
    /// Quits, moves the saved stop time the given seconds back and starts again; returns the cash
    /// that was saved.
    /// </summary>
    private static double Restart(ref GameScene scene, string folder, int offlineSeconds)
    {
        Simulation.Broadcast("OnApplicationQuit");
        double saved = DS.totalCash;
        ES3.Save("gameStopTime", DateTime.UtcNow.AddSeconds(-offlineSeconds));
        scene = Play.Start(folder);
        return saved;
    }

    [Fact]
    public void EmojiButtonOpensOneWaitingGiftPerClickThenTheCollection()
    {
        GameScene scene = Play.Start();
        Assert.Equal("4", scene.Text("GameManagerScript.emojiHubNotiText"));
        string[] gifts = { "flag 0", "alphabet 0", "common 0", "premium 0" };
        for (int i = 0; i < gifts.Length; i++)
        {
            scene.Tap("MainViewScript.emojiButton");
            Assert.Equal(gifts[i], scene.Get<GiftPopup>().giftImage.sprite.name);
            Assert.Equal("winnerYesSound", Play.LastSound());
            scene.Tap("GiftPopup.closeButton");
            Simulation.Run(1);
            Assert.Equal(i < 3, scene.Shown("GameManagerScript.emojiHubNotiObject"));
            Assert.Equal(Math.Max(3 - i, 1).ToString(), scene.Text("GameManagerScript.emojiHubNotiText"));
        }
        Assert.True(DS.flagRunningTimeSpan < DS.flagStandardTimeSpan);
        Assert.DoesNotContain(true, DS.giftStatus);

        scene.Tap("MainViewScript.emojiButton");
        Assert.True(scene.Shown("EmojiPopup.collectionObject"));
    }

    [Fact]
    public void CollectionShowsOwnedNextAndLockedEmojisPerCategory()
    {
        GameScene scene = Play.Start();
        for (int i = 0; i < 4; i++)
        {
            scene.Tap("MainViewScript.emojiButton");
            scene.Tap("GiftPopup.closeButton");
        }
        scene.Tap("MainViewScript.emojiButton");
        Assert.Equal("Flags", scene.Text("EmojiPopup.titleText"));
        Assert.Equal("0hr 0 min ", scene.Text("EmojiPopup.emojiTimerText"));
        Transform grid = scene.Get<EmojiPopup>().contentTransform;
        Assert.Equal(258, grid.childCount);
        Assert.True(scene.Shown("EmojiPopup.contentTransform.0.tickObj"));
        Assert.Equal("flag 1", scene.Get<EmojiPopup>().emojiImage.sprite.name);
        for (int i = 1; i <= 10; i++)
        {
            Assert.False(scene.Shown("EmojiPopup.contentTransform." + i + ".tickObj"));
            Assert.False(scene.Shown("EmojiPopup.contentTransform." + i + ".lockObj"));
        }
        Assert.True(scene.Shown("EmojiPopup.contentTransform.11.lockObj"));
        Assert.Equal(0f, ((Image)scene.Resolve("EmojiPopup.contentTransform.11.emojiImage")).color.a);
        scene.Tap("EmojiPopup.contentTransform.5.emojiButton");
        Assert.Contains("Locked", scene.Messages());

        Simulation.Run(1);
        Assert.Equal("3hr 59 min ", scene.Text("EmojiPopup.emojiTimerText"));
        (string toggle, string title, int cells, string timer)[] categories =
        {
            ("alphabetToggle", "Alphabets", 26, "23hr 59 min "), ("commonToggle", "Common", 134, "5hr 59 min "), ("premiumToggle", "Premium", 123, "11hr 59 min ")
        };
        foreach ((string toggle, string title, int cells, string timer) in categories)
        {
            scene.Tap("EmojiPopup." + toggle);
            Assert.Equal(title, scene.Text("EmojiPopup.titleText"));
            Assert.Equal(cells, grid.childCount);
            Assert.Equal(timer, scene.Text("EmojiPopup.emojiTimerText"));
        }
    }

    [Fact]
    public void SavedEmojiGoesOnTheSlotAndStaysAfterANewStart()
    {
        string folder = Play.NewFolder();
        GameScene scene = Play.Start(folder);
        scene.Tap("MainViewScript.boyButton");
        scene.Tap("GameViewScript.selfieToggle");
        foreach ((string slot, int column) in new[] { ("set1", 3), ("player", 0) })
        {
            scene.Tap("GameViewScript." + slot + ".emojiHubButton");
            Assert.True(scene.Shown("EmojiPopup.selectionObject"));
            Assert.Equal("defaultSprite", scene.Get<EmojiPopup>().tomatoEmojiImage.sprite.name);
            scene.Tap("EmojiPopup.contentTransform.0.emojiButton");
            Assert.Equal("flag 0", scene.Get<EmojiPopup>().tomatoEmojiImage.sprite.name);
            scene.Tap("EmojiPopup.saveButton");
            Assert.False(scene.Shown("EmojiPopup.saveButton"));
            Assert.Equal("flag 0", ((Image)scene.Resolve("GameViewScript." + slot + ".emojiImage")).sprite.name);
            Assert.Equal("flag 0", DS.factoryEmoji[0, column].name);
        }

        Simulation.Broadcast("OnApplicationQuit");
        scene = Play.Start(folder);
        scene.Tap("MainViewScript.boyButton");
        Assert.Equal("flag 0", scene.Get<GameViewScript>().set1.emojiImage.sprite.name);
        Assert.Equal("defaultSprite", scene.Get<GameViewScript>().set2.emojiImage.sprite.name);
    }

    [Fact]
    public void SelfieModeStopsTheFactoryAndItsSlotsClearFriends()
    {
        GameScene scene = Play.Start();
        DS.factoryFriendOrTomato[0, 0] = true;
        DS.factoryFriendOrTomato[0, 4] = true;
        DS.factoryTexture[0, 4] = new Texture();
        scene.Tap("MainViewScript.boyButton");
        ToAndFroMotionScript[] motions = scene.Get<GameViewScript>().gameToAndFroMotionScripts;
        Simulation.Run(0.5);
        Assert.All(motions, m => Assert.NotEqual(0f, m.transform.localPosition.y + m.transform.localPosition.x));

        scene.Tap("GameViewScript.selfieToggle");
        Simulation.Run(0.5);
        Assert.False(scene.Shown("GameViewScript.tapperButton"));
        foreach (string slot in new[] { "player", "leftLiftSet", "rightLiftSet", "set1", "set2", "set3", "set4", "set5", "set6" })
        {
            Assert.True(scene.Shown("GameViewScript." + slot + ".cameraButton"));
        }
        Assert.All(motions, m => Assert.Equal(0f, m.transform.localPosition.y + m.transform.localPosition.x));

        scene.Tap("GameViewScript.set2.cameraButton");
        Assert.Contains("Coming Soon...", scene.Messages());
        Assert.True(scene.Shown("GameViewScript.set2.friendImageObj"));
        scene.Tap("GameViewScript.set2.crossButton");
        scene.Tap("GameViewScript.player.crossButton");
        Assert.True(scene.Shown("GameViewScript.set2.tomatoSetObj"));
        Assert.False(scene.Shown("GameViewScript.set2.friendImageObj"));
        Assert.True(scene.Shown("GameViewScript.playerBoy"));
        Assert.False(scene.Shown("GameViewScript.frienParentObj"));
        Assert.False(DS.factoryFriendOrTomato[0, 4] || DS.factoryFriendOrTomato[0, 0]);
        Assert.Null(DS.factoryTexture[0, 4]);

        scene.Tap("GameViewScript.factoryToggle");
        Assert.False(scene.Get<GameViewScript>().selfieToggle.isOn);
        Assert.True(scene.Shown("GameViewScript.tapperButton"));
        Assert.False(scene.Shown("GameViewScript.set1.mainObject"));
        Simulation.Run(0.5);
        Assert.All(motions, m => Assert.NotEqual(0f, m.transform.localPosition.y + m.transform.localPosition.x));
    }

    [Fact]
    public void ScreenshotOpensTheSharePopupAndIsShared()
    {
        GameScene scene = Play.Start();
        scene.Tap("MainViewScript.boyButton");
        scene.Tap("GameViewScript.cameraButton");
        Assert.True(scene.Shown("SharePopup.shareButton"));
        Assert.Equal("Screenshot", scene.Get<SharePopup>().shareImage.texture.name);
        Assert.Equal("cameraClickSound", Play.LastSound());

        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        scene.Tap("SharePopup.shareButton");
        Console.SetOut(console);
        Assert.Contains("I am Boss of my Tomato Friends  [image 1080x1920]", printed.ToString());
        Assert.Equal(new[] { "Loading", "Like a BOSS" }, scene.Messages());

        scene.Tap("SharePopup.newPhoto");
        Assert.False(scene.Shown("SharePopup.shareButton"));
    }

    [Fact]
    public void InfoAndPlainPopupsOpenAndCloseWithSounds()
    {
        GameScene scene = Play.Start();
        scene.Tap("TutorialPopup.closeButton");
        scene.Tap("MainViewScript.idleCashInfoButton");
        Assert.StartsWith("Little cash I am earning per sec", scene.Text("InfoPupup.infoMessage"));
        scene.Tap("InfoPupup.closeButton");
        scene.Tap("MainViewScript.cashInfoButton");
        Assert.StartsWith("Cash I am earning per sec", scene.Text("InfoPupup.infoMessage"));
        Assert.Equal("openSound", Play.LastSound());
        scene.Tap("InfoPupup.closeButton");
        Assert.Equal("closeSound", Play.LastSound());
        foreach ((string button, string popup) in new[] { ("settingButton", "SettingPopup"), ("shopButton", "ShopPopup"), ("tutorialButton", "TutorialPopup") })
        {
            scene.Tap("MainViewScript." + button);
            Assert.True(scene.Shown(popup + ".closeButton"));
            Assert.Equal("openSound", Play.LastSound());
            scene.Tap(popup + ".closeButton");
            Assert.False(scene.Shown(popup + ".closeButton"));
            Assert.Equal("closeSound", Play.LastSound());
        }
    }

    [Fact]
    public void ClosingTheFactoryResetsItsScreenAndReopeningShowsTheSavedState()
    {
        GameScene scene = Play.Start();
        scene.Tap("MainViewScript.boyButton");
        Simulation.Run(10);
        scene.Tap("GameViewScript.tableGroupButton.0");
        scene.Tap("GameViewScript.closeButton");

        GameViewScript gameView = scene.Get<GameViewScript>();
        Assert.False(gameView.gameObject.activeSelf);
        Assert.Equal("mainMusic", DS.musicAudioSource.clip.name);
        Assert.All(gameView.tableGroup.Concat(gameView.tableGroupButtonObject).Concat(gameView.tableGroupTextObject), o => Assert.False(o.activeSelf));
        Assert.False(gameView.playerBoy.activeSelf || gameView.set1.tomatoSetObj.activeSelf);

        Simulation.Run(100);
        scene.Tap("MainViewScript.boyButton");
        Assert.True(scene.Shown("GameViewScript.tableGroup.1"));
        Assert.True(scene.Shown("GameViewScript.tableGroupButton.1"));
        double cash = DS.totalCash;
        scene.Tap("GameViewScript.tableGroupButton.1");
        Assert.Equal(cash - 10000, DS.totalCash);
        Assert.True(scene.Shown("GameViewScript.tableGroup.2"));
    }

    [Fact]
    public void PauseSavesTheGameAndTheNextStartShowsIt()
    {
        string folder = Play.NewFolder();
        GameScene scene = Play.Start(folder);
        scene.Tap("MainViewScript.boyButton");
        scene.Tap("GameViewScript.selfieToggle");
        scene.Tap("GameViewScript.set1.emojiHubButton");
        scene.Tap("EmojiPopup.contentTransform.0.emojiButton");
        scene.Tap("EmojiPopup.saveButton");
        scene.Tap("GameViewScript.closeButton");
        scene.Tap("MainViewScript.emojiButton");
        scene.Tap("MainViewScript.tvButton");
        Simulation.Run(1);
        scene.Tap("TvPopup.playButton");
        Simulation.Run(2);
        Simulation.Broadcast("OnApplicationPause", true);
        double cash = DS.totalCash;
        TimeSpan boost = DS.adRunningTimeSpan;

        scene = Play.Start(folder);
        Assert.InRange(DS.totalCash, cash + 10, cash + 11);
        Assert.Equal(10, DS.earning);
        Assert.True(DS.factoryLock[0, 0]);
        Assert.False(scene.Shown("MainViewScript.boyLock"));
        Assert.Equal("flag 0", DS.factoryEmoji[0, 3].name);
        Assert.Equal(new[] { false, true, true, true }, DS.giftStatus);
        Assert.Equal(new[] { 0, 0, 0, 0 }, DS.GiftTypeOwnedNumber);
        Assert.Equal("3", scene.Text("GameManagerScript.emojiHubNotiText"));
        Assert.InRange(DS.adRunningTimeSpan, boost - TimeSpan.FromSeconds(3), boost - TimeSpan.FromSeconds(1));
        Assert.InRange(DS.flagRunningTimeSpan, TimeSpan.FromHours(4) - TimeSpan.FromSeconds(6), TimeSpan.FromHours(4) - TimeSpan.FromSeconds(3));
        Simulation.Run(1);
        Assert.Equal("2x", scene.Text("GameManagerScript.boostFactor"));

        // A second DataService waking, as when the scene loads again, leaves the live one in place.
        DataService live = DS;
        new GameObject("DataService").AddComponent<DataService>();
        Simulation.Frame();
        Assert.True(DS == live && live != null);
        Simulation.Broadcast("OnApplicationQuit");
        Play.Start(folder);
        Assert.True(DS.factoryLock[0, 0]);
    }

    [Fact]
    public void HandHintsPointAtTheQuestionFactoryThenTheFirstUnboughtOne()
    {
        GameScene scene = Play.Start();
        Assert.True(scene.Shown("MainViewScript.questionHandObj"));
        Simulation.Run(30);
        Assert.False(scene.Shown("MainViewScript.questionHandObj"));
        Assert.True(scene.Shown("MainViewScript.boyHandObj"));
        Simulation.Run(30);
        Assert.False(scene.Shown("MainViewScript.boyHandObj"));
    }

    [Fact]
    public void RatePromptAsksTheSceneDelegate()
    {
        NPSettings.Utility.RateMyApp.Message = null;
        GameScene scene = Play.Start();
        Assert.Same(scene.Get<RateMyAppAdvanced>(), NPBinding.Utility.RateMyApp.Delegate);
        Assert.Equal("My own localised message", NPSettings.Utility.RateMyApp.Message);
    }

    [Fact]
    public void DemoUtilityCapturesItsScreenshotAtStart()
    {
        Simulation.Reset();
        Application.persistentDataPath = Play.NewFolder();
        new GameObject("Utility").AddComponent<VoxelBusters.NativePlugins.Demo.Utility>();
        Simulation.Frame();
        Assert.True(File.Exists(VoxelBusters.NativePlugins.Demo.Utility.GetScreenshotPath()));
    }
}
