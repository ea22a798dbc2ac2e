using System;
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void APaidPurchaseAddsItsAmountAndStopsTheAds()
    {
        StartGame();
        player.FinishTutorial = 1;
        IAPManager.inst.Purchase("com.renraro.driller.diamond2");
        // Before the store answers paid, a purchase changes nothing.
        Assert.Equal(new[] { 1000, 10, 0 }, new[] { player.Gold, player.Diamond, player.BoughtIap });

        Store.AnswerPaid(true);
        IAPManager.inst.Purchase("com.renraro.driller.diamond2");
        IAPManager.inst.Purchase("com.renraro.driller.gold1");
        // Once paid, diamond2 adds 300 diamonds (10 to 310) and gold1 adds 5000 gold (1000 to
        // 6000). BoughtIap becomes 1, is saved, and stops the ads.
        Assert.Equal(new[] { 6000, 310, 1 }, new[] { player.Gold, player.Diamond, player.BoughtIap });
        Assert.Equal(310, PlayerPrefs.GetInt("Diamond"));
        ChartboostShowAds.inst.ShowAds();
        Assert.Equal(0, Chartboost.shown);
    }

    [Fact]
    public void PausingTheAppSchedulesAReminder()
    {
        StartGame();
        Engine.Pause(true);
        // Pausing schedules one reminder five days ahead at 20:00 that repeats daily, and resuming
        // removes it.
        LocalNotification reminder = Assert.Single(NotificationServices.scheduledLocalNotifications);
        Assert.Equal("Your drill is waiting. Come back and dig!", reminder.alertBody);
        Assert.Equal(DateTime.Today.AddDays(5).AddHours(20), reminder.fireDate);
        Assert.Equal(CalendarUnit.Day, reminder.repeatInterval);
        Engine.Pause(false);
        Assert.Empty(NotificationServices.scheduledLocalNotifications);
    }

    [Fact]
    public void AdsShowOnlyAfterTheTutorialToPlayersWhoBoughtNothing()
    {
        StartGame();
        ChartboostShowAds.inst.ShowAds();
        // Ads need the tutorial done and no purchase, and each allowed call shows one.
        Assert.Equal(0, Chartboost.shown);
        player.FinishTutorial = 1;
        ChartboostShowAds.inst.ShowAds();
        ChartboostShowAds.inst.ShowAds();
        Assert.Equal(2, Chartboost.shown);
        player.BoughtIap = 1;
        ChartboostShowAds.inst.ShowAds();
        Assert.Equal(2, Chartboost.shown);
    }

    [Fact]
    public void TheLeaderboardGetsScoresAndTheAchievementForADepth()
    {
        Boot();
        Frames(1);
        GameCenterLogic center = GameCenterLogic.inst;
        Assert.True(center.authenticated);
        center.PostScore(321);
        center.PostLavaExplosionTimes(4);
        // Depth 400 gives nothing, 500 and 501 each give depth_500, 1200 gives 1000 and 9000 gives
        // 3000, one achievement per call, each at progress 100.
        foreach (int depth in new[] { 400, 500, 501, 1200, 9000 }) center.GetAchievement_Depth(depth);

        var platform = (Platform)Social.Active;
        Assert.Equal(new[] { "maximumDepth:321", "detonateLava:4" }, platform.scores.Select(s => s.Key + ":" + s.Value));
        Assert.Equal(new[] { "achievement_depth_500", "achievement_depth_500", "achievement_depth_1000", "achievement_depth_3000" }, platform.progress.Select(p => p.Key));
        Assert.All(platform.progress, p => Assert.Equal(100, p.Value));
    }
}
