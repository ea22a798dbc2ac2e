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
        Messenger.AddListener("LoadOver", () => loading = Find<Loading>().Context);
        StartGame();

        Assert.Equal(1f, loading.Progress);
        Assert.StartsWith("Tip:", loading.LoadingText);
        Assert.True(PoolManager.inst.HasInit);
        Assert.True(AudioManager.inst.BgmSource.isPlaying);
        Assert.Equal("MainMenu", AudioManager.inst.BgmSource.clip.name);
        Frames(20);
        Assert.Equal(1f, AudioManager.inst.BgmSource.volume);

        MainContext menu = Find<MainPanel>().Context;
        Assert.Equal(5, menu.UnitItemList.Count);
        Assert.Equal(UnitNames.DrillHead, menu.UnitItemList.GetItem(0).unitName);
        Assert.True(menu.UnitItemList.GetItem(0).Equipped);
        Assert.Equal(TutorialSteps.step_clickPlay, TutorialManager.inst.CurrentStep);
        Assert.Null(Find<Loading>());
    }
}
