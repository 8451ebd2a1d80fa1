/*
 * Each test starts a fresh scene and then drives the game through the static DataService and the
 * GameManagerScript. Fields are set directly, one game method is called, and the test checks the
 * state it leaves and any message it shows.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on, related cases together.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Goes through DataService.DS each time, so it always reaches the instance made by the latest
    /// Play.Start.
    /// </summary>
    private static DataService DS
    {
        get { return DataService.DS; }
    }

    [Fact]
    public void BuyTableDeductsAndReplacesEarningOrRefusesWithTheCost()
    {
        GameScene scene = Play.Start();
        GameManagerScript gameManager = scene.Get<GameManagerScript>();
        // Cash of 150 covers the 100 cost of table (0,1) but not the 10000 cost of table (0,2).
        DS.totalCash = 150;
        DS.earning = 10;

        // 150 - 100 leaves 50 cash, and earning becomes 100, replacing the 10 rather than adding
        // to it.
        Assert.True(gameManager.BuyTable(0, 1));
        Assert.Equal(50, DS.totalCash);
        Assert.Equal(100, DS.earning);
        Assert.True(DS.factoryLock[0, 1]);

        // A refused purchase leaves cash, earning and the lock unchanged, and it raises a floating
        // message with the missing price.
        Assert.False(gameManager.BuyTable(0, 2));
        Assert.Equal(50, DS.totalCash);
        Assert.Equal(100, DS.earning);
        Assert.False(DS.factoryLock[0, 2]);
        Assert.Contains("Need 10000 cash", scene.Messages());
    }

    [Fact]
    public void AdsLeftDropByOneForEachFourHoursOfBoostPassed()
    {
        GameScene scene = Play.Start();
        GameManagerScript gameManager = scene.Get<GameManagerScript>();
        // Six ads are left at no boost time, five just past four hours, four one second later, and
        // none at twenty hours.
        foreach ((int seconds, int adsLeft) in new[] { (0, 6), (4 * 3600 + 1, 5), (4 * 3600 + 2, 4), (20 * 3600 + 2, 0) })
        {
            DS.adRunningTimeSpan = TimeSpan.FromSeconds(seconds);
            gameManager.AdTimerSystem();
            Assert.Equal(adsLeft, gameManager.totalAdAvailable);
        }
    }

    [Fact]
    public void OfflineTimeNeverRunsBackwardsAndSpansStopAtZero()
    {
        string folder = Play.NewFolder();
        Play.Start(folder);
        Simulation.Broadcast("OnApplicationQuit");
        // The stop time is an hour in the future, and the 50 seconds left only drop to 49 rather
        // than growing.
        ES3.Save("gameStopTime", DateTime.UtcNow.AddHours(1));
        ES3.Save("adRunningTime", new DateTime().AddSeconds(50));
        Play.Start(folder);
        Assert.Equal(TimeSpan.FromSeconds(49), DS.adRunningTimeSpan);

        Simulation.Broadcast("OnApplicationQuit");
        // The game stopped 100 seconds ago, which is more than the 50 seconds left on both timers.
        ES3.Save("gameStopTime", DateTime.UtcNow.AddSeconds(-100));
        ES3.Save("adRunningTime", new DateTime().AddSeconds(50));
        ES3.Save("flagGiftTime", new DateTime().AddSeconds(50));
        ES3.Save("giftStatus", new bool[4]);
        Play.Start(folder);
        // The remaining boost time stops at zero instead of going negative.
        Assert.Equal(TimeSpan.Zero, DS.adRunningTimeSpan);
        Assert.True(DS.giftStatus[0]);
        // The expired flag timer marks the first gift as ready and starts again at the full
        // standard span.
        Assert.Equal(DS.flagStandardTimeSpan, DS.flagRunningTimeSpan);
    }

    [Fact]
    public void GiftCountersStayInRange()
    {
        GameScene scene = Play.Start();
        DS.giftStatus[0] = false;
        DS.flagRunningTimeSpan = TimeSpan.Zero;
        // Ownership is already one below the flag total, so the reward must not push it past that.
        DS.GiftTypeOwnedNumber[0] = DS.giftFlagTotalNo - 1;
        scene.Get<GameManagerScript>().RewardGift();
        Assert.Equal(DS.giftFlagTotalNo - 1, DS.GiftTypeOwnedNumber[0]);
        Assert.True(DS.giftStatus[0]);

        DS.totalGiftCount = 0;
        // Opening the gifts with a zero count must not take the counter below zero.
        scene.Tap("MainViewScript.emojiButton");
        Assert.Equal(0, DS.totalGiftCount);
        Assert.Equal("flag 257", scene.Get<GiftPopup>().giftImage.sprite.name);
    }

    [Fact]
    public void GridSplitsOwnedNextAndLockedAtTheEdges()
    {
        GameScene scene = Play.Start();
        // Opening and closing the gift popup four times leaves it in the state the later taps rely
        // on.
        for (int i = 0; i < 4; i++)
        {
            scene.Tap("MainViewScript.emojiButton");
            scene.Tap("GiftPopup.closeButton");
        }
        // Ownership of -1 means no alphabet item is owned, and the common set is filled to its
        // last index.
        DS.GiftTypeOwnedNumber[1] = -1;
        DS.GiftTypeOwnedNumber[2] = DS.giftCommonTotalNo - 1;
        scene.Tap("MainViewScript.emojiButton");
        scene.Tap("EmojiPopup.alphabetToggle");

        Assert.Equal("alphabet 0", scene.Get<EmojiPopup>().emojiImage.sprite.name);
        // With nothing owned, cell 0 has no tick, cell 9 is still unlocked, and cell 10 is the
        // first locked cell.
        Assert.False(scene.Shown("EmojiPopup.contentTransform.0.tickObj"));
        Assert.False(scene.Shown("EmojiPopup.contentTransform.9.lockObj"));
        Assert.True(scene.Shown("EmojiPopup.contentTransform.10.lockObj"));

        scene.Tap("EmojiPopup.commonToggle");
        Transform grid = scene.Get<EmojiPopup>().contentTransform;
        // Every common cell is ticked, and the preview keeps the alphabet image.
        Assert.All(grid.Cast<Transform>(), cell => Assert.True(cell.gameObject.GetComponent<Emoji>().tickObj.activeSelf));
        Assert.Equal("alphabet 0", scene.Get<EmojiPopup>().emojiImage.sprite.name);
    }
}
