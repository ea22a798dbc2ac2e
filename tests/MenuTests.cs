/*
 * Drives the main menu through its data contexts by calling click handlers directly: shop rows,
 * the confirm and no-money boxes, the layered masks, the rankings and the tutorial's first steps.
 * Row maps a 1-based level to its list index. State packs a row's Equipped, UnEquipeed, Locked and
 * CanBuy flags so that a single assertion covers a whole row.
 */
using EZData;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class MenuTests : GameTest
{
    static UnitItemContext Row(int level) { return Find<MainPanel>().Context.UnitItemList.GetItem(level - 1); }

    static object[] State(UnitItemContext row) { return new object[] { row.Equipped, row.UnEquipeed, row.Locked, row.CanBuy }; }

    static bool Shown(UIPlayTween tween) { return tween.tweenTarget.activeSelf; }

    [Fact]
    public void TheShopShowsTheRowsOfAUnit()
    {
        StartGame();
        MainPanel panel = Find<MainPanel>();
        // The tab toggles are exclusive, so choosing engines clears the drill tab.
        panel.toggles[1].value = true;
        Assert.False(panel.toggles[0].value);

        Assert.Equal(UnitNames.Engine, Row(1).unitName);
        Assert.Equal(new object[] { 15, "icon_force", 2, "icon_heat", "engine_01", "yinqing_back", true, "gold", 0 },
            new object[] { Row(1).Attr1, Row(1).AttrIcon1, Row(1).Attr2, Row(1).AttrIcon2, Row(1).UnitSprite, Row(1).UnitSpriteBack, Row(1).ShowUnitBack, Row(1).PriceType, Row(1).Price });
        // At the start, level 1 is equipped, level 2 can be bought and levels 3 and 4 are locked.
        Assert.Equal(new object[] { true, false, false, true }, State(Row(1)));
        Assert.Equal(new object[] { false, false, false, true }, State(Row(2)));
        Assert.Equal(new object[] { false, false, true, false }, State(Row(3)));
        Assert.Equal(new object[] { false, false, true, false }, State(Row(4)));

        Row(2).BuyItem();
        // Buying goes through the confirm box. OK buys and equips level 2, unlocks level 3 without
        // making it buyable, and shows the engine_02 sprite.
        Find<MessageBox>().Context.OnClick_OK();
        Assert.Equal(new object[] { false, true, false, true }, State(Row(1)));
        Assert.Equal(new object[] { true, false, false, true }, State(Row(2)));
        Assert.Equal(new object[] { false, false, false, false }, State(Row(3)));
        Assert.Equal(new object[] { false, false, true, false }, State(Row(4)));
        Assert.Equal("engine_02", Find<MainPanel>().Context.CurrentUnitSpriteName);

        Row(1).EquipItem();
        // Re-equipping level 1 saves EngineLevel to prefs, and two frames later the grid is
        // centred on its first child.
        Frames(2);
        Assert.Equal(1, player.EngineLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("EngineLevel"));
        Assert.Same(panel.unitGrid.GetChildList()[0].gameObject, panel.unitGrid.GetComponent<UICenterOnChild>().centeredObject);

        panel.toggles[2].value = true;
        // The fridge rows have one attribute only, and the panel hides the unit back.
        Assert.Equal(new object[] { UnitNames.Fridge, 3, "icon_cold", false, false }, new object[] { Row(1).unitName, Row(1).Attr1, Row(1).AttrIcon1, Row(1).ShowAttr2, Row(1).ShowAttricon2 });
        Assert.False(Find<MainPanel>().Context.VisibleUnitBack);
    }

    [Fact]
    public void BuyingAsksFirstAndNeedsTheMoney()
    {
        StartGame();
        MessageBox box = Find<MessageBox>();
        Row(2).BuyItem();
        Assert.True(Shown(box.boxTween));
        // The confirm box names the price, and Cancel closes it with the 1000 gold untouched.
        Assert.Equal("Buy it for 500 gold?", box.Context.Hint);
        box.Context.OnClick_Cancel();
        Assert.False(Shown(box.boxTween));
        Assert.Equal(1000, player.Gold);

        Row(2).BuyItem();
        box.Context.OnClick_OK();
        // After OK: 1000 − 500 = 500 gold, drill level and bought level both 2, the new gold
        // saved, and the coin sound playing.
        Assert.Equal(new[] { 500, 2, 2, 500 }, new[] { player.Gold, player.DrillLevel, player.DrillBoughtLevel, PlayerPrefs.GetInt("Gold") });
        Assert.True(AudioManager.inst.audio_coin.isPlaying);
        Assert.False(Shown(box.boxTween));

        Row(4).BuyItem();
        NoMoneyContext noMoney = Find<NoMoneyPanel>().Context;
        Assert.True(Shown(PageControl.inst.noMoneyPanel));
        Assert.Equal(new[] { true, true, false }, new[] { noMoney.BtnBuy, noMoney.BtnCancel, noMoney.BtnOK });
        // Row 4 costs diamonds beyond the 10 owned, so the no-money panel opens with Buy and
        // Cancel, and the hint is filled with diamonds.
        Assert.Equal("You do not have enough diamonds.\nBuy some more?", noMoney.NoMoneyHint);
        noMoney.OnClick_Cancel();
        Assert.False(Shown(PageControl.inst.noMoneyPanel));
        // Cancel changes neither diamonds nor the drill level.
        Assert.Equal(new[] { 10, 2 }, new[] { player.Diamond, player.DrillLevel });
    }

    [Fact]
    public void EachMaskClosesItsOwnLevel()
    {
        StartGame();
        PageControl page = PageControl.inst;
        Find<MainPanel>().Context.ClickLeaderBoard();
        page.BringNoMoneyPanel(true);
        Frames(1);

        // The leaderboard select panel sits behind the first mask and the no-money panel behind
        // the second. The first mask closes only its own level.
        page.firstMask.OnClick();
        Assert.Equal(new[] { false, false, true, true }, new[] { Shown(page.leaderboardSelectPanel), Shown(page.firstMask.GetComponent<UIPlayTween>()), Shown(page.noMoneyPanel), Shown(page.secondMask.GetComponent<UIPlayTween>()) });

        Find<PlayerInfoPanel>().Context.GotoIAP();
        // The IAP panel opens under the first mask, and the second mask then closes only the
        // no-money level.
        page.secondMask.OnClick();
        Assert.Equal(new[] { true, true, false, false }, new[] { Shown(page.iapPanel), Shown(page.firstMask.GetComponent<UIPlayTween>()), Shown(page.noMoneyPanel), Shown(page.secondMask.GetComponent<UIPlayTween>()) });
    }

    [Fact]
    public void TheLeaderboardButtonsShowTheRankings()
    {
        StartGame();
        PageControl page = PageControl.inst;
        page.BringLeaderboardSelectPanel(true);
        page.ClickFriendsRanking();

        RankPanel rank = Find<RankPanel>();
        // The friends ranking fills ten rows: the player's own at index 1 with score "1 m", and an
        // invite filler with no score at index 10.
        Assert.Equal(10, rank.rankItemLogics.Count);
        RankItem own = rank.rankItemLogics[0].Context, other = rank.rankItemLogics[9].Context;
        Assert.Equal(new object[] { "name", "1 m", "paihanbangdiban_ziji", 1 }, new object[] { own.Name, own.Score, own.BackSpriteName, own.Index });
        Assert.Equal(new object[] { "Invite Friends", "", "paihanbangdiban_bieren", 10 }, new object[] { other.Name, other.Score, other.BackSpriteName, other.Index });
        Assert.True(Shown(page.rankPanel));
        // Opening the rankings hides the select panel.
        Assert.False(Shown(page.leaderboardSelectPanel));
        rank.Context.OnClick_Close();
        Assert.False(Shown(page.rankPanel));

        page.ClickPlatformLeaderboard();
        // The platform leaderboard button shows the platform's own board once.
        Assert.Equal(1, ((Platform)Social.Active).shown);
    }

    [Fact]
    public void TheTutorialRunsFromTheFirstStartToItsEnd()
    {
        StartGame();
        TutorialListener menuHint = Find<TutorialListener>();
        Assert.Equal(TutorialSteps.step_clickPlay, TutorialManager.inst.CurrentStep);
        Assert.True(menuHint.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("Tap Play to start digging.", menuHint.Context.Hint);
        // During the play step the Play button is on layer 12, and layer 11 is left out of the UI
        // camera's event mask.
        Assert.Equal(12, GameObject.Find("btn_Play").layer);
        Assert.Equal(0, Find<UICamera>().eventReceiverMask & 1 << 11);

        PlayGame(false);
        TutorialListener gameHint = Find<TutorialListener>();
        Assert.Equal(TutorialSteps.step_pressArrowBtn, TutorialManager.inst.CurrentStep);
        Assert.True(gameHint.transform.GetChild(0).gameObject.activeSelf);
        // In game, the arrow step dims the top panel to half and keeps the devourer's fires off.
        Assert.Equal(0.5f, InGamePanel.inst.topPanel.alpha);
        Assert.False(Find<DevourererLogic>().fires.activeSelf);

        InGamePanel.inst.BtnTurnLeftPress();
        // Pressing an arrow ends the tutorial at once. It saves FinishTutorial, hides the hint,
        // restores the panel's alpha and turns the fires on.
        Assert.Equal(TutorialSteps.end, TutorialManager.inst.CurrentStep);
        Assert.False(TutorialManager.inst.IsInTurorial);
        Assert.Equal(1, PlayerPrefs.GetInt("FinishTutorial"));
        Assert.False(gameHint.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1f, InGamePanel.inst.topPanel.alpha);
        Assert.True(Find<DevourererLogic>().fires.activeSelf);
    }
}
