/*
 * Checks the shipped data tables, the saved player record and text lookup once Boot() has brought
 * the managers up, each against a fresh prefs file. LoadData is read through typed casts of its
 * property rows. PlayerInfo is saved, then the engine is reset and booted again, so the values
 * have to come back from PlayerPrefs. LanguageManager is switched between languages to show which
 * texts stay loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
    [Fact]
    public void LoadDataReadsTheShippedTables()
    {
        Boot();
        LoadData data = LoadData.inst;

        // GetUnitProperty returns a base type, so the cast to the unit's own property class is
        // needed to read fields such as damage or heat.
        var drill = (DrillProperty)data.GetUnitProperty(UnitNames.DrillHead, 2);
        Assert.Equal(new object[] { 2, 15, 4, 500, "drill_02", PriceType.gold }, new object[] { drill.level, drill.damage, drill.heat, drill.price, drill.spriteName, drill.priceType });
        var fridge = (FridgeProperty)data.GetUnitProperty(UnitNames.Fridge, 4);
        Assert.Equal(new object[] { 9, 30, PriceType.diamond }, new object[] { fridge.cold, fridge.price, fridge.priceType });
        Assert.Equal(35, ((EngineProperty)data.GetUnitProperty(UnitNames.Engine, 5)).force);

        TileProperty stone = data.GetTileProperty(1, TileName.Stone);
        Assert.Equal(new object[] { TileName.Stone, 1, 10f }, new object[] { stone.tileName, stone.level, stone.durable });
        Assert.Contains(data.GetTileSpriteName(TileName.Dirt), new[] { "dirt_01", "dirt_02" });

        IAPItem item = data.GetIAPItem("com.renraro.driller.diamond2");
        Assert.Equal(new object[] { 300, PriceType.diamond, "$4.99" }, new object[] { item.amount, item.priceType, item.price });

        // Gold ratio rises in depth bands: 0 and 399 give 1, 400 and 599 give 1.2, and 600 gives
        // 1.4, so each boundary value already belongs to the higher band.
        Assert.Equal(new[] { 1f, 1f, 1.2f, 1.2f, 1.4f }, Array.ConvertAll(new[] { 0, 399, 400, 599, 600 }, data.GetGoldRatio));

        // Lookups throw instead of returning null: an unknown product id, level 6 past the laser's
        // rows, and level 2, which has no dirt row.
        Assert.Throws<KeyNotFoundException>(() => data.GetIAPItem("com.example.unknown"));
        Assert.Throws<ArgumentOutOfRangeException>(() => data.GetUnitProperty(UnitNames.Laser, 6));
        Assert.Throws<ArgumentOutOfRangeException>(() => data.GetTileProperty(2, TileName.Dirt));
    }

    [Fact]
    public void PlayerInfoSavesAndReadsThePlayer()
    {
        Boot();
        // On a first boot these defaults are written into PlayerPrefs.
        Assert.Equal(new[] { 1000, 10, 0, 1, 1 }, new[] { PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("Diamond"), PlayerPrefs.GetInt("FinishTutorial"), PlayerPrefs.GetInt("DrillLevel"), PlayerPrefs.GetInt("LaserBoughtLevel") });
        Assert.NotEqual("", PlayerPrefs.GetString("PlayerId"));

        player.Gold = 77;
        player.EngineLevel = 3;
        player.LastShareDate = "2026-12-01";
        PlayerInfo.inst.SaveData();
        // This change comes after SaveData and is never saved, so the reload below must show 77,
        // not 5.
        player.Gold = 5;

        Engine.Reset();
        // Reset followed by Boot rebuilds the managers, and PlayerInfo reads the same prefs file
        // again.
        Boot();
        Assert.Equal(77, player.Gold);
        Assert.Equal("2026-12-01", player.LastShareDate);
        // GetCurrentProperty follows the saved level: the engine comes back at 3, while the
        // untouched fridge stays at 1.
        Assert.Equal(3, PlayerInfo.inst.GetCurrentProperty(UnitNames.Engine).level);
        Assert.Equal(1, PlayerInfo.inst.GetCurrentProperty(UnitNames.Fridge).level);
    }

    [Fact]
    public void LanguageManagerLooksUpTexts()
    {
        Boot();
        LanguageManager language = LanguageManager.inst;
        Assert.Equal(SystemLanguage.English, language.language);
        Assert.Equal("gold", language.GetValue("gold"));
        // With an argument the text is formatted into {0}; with none the raw template comes back.
        // A missing key returns the key itself either way.
        Assert.Equal("You do not have enough gold.\nBuy some more?", language.GetValue("NoMoneyHint", "gold"));
        Assert.Equal("You do not have enough {0}.\nBuy some more?", language.GetValue("NoMoneyHint"));
        Assert.Equal("noSuchKey", language.GetValue("noSuchKey"));
        Assert.Equal("noSuchKey", language.GetValue("noSuchKey", 1));

        language.LoadLanguage(SystemLanguage.Chinese);
        Assert.Equal("金币", language.GetValue("gold"));
        // After Chinese, loading French still returns the Chinese text, so the texts already
        // loaded stay in place.
        language.LoadLanguage(SystemLanguage.French);
        Assert.Equal("金币", language.GetValue("gold"));
    }
}
