/*
 * Checks the host's scene flow from first start to the main menu, into the game and back, and the
 * splash loader on its own. It also covers the music fades, the alert sound, and MyBehaviour's
 * bookkeeping of one listener per event name. Chartboost.shown counts the ads shown across these
 * moves.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class HostTests : GameTest
{
    [Fact]
    public void FirstStartReachesTheMainMenu()
    {
        Level1Context loading = null;
        // The Loading context is captured as LoadOver fires, because the Loading object is gone
        // afterwards.
        Messenger.AddListener("LoadOver", () => loading = Find<Loading>().Context);
        StartGame();

        Assert.Equal(1f, loading.Progress);
        Assert.StartsWith("Tip:", loading.LoadingText);
        Assert.True(PoolManager.inst.HasInit);
        Assert.True(AudioManager.inst.BgmSource.isPlaying);
        Assert.Equal("MainMenu", AudioManager.inst.BgmSource.clip.name);
        // The menu music fades up to full volume within 20 frames.
        Frames(20);
        Assert.Equal(1f, AudioManager.inst.BgmSource.volume);

        MainContext menu = Find<MainPanel>().Context;
        Assert.Equal(5, menu.UnitItemList.Count);
        Assert.Equal(UnitNames.DrillHead, menu.UnitItemList.GetItem(0).unitName);
        Assert.True(menu.UnitItemList.GetItem(0).Equipped);
        Assert.Equal(TutorialSteps.step_clickPlay, TutorialManager.inst.CurrentStep);
        Assert.Null(Find<Loading>());
    }

    [Fact]
    public void PlayLoadsTheGameAndTheSecondMenuLoadShowsAnAd()
    {
        StartGame();
        MainGameLogic game = PlayGame();
        Assert.Equal("InGame", AudioManager.inst.BgmSource.clip.name);
        Assert.NotNull(Find<DrillHeadControl>());
        Assert.Null(Find<MainPanel>());
        // Entering the game shows no ad, and the return to the menu below shows exactly one.
        Assert.Equal(0, Chartboost.shown);

        game.BackToMenu();
        WaitForLoad();
        Assert.Null(Find<MainGameLogic>());
        Assert.NotNull(Find<MainPanel>());
        Assert.Equal("MainMenu", AudioManager.inst.BgmSource.clip.name);
        Assert.Equal(1, Chartboost.shown);
    }

    [Fact]
    public void TheSplashLoaderFillsItsProgressAndLoadsTheMenu()
    {
        StartGame();
        // Loading Level1 directly runs the splash. After 15 frames its progress is near half, and
        // by 35 frames it has finished and the menu has replaced it.
        Application.LoadLevel("Level1");
        Frames(2);
        Level1Context splash = Find<Level1>().Context;
        Frames(15);
        Assert.InRange(splash.Progress, 0.4f, 0.6f);
        Frames(20);
        Assert.Null(Find<Level1>());
        Assert.True(splash.Progress >= 1);
        Assert.NotNull(Find<MainPanel>());
    }

    [Fact]
    public void AFadeOutStartsFromThePartialVolumeAndTheAlertChangesOnlyOnAChange()
    {
        StartGame();
        AudioSource music = AudioManager.inst.BgmSource;
        AudioManager.inst.PlayInGame();
        Frames(9);
        // PlayInGame reaches half volume in 9 frames. FadeOutMusic then starts from that 0.5
        // rather than from 1, halves it in 9 frames and stops playback at 0.
        Assert.Equal(0.5f, music.volume, 3);
        AudioManager.inst.FadeOutMusic();
        Assert.Equal(0.5f, music.volume, 3);
        Frames(9);
        Assert.Equal(0.25f, music.volume, 3);
        Frames(10);
        Assert.Equal(new object[] { 0f, false }, new object[] { music.volume, music.isPlaying });

        AudioSource alert = AudioManager.inst.auido_alert;
        // Alert switches isPlaying and mute together, and a repeated false leaves it off and
        // muted.
        AudioManager.inst.Alert(false);
        Assert.Equal(new[] { false, true }, new[] { alert.isPlaying, alert.mute });
        AudioManager.inst.Alert(true);
        Assert.Equal(new[] { true, false }, new[] { alert.isPlaying, alert.mute });
        AudioManager.inst.Alert(false);
        Assert.Equal(new[] { false, true }, new[] { alert.isPlaying, alert.mute });
    }

    [Fact]
    public void MyBehaviourKeepsOneListenerAnEventName()
    {
        Boot();
        MyBehaviour behaviour = AudioManager.inst;
        int first = 0, second = 0;
        Callback one = () => first++;
        behaviour.AddListener("Ping", one);
        // A second listener for the same name is ignored, so only the first counts and events
        // holds the name once.
        behaviour.AddListener("Ping", () => second++);
        Messenger.Broadcast("Ping");
        Assert.Equal(new[] { 1, 0 }, new[] { first, second });
        Assert.Equal(new[] { "Ping" }, behaviour.events);

        // Removing under another name leaves the listener working. Removing under its own name
        // unsubscribes it and empties events.
        behaviour.RemoveListener("Pong", one);
        Messenger.Broadcast("Ping");
        Assert.Equal(2, first);
        behaviour.RemoveListener("Ping", one);
        Messenger.Broadcast("Ping");
        Assert.Equal(2, first);
        Assert.Empty(behaviour.events);
    }
}
