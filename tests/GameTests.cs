/*
 * Runs the game frame by frame through the test host and checks terrain generation, tile damage,
 * lava blasts, ore pickup, the devourer, steering, overheating and the HUD. Each test enters play
 * with StartGame and PlayGame and often pauses the main loop so only the object under test
 * changes. It then places pooled objects by hand and sends Unity messages such as OnTriggerEnter2D
 * straight to them, so the order and count of hits is fixed rather than left to physics. Results
 * are read from live scene objects found by type.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class GameTests : GameTest
{
    /// <summary>
    /// The found objects come in no set order, so checks filter or sort them.
    /// </summary>
    static T[] All<T>() { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

    static DrillHeadControl Head { get { return Find<DrillHeadControl>(); } }

    /// <summary>
    /// A pooled tile initialised from the level-1 row starts with Health equal to that row's
    /// durable value, 10 for stone.
    /// </summary>
    static Tile NewTile(TileName name, Vector3 position)
    {
        GameObject go = PoolManager.inst.GetObject("Tile", position, Quaternion.identity);
        Tile tile = go.GetComponent<Tile>();
        tile.InitTile(LoadData.inst.GetTileProperty(1, name), 1);
        return tile;
    }

    [Fact]
    public void WorldGenFillsCellsAroundTheCameraAndClearsThemAbove()
    {
        StartGame();
        MainGameLogic game = PlayGame();
        game.PauseMainGame = true;
        Frames(40);

        TerrainGenerationCell[] cells = All<TerrainGenerationCell>();
        // With the camera at its start, 40 frames leave six cells 16 units apart, at x -16, 0 and
        // 16 and y -16 and -32. The keys are sorted as strings, which sets the order of the
        // expected array.
        Assert.Equal(new[] { "-16,-16", "-16,-32", "0,-16", "0,-32", "16,-16", "16,-32" }, cells.Select(c => c.transform.position.x + "," + c.transform.position.y).OrderBy(k => k));
        TerrainGenerationCell top = cells.First(c => c.transform.position.y == -16);
        Tile[] tiles = All<Tile>().Where(t => t.transform.parent == top.transform).ToArray();
        Assert.InRange(tiles.Length, 1, 256);
        // Freshly generated tiles start at full level-1 durability.
        Assert.All(tiles, t => Assert.Equal(LoadData.inst.GetTileProperty(1, t.tileName).durable, t.Health));
        Assert.Contains(All<OreTileLogic>(), o => o.block == o.transform.parent && cells.Any(c => o.block == c.transform));
        // At this depth no lava rock sits under a parent.
        Assert.DoesNotContain(All<LavaRockLogic>(), r => r.transform.parent != null);

        Camera.main.transform.position = new Vector3(0, -40, -10);
        // After the camera drops to y -40 and 150 frames run, the top cell is destroyed. Each of
        // its tiles is either still active under another cell or inactive with no parent.
        Frames(150);
        Assert.True(top == null);
        Assert.All(tiles, t => Assert.True(t.gameObject.activeSelf ? t.transform.parent.GetComponent<TerrainGenerationCell>() != null : t.transform.parent == null));
        float upLine = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0)).y;
        // The remaining cells lie between -80 and the viewport's top edge, so cells above the view
        // have been removed.
        Assert.All(All<TerrainGenerationCell>(), c => Assert.InRange(c.transform.position.y, -80, upLine));
    }

    [Fact]
    public void DeepCellsHoldLavaRocksAndTempleCellsOnlyTheirBorder()
    {
        StartGame();
        MainGameLogic game = PlayGame();
        game.PauseMainGame = true;
        WorldGen world = Find<WorldGen>();
        Camera.main.transform.position = new Vector3(0, -900, -10);
        // At y -900 the cells hold lava rocks and tiles whose Health, still equal to OrgHealth, is
        // above the level-1 durable value.
        Frames(40);
        Assert.Contains(All<LavaRockLogic>(), r => r.transform.position.y < -850);
        Assert.Contains(All<Tile>(), t => t.transform.position.y < -850 && t.Health == t.OrgHealth && t.Health > LoadData.inst.GetTileProperty(1, t.tileName).durable);

        // All three prefabs point at the temple cell, so the next cell built is a temple. Its
        // walls fill only the 16 by 16 border at local 0 or 15: 4 × 16 − 4 = 60 tiles.
        world.CellPrefab = world.CellPrefabIce = world.CellPrefabTemple;
        Camera.main.transform.position = new Vector3(500, -900, -10);
        Frames(40);
        TerrainGenerationCell temple = All<TerrainGenerationCell>().First(c => c.transform.position.x > 400);
        Tile[] walls = All<Tile>().Where(t => t.transform.parent == temple.transform).ToArray();
        Assert.Equal(60, walls.Length);
        Assert.All(walls, t => Assert.Equal(TileName.TempleBlock, t.tileName));
        Assert.All(walls, t => Assert.True(t.transform.localPosition.x == 0 || t.transform.localPosition.y == 0 || t.transform.localPosition.x == 15 || t.transform.localPosition.y == 15));
    }

    [Fact]
    public void TheDrillHeadBreaksATile()
    {
        StartGame();
        MainGameLogic game = PlayGame();
        Frames(5);
        game.PauseMainGame = true;
        Tile tile = NewTile(TileName.Stone, new Vector3(40, 40));
        tile.oreTileLogic = PoolManager.inst.GetObject("Ore02").GetComponent<OreTileLogic>();
        Collider2D head = Head.GetComponent<EdgeCollider2D>();
        // The head's damage is 40 here, which is the rate each stay uses below.
        Assert.Equal(10 + 30, Head.damage);

        float speed = game.drillControl.VelocityPercent;
        Assert.False(tile.m_damageSprite.gameObject.activeSelf);
        // On entering, the tile loses speed × 2 and shows its damage sprite. Each stay then costs
        // 40 × frame time, and a driller collision at relative velocity (0, 5) costs 2 more and
        // spawns one debris.
        tile.gameObject.SendMessage("OnTriggerEnter2D", head);
        Assert.Equal(10 - speed * 2, tile.Health, 4);
        Assert.True(tile.m_damageSprite.gameObject.activeSelf);
        tile.gameObject.SendMessage("OnTriggerStay2D", head);
        Assert.Equal(10 - speed * 2 - 40 * Host.FrameTime, tile.Health, 4);
        tile.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(game.m_driller.GetComponent<Collider2D>(), new Vector2(0, 5)));
        Assert.Equal(10 - speed * 2 - 40 * Host.FrameTime - 2, tile.Health, 4);
        Assert.Single(All<Debris>());

        int debris = All<Debris>().Length;
        while (tile.gameObject.activeSelf) tile.gameObject.SendMessage("OnTriggerStay2D", head);
        Assert.Equal(debris + 3, All<Debris>().Length);
        Assert.Equal(2, All<OreLogic>().Count(o => o.transform.position == new Vector3(40, 40)));
        Assert.False(tile.oreTileLogic.gameObject.activeSelf);
        Assert.True(AudioManager.inst.audio_crumble.isPlaying);

        // After 1.1 seconds no debris is left.
        Host.Run(1.1f);
        Assert.Empty(All<Debris>());
    }

    [Fact]
    public void ALavaRockExplodesOnce()
    {
        StartGame();
        MainGameLogic game = PlayGame();
        game.PauseMainGame = true;
        int explosions = 0;
        Messenger.AddListener("LavaExplosion", () => explosions++);
        // Tiles sit 1.5 units right, left and below the rock and one 3.5 units above. The one
        // below is told it became invisible first.
        Vector3 at = Head.transform.position;
        LavaRockLogic rock = PoolManager.inst.GetObject("LavaRock", at, Quaternion.identity).GetComponent<LavaRockLogic>();
        Tile dirt = NewTile(TileName.Dirt, at + new Vector3(1.5f, 0));
        Tile ice = NewTile(TileName.Ice, at + new Vector3(-1.5f, 0));
        Tile far = NewTile(TileName.Stone, at + new Vector3(0, 3.5f));
        Tile hidden = NewTile(TileName.Stone, at + new Vector3(0, -1.5f));
        hidden.gameObject.SendMessage("OnBecameInvisible");
        rock.gameObject.SendMessage("OnBecameVisible");
        // Six frames after becoming visible the rock has faded partly in, with alpha between 0.5
        // and 0.9.
        Frames(6);
        Assert.InRange(rock.sprite.color.a, 0.5f, 0.9f);
        float heat = game.drillControl.CurrentHeat;

        rock.gameObject.SendMessage("OnTriggerEnter2D", game.m_driller.GetComponent<Collider2D>());
        // The driller's trigger and the explicit Explode together broadcast LavaExplosion only
        // once.
        rock.Explode();
        Assert.Equal(1, explosions);
        // Dirt at 5 loses half to 2.5. Ice at 8 loses a quarter to 6, an extra 0.5 factor. The far
        // tile and the invisible one keep 10, and the driller gains 50 heat.
        Assert.Equal(5 - 5 * 0.5f, dirt.Health, 4);
        Assert.Equal(8 - 8 * 0.5f * 0.5f, ice.Health, 4);
        Assert.Equal(new[] { 10f, 10f }, new[] { far.Health, hidden.Health });
        Assert.Equal(heat + 50, game.drillControl.CurrentHeat, 4);
        Assert.False(rock.gameObject.activeSelf);
        Explosion effect = Find<Explosion>();
        Assert.Equal(at, effect.transform.position);

        Frames(1);
        // One frame later the effect's animator is enabled. After 2.1 seconds the effect is
        // inactive and the flag is cleared.
        Assert.True(effect.explosionAnimator.GetBool("Enable"));
        Host.Run(2.1f);
        Assert.False(effect.gameObject.activeSelf);
        Assert.False(effect.explosionAnimator.GetBool("Enable"));

        // A rock's first blast in a deep band reaches that band's radius, 5 beyond 1400.
        LavaRockLogic deep = PoolManager.inst.GetObject("LavaRock", new Vector3(0, -1501), Quaternion.identity).GetComponent<LavaRockLogic>();
        Tile temple = NewTile(TileName.TempleBlock, new Vector3(4, -1501));
        deep.Explode();
        // Damage falls linearly with distance: at 4 of a radius 5, the temple block loses 30 × 0.5
        // × (1 − 4/5) = 3, leaving 27.
        Assert.Equal(30 - 30 * 0.5f * (1 - 4 / 5f), temple.Health, 4);

        // The older rock heats the driller once, however many of the driller's colliders are in range.
        LavaRockLogicBak bak = new GameObject("LavaRockBak", typeof(LavaRockLogicBak)).GetComponent<LavaRockLogicBak>();
        bak.ExplosionPrefab = new GameObject("Blast");
        bak.transform.position = game.m_driller.transform.position;
        heat = game.drillControl.CurrentHeat;
        bak.Explode();
        // The whole heating from this blast is a single 10.
        Assert.Equal(heat + 10, game.drillControl.CurrentHeat, 4);
    }

    [Fact]
    public void OreIsPulledToTheDrillerAndCollectedUnderIt()
    {
        StartGame();
        MainGameLogic game = PlayGame();
        // With the driller at -650.5, ore 5 units to its right is moving left within 3 frames.
        game.m_driller.transform.position = new Vector3(0, -650.5f);
        GameObject ore = PoolManager.inst.GetObject("GoldDebris02", new Vector3(5, -650.5f), Quaternion.identity);
        Frames(3);
        Assert.True(ore.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(ore.transform.position.x < 5);

        int gold = player.Gold;
        // Touching the driller body leaves the ore active. Only the drill head collects it, adding
        // (int)(3 × 1.4) = 4 gold, 1.4 being the ratio from 600 down.
        ore.SendMessage("OnCollisionEnter2D", new Collision2D(game.m_driller.GetComponent<Collider2D>(), new Vector2(0, 0)));
        Assert.True(ore.activeSelf);
        ore.SendMessage("OnCollisionEnter2D", new Collision2D(Head.GetComponent<Collider2D>(), new Vector2(0, 0)));
        Assert.False(ore.activeSelf);
        Assert.Equal(gold + (int)(3 * 1.4f), player.Gold);
    }

    [Fact]
    public void TheDevourerFollowsTheDriller()
    {
        StartGame();
        MainGameLogic game = PlayGame(false);
        DevourererLogic devourer = Find<DevourererLogic>();
        game.m_driller.transform.position = new Vector3(0, -100);
        // Before the tutorial is done the devourer stays at y 7 whatever the driller does.
        Frames(30);
        Assert.Equal(7f, devourer.transform.position.y);

        player.FinishTutorial = 1;
        Frames(30);
        // Once the tutorial is done it moves at about 1.03 and reaches y near 6 in 30 frames. A
        // speed of 9 is cut to 3.6 on the next frame.
        Assert.InRange(devourer.Speed, 1.02f, 1.04f);
        Assert.InRange(devourer.transform.position.y, 5.9f, 6.1f);
        devourer.Speed = 9;
        Frames(1);
        Assert.Equal(3.6f, devourer.Speed);

        Camera.main.transform.position = new Vector3(2, -20, -10);
        devourer.transform.position = new Vector3(0, -40);
        Frames(1);
        // Left 20 units below the camera, the devourer snaps to the camera's x and 3 below its y.
        Assert.Equal(new Vector3(2, Camera.main.transform.position.y - 3, 0), devourer.transform.position);

        devourer.Hit();
        Frames(1);
        // Hit lowers green on both sprites alike, and 20 frames restore it to 1.
        Assert.True(devourer.Fore.color.g < 1 && devourer.Back.color.g == devourer.Fore.color.g);
        Frames(20);
        Assert.Equal(1f, devourer.Fore.color.g);

        Messenger.Broadcast("PlayerDestroy");
        float y = devourer.transform.position.y;
        Camera.main.transform.position = new Vector3(2, -100, -10);
        Frames(10);
        // After PlayerDestroy the devourer stays put even as the camera moves on. Revive then
        // lifts it 50 units in the same call.
        Assert.Equal(y, devourer.transform.position.y);
        Messenger.Broadcast("Revive");
        Assert.Equal(y + 50, devourer.transform.position.y);
    }

    [Fact]
    public void ArrowsAndTiltTurnTheDriller()
    {
        StartGame();
        // The tilt is set before PlayGame, and with this x of 0 the driller keeps x at 0 over 10
        // frames.
        Input.acceleration = new Vector3(0, -0.83f, -0.5f);
        MainGameLogic game = PlayGame();
        Transform driller = game.m_driller.transform;
        Frames(10);
        Assert.Equal(0f, driller.position.x);

        InGamePanel.inst.BtnTurnRightPress();
        Frames(15);
        InGamePanel.inst.BtnTurnRightRelease();
        // Fifteen frames of the right arrow give 45 degrees and move the driller right. Thirty
        // frames of the left arrow give 315, and the angle holds after release.
        Assert.Equal(45f, driller.localEulerAngles.z, 3);
        Assert.True(driller.position.x > 0);
        InGamePanel.inst.BtnTurnLeftPress();
        Frames(30);
        InGamePanel.inst.BtnTurnLeftRelease();
        Frames(5);
        Assert.Equal(315f, driller.localEulerAngles.z, 3);

        Input.acceleration = new Vector3(0.05f, -0.83f, -0.5f);
        Frames(5);
        // A sideways tilt of 0.05 reads as 0 and leaves the angle alone. A tilt of 0.9 reads as
        // 0.4 and turns by 0.4 × 90 × frame time degrees in one frame.
        Assert.Equal(0f, FlightAcceleration.currentAcceleration.x);
        Assert.Equal(315f, driller.localEulerAngles.z, 3);
        Input.acceleration = new Vector3(0.9f, -0.83f, -0.5f);
        Frames(1);
        Assert.Equal(0.4f, FlightAcceleration.currentAcceleration.x, 3);
        Assert.Equal(315f + 0.4f * 90 * Host.FrameTime, driller.localEulerAngles.z, 3);
    }

    [Fact]
    public void FlightAccelerationRemovesDeadZonesAndClamps()
    {
        // Vertical offset: 0.05 and -0.09 give 0, 0.3 gives 0.2, and 0.9 and -2 cap at ±0.4.
        // Horizontal offset: 0.1 gives 0, 0.35 gives 0.3, and ±0.9 gives ±0.375.
        Assert.Equal(new[] { 0f, 0f, 0.2f, 0.4f, -0.4f }, Array.ConvertAll(new[] { 0.05f, -0.09f, 0.3f, 0.9f, -2f }, v => (float)Math.Round(FlightAcceleration.getOffsetAccelerator2(new Vector3(0, v)), 4)));
        Assert.Equal(new[] { 0f, 0.3f, 0.375f, -0.375f }, Array.ConvertAll(new[] { 0.1f, 0.35f, 0.9f, -0.9f }, v => (float)Math.Round(FlightAcceleration.getOffsetAcceleratorHorizon(new Vector3(v, 0)), 4)));
    }

    [Fact]
    public void OverheatingEndsTheGameAndReviveGoesOn()
    {
        StartGame();
        MainGameLogic game = PlayGame();
        int destroyed = 0;
        Messenger.AddListener("PlayerDestroy", () => destroyed++);
        // The two broadcasts are counted and posted as detonateLava 2 when the run ends.
        Messenger.Broadcast("LavaExplosion");
        Messenger.Broadcast("LavaExplosion");
        game.m_driller.transform.position = new Vector3(0, -1200.5f);
        Camera.main.transform.position = new Vector3(0, -1195, -10);
        game.drillControl.CurrentHeat = game.drillControl.MaxHeat;
        // At full heat one frame ends the run at depth 1200.5. It pauses, raises PlayerDestroy
        // once, posts maximumDepth as the whole 1200 and reports only the 1000 depth achievement.
        Frames(1);

        Assert.True(game.PauseMainGame);
        Assert.Equal(1, destroyed);
        var platform = (Platform)Social.Active;
        Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("maximumDepth", 1200), platform.scores);
        Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("detonateLava", 2), platform.scores);
        Assert.Equal("achievement_depth_1000", Assert.Single(platform.progress).Key);
        Vector3 at = game.m_driller.transform.position;
        // While paused the driller does not move.
        Frames(5);
        Assert.Equal(at, game.m_driller.transform.position);

        game.Revive();
        Frames(5);
        // Revive unpauses, cools heat below 1 and lets the driller go on down.
        Assert.False(game.PauseMainGame);
        Assert.True(game.drillControl.CurrentHeat < 1);
        Assert.True(game.m_driller.transform.position.y < at.y);

        game.m_driller.transform.position = Camera.main.transform.position + new Vector3(0, -2, 10);
        Find<DevourererLogic>().transform.position = game.m_driller.transform.position + new Vector3(0, -1);
        // The devourer one unit under the driller ends the run again on the next frame.
        Frames(1);
        Assert.True(game.PauseMainGame);
        Assert.Equal(2, destroyed);
    }

    [Fact]
    public void TheHudShowsTheGameAndItsWarnings()
    {
        StartGame();
        MainGameLogic game = PlayGame();
        InGameModel hud = InGamePanel.inst.Context;
        GameObject popup = InGamePanel.inst.goldDoubleTween.tweenTarget;
        game.m_driller.transform.position = new Vector3(0, -10.5f);
        Frames(1);
        // At -10.5 the HUD shows the default 1000 gold and 10 diamonds, a whole distance of 10,
        // ratio x 1 and no warnings.
        Assert.Equal(new object[] { 1000, 10, 10, "x 1", false, false }, new object[] { hud.Gold, hud.Diamond, hud.Distance, hud.GoldRatio, hud.VisableHeatWarning, hud.VisablePowerWarning });
        Assert.False(popup.activeSelf);

        Camera.main.transform.position = new Vector3(0, -445, -10);
        game.m_driller.transform.position = new Vector3(0, -450.5f);
        Frames(1);
        // At 450.5 the gold bar reads (450 − 400) / (600 − 400) = 0.25 and the ratio is x 1.2.
        // Entering the band shows the popup and its text.
        Assert.Equal(new object[] { 450, 0.25f, "x 1.2" }, new object[] { hud.Distance, hud.GoldBarValue, hud.GoldRatio });
        Assert.True(popup.activeSelf);
        Assert.Equal("X 1.2", Find<TextPanel>().label.text);
        popup.SetActive(false);
        // The hidden popup stays hidden on the next frame, so it only shows again on a further
        // change.
        Frames(1);
        Assert.False(popup.activeSelf);

        game.drillControl.CurrentHeat = 0.85f * game.drillControl.MaxHeat;
        // At 85% heat the warning shows and the alert plays, and at zero heat the alert stops. A
        // devourer 4 units above the driller raises the power warning and restarts it.
        Frames(1);
        Assert.True(hud.VisableHeatWarning);
        Assert.Equal(0.85f, hud.HeatBarValue, 2);
        Assert.True(AudioManager.inst.auido_alert.isPlaying);
        game.drillControl.CurrentHeat = 0;
        Frames(1);
        Assert.False(AudioManager.inst.auido_alert.isPlaying);
        Find<DevourererLogic>().transform.position = game.m_driller.transform.position + new Vector3(0, 4);
        Frames(1);
        Assert.True(hud.VisablePowerWarning);
        Assert.True(AudioManager.inst.auido_alert.isPlaying);
    }
}
