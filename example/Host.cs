/*
 * Registers named prefabs and scene builders with Engine, loads Level0, then advances time in
 * fixed frames of FrameTime. Prefab hands a build callback to Engine.Asset and files what it
 * returns under a resource path. Each Build method creates its scene's objects directly and links
 * their components by assigning fields. Shared helpers keep the wiring uniform: Child parents new
 * objects as it creates them, Tween gives a panel a child target, and View puts an NguiRootContext
 * beside each UI script. Program calls Start first, then RunUntil.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game: registers its prefabs (blank art, components wired as the
/// scripts expect) and builds its scenes, then drives the frames.
/// </summary>
public static class Host
{
    /// <summary>
    /// Scene name that Start loads; BuildFirstScene is registered under it.
    /// </summary>
    public const string FirstScene = "Level0";
    /// <summary>
    /// Fixed step handed to Engine.Frame, so 30 frames make one second of game time.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>Registers every prefab and scene and loads the first scene.</summary>
    public static void Start()
    {
        AddPrefabs();
        Engine.AddScene(FirstScene, BuildFirstScene);
        Engine.AddScene("Level1", BuildSplash);
        // MainGameLogic.BackToMenu loads this same "Level2" name to return to the menu.
        Engine.AddScene("Level2", BuildMainMenu);
        Engine.AddScene("Level3", BuildLoading);
        Engine.AddScene("Level4", BuildGame);
        Application.LoadLevel(FirstScene);
    }

    /// <summary>Runs frames at 30 a second until the condition holds; returns the frames run.</summary>
    public static int RunUntil(Func<bool> done, int maxFrames)
    {
        // done is checked before each frame, so a condition that already holds returns 0 frames.
        // With maxFrames 1800 at most 60 seconds of game time run.
        int frames = 0;
        while (!done() && frames < maxFrames)
        {
            Engine.Frame(FrameTime);
            frames++;
        }
        return frames;
    }

    public static void Run(float seconds)
    {
        // Steps while the summed time is below seconds, so Run(0) or a negative value runs no
        // frame. The last frame may pass the target by up to one FrameTime.
        for (float t = 0; t < seconds; t += FrameTime) Engine.Frame(FrameTime);
    }

    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        var go = new GameObject(name, types);
        // Parents the child at creation, so callers never do it themselves.
        go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static GameObject Prefab(string path, Action<GameObject> build)
    {
        GameObject prefab = Engine.Asset(() =>
        {
            // The object is named after the last path segment: "Ores/Ore01" gives "Ore01". A path
            // with no '/' makes LastIndexOf return -1, so the whole path is the name.
            var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            build(go);
            return go;
        });
        // The resource key is the full path, not the shortened object name.
        Engine.AddResource(path, prefab);
        return prefab;
    }

    /// <summary>A panel whose tween shows and hides its window, a child that starts hidden.</summary>
    static UIPlayTween Tween(GameObject panel, string window = "Window")
    {
        UIPlayTween tween = Add<UIPlayTween>(panel);
        // The target is a new child, not the panel itself, so hiding it leaves the panel's own
        // scripts active.
        tween.tweenTarget = Child(panel, window);
        tween.tweenTarget.SetActive(false);
        return tween;
    }

    static NguiRootContext View(GameObject go) { return Add<NguiRootContext>(go); }

    static void AddPrefabs()
    {
        // Row i is the drop list for ore i+1: Ore01 drops one GoldDebris01, Ore02 drops one of
        // each, Ore03 drops two GoldDebris02.
        var drops = new[]
        {
            new List<GoldDebris> { GoldDebris.GoldDebris01 },
            new List<GoldDebris> { GoldDebris.GoldDebris01, GoldDebris.GoldDebris02 },
            new List<GoldDebris> { GoldDebris.GoldDebris02, GoldDebris.GoldDebris02 }
        };
        for (int i = 0; i < 3; i++)
        {
            // Copied into a per-iteration local so the lambda keeps this row. Capturing i would
            // share one variable that ends at 3, which is past the array.
            List<GoldDebris> drop = drops[i];
            Prefab("Ores/Ore0" + (i + 1), go =>
            {
                Add<tk2dSprite>(go);
                Add<OreTileLogic>(go).PrefabDropNames = drop;
            });
        }
        for (int i = 1; i <= 2; i++)
        {
            // Per-iteration copy for the same reason as drop: GoldDebris01 gets OreValue 1 and
            // GoldDebris02 gets 3.
            int value = i == 1 ? 1 : 3;
            Prefab("GoldDebris/GoldDebris0" + i, go =>
            {
                Add<Rigidbody2D>(go);
                OreLogic ore = Add<OreLogic>(go);
                ore.OreValue = value;
                ore.collider = Add<CircleCollider2D>(go);
            });
        }
        Prefab("DrillPrefabs/DrillHead", go =>
        {
            Add<DrillHeadControl>(go).animator = Add<tk2dSpriteAnimator>(go);
            Add<EdgeCollider2D>(go);
            Add<AudioSource>(go);
        });
        // These four prefabs get a named object and a resource path but no components.
        foreach (string blank in new[] { "Engine", "Fridge", "Laser", "Extension" }) Prefab("DrillPrefabs/" + blank, go => { });
        Prefab("TerrainTile/Tile", go =>
        {
            Tile tile = Add<Tile>(go);
            tile.collider = Add<BoxCollider2D>(go);
            tile.m_sprite = Add<tk2dSprite>(go);
            // The damage sprite sits on its own child, so it is a second tk2dSprite drawn apart
            // from m_sprite.
            tile.m_damageSprite = Add<tk2dSprite>(Child(go, "Damage"));
            tile.Variations = new List<string>();
            tile.DamageSprites = new List<string> { "damage_3", "damage_2", "damage_1", "damage_0" };
        });
        Prefab("TerrainTile/TileDebris", go => Add<Debris>(go).sprite = Add<tk2dSprite>(go));
        Prefab("TerrainTile/LavaRock", go =>
        {
            LavaRockLogic rock = Add<LavaRockLogic>(go);
            rock.collider = Add<BoxCollider2D>(go);
            rock.sprite = Add<tk2dSprite>(go);
        });
        Prefab("Fx/Explosion", go =>
        {
            Add<Explosion>(go).explosionAnimator = Add<Animator>(go);
            Add<AudioSource>(go);
        });
    }

    static void BuildFirstScene()
    {
        new GameObject("GameConfig", typeof(GameConfig));
        // Every manager below is a child of this one root, which carries DontDestroy.
        var root = new GameObject("Managers", typeof(DontDestroy));
        Child(root, "LoadData", typeof(LoadData));
        Child(root, "PlayerInfo", typeof(PlayerInfo));
        Add<LanguageManager>(Child(root, "LanguageManager")).autoDetect = true;
        AudioManager audio = Add<AudioManager>(Child(root, "AudioManager"));
        audio.BgmSource = Add<AudioSource>(Child(audio.gameObject, "Bgm"));
        // These clips carry only a name.
        audio.music_mainMenu = new AudioClip { name = "MainMenu" };
        audio.music_inGame = new AudioClip { name = "InGame" };
        audio.auido_alert = Add<AudioSource>(Child(audio.gameObject, "Alert"));
        audio.audio_click = Add<AudioSource>(Child(audio.gameObject, "Click"));
        audio.audio_crumble = Add<AudioSource>(Child(audio.gameObject, "Crumble"));
        audio.audio_coin = Add<AudioSource>(Child(audio.gameObject, "Coin"));
        Child(root, "LoadLevel", typeof(LoadLevel));
        Child(root, "PoolManager", typeof(PoolManager));
        Child(root, "GameCenterLogic", typeof(GameCenterLogic));
        Child(root, "IAPManager", typeof(IAPManager));
        Child(root, "ChartboostShowAds", typeof(ChartboostShowAds));
        Child(root, "NotificationManager", typeof(NotificationManager));
        Child(root, "TutorialManager", typeof(TutorialManager));
    }

    static void BuildSplash()
    {
        var go = new GameObject("Splash");
        // The script and its NguiRootContext share one object. BuildLoading and Hint use the same
        // pattern.
        Add<Level1>(go).View = View(go);
    }

    static void BuildLoading()
    {
        var go = new GameObject("Loading");
        Add<Loading>(go).View = View(go);
    }

    static TutorialListener Hint(string step)
    {
        var go = new GameObject("Tutorial_" + step);
        TutorialListener listener = Add<TutorialListener>(go);
        listener.stepName = step;
        listener.View = View(go);
        Child(go, "Hint");
        return listener;
    }

    static void BuildMainMenu()
    {
        var ui = new GameObject("UICamera", typeof(Camera), typeof(UICamera), typeof(TutorialCamera));

        var menu = new GameObject("MainPanel");
        MainPanel main = Add<MainPanel>(menu);
        main.View = View(menu);
        GameObject grid = Child(menu, "Grid", typeof(UICenterOnChild));
        main.unitGrid = Add<UIGrid>(grid);
        // Five empty rows give the UIGrid and UICenterOnChild children to lay out.
        for (int i = 1; i <= 5; i++) Child(grid, "Row" + i);
        var toggles = new List<UIToggle>();
        // One toggle per UnitNames member, in the order Enum.GetNames returns. The toggles array
        // keeps that order. The buttons are children of the panel, not of the grid.
        foreach (string unit in Enum.GetNames(typeof(UnitNames)))
        {
            UIToggle toggle = Add<UIToggle>(Child(menu, "btn_" + unit));
            toggle.group = 1;
            // All toggles share group 1 and report to the same MainPanel handler.
            toggle.onChange.Add(main.OnToggleChange);
            toggles.Add(toggle);
        }
        main.toggles = toggles.ToArray();
        // The step string is the enum member's name, which matches the listener that Hint builds
        // at the end of this method.
        Add<TutorialButton>(Child(menu, "btn_Play")).step = TutorialSteps.step_clickPlay.ToString();

        var header = new GameObject("PlayerInfo");
        Add<PlayerInfoPanel>(header).View = View(header);

        var noMoney = new GameObject("NoMoneyPanel");
        Add<NoMoneyPanel>(noMoney).View = View(noMoney);
        UIPlayTween noMoneyTween = Tween(noMoney);

        var box = new GameObject("MessageBox");
        MessageBox messageBox = Add<MessageBox>(box);
        messageBox.View = View(box);
        messageBox.boxTween = Tween(box);

        var rank = new GameObject("RankPanel");
        RankPanel rankPanel = Add<RankPanel>(rank);
        rankPanel.View = View(rank);
        // This panel's window child is called "Frame" rather than the default "Window".
        UIPlayTween rankTween = Tween(rank, "Frame");
        GameObject rankGrid = Child(rank, "Grid");
        rankPanel.grid = Add<UIGrid>(rankGrid);
        for (int i = 1; i <= 10; i++)
        {
            GameObject row = Child(rankGrid, "RankItem" + i);
            RankItemLogic item = Add<RankItemLogic>(row);
            item.View = View(row);
            // Ten rows, each with its own context, name and avatar texture.
            item.avatar = Add<UITexture>(Child(row, "Avatar"));
        }

        var pages = new GameObject("PageControl");
        PageControl page = Add<PageControl>(pages);
        page.leaderboardSelectPanel = Tween(Child(pages, "LeaderboardSelectPanel"));
        page.iapPanel = Tween(Child(pages, "IAPPanel"));
        // PageControl holds the same tween objects made for the no-money and rank panels, so
        // either path shows the same window.
        page.noMoneyPanel = noMoneyTween;
        page.rankPanel = rankTween;
        page.firstMask = Mask(pages, "FirstMask", MaskPanel.MaskIndex.firstMask);
        page.secondMask = Mask(pages, "SecondMask", MaskPanel.MaskIndex.secondMask);

        Hint(TutorialSteps.step_clickPlay.ToString());
    }

    static MaskPanel Mask(GameObject parent, string name, MaskPanel.MaskIndex index)
    {
        GameObject go = Child(parent, name);
        // Each mask gets its own tween with a child named "Sprite". The tween is not stored here.
        Tween(go, "Sprite");
        MaskPanel mask = Add<MaskPanel>(go);
        mask.maskIndex = index;
        return mask;
    }

    static TerrainGenerationCell CellTemplate(TileName dirt, TileBackName dirtBack, TileName stone, TileBackName stoneBack, bool temple)
    {
        // Builds a cell template through Engine.Asset. Ice uses HardIce as its stone tile and
        // IceBack for both backs. Only the temple template sets IsTemple.
        return Engine.Asset(() =>
        {
            TerrainGenerationCell cell = Add<TerrainGenerationCell>(new GameObject("Cell"));
            cell.dirtName = dirt;
            cell.dirtBackName = dirtBack;
            cell.stoneName = stone;
            cell.stoneBackName = stoneBack;
            cell.IsTemple = temple;
            return cell;
        });
    }

    static void BuildGame()
    {
        var cameraObject = new GameObject("Main Camera", typeof(CameraAutoMove)) { tag = "MainCamera" };
        // In Unity an orthographic size of 8 is half the view's height, so 16 units are visible
        // top to bottom.
        Add<Camera>(cameraObject).orthographicSize = 8;
        cameraObject.transform.position = new Vector3(0, 0, -10);

        WorldGen world = Add<WorldGen>(new GameObject("WorldGen"));
        world.CellPrefab = CellTemplate(TileName.Dirt, TileBackName.DirtBack, TileName.Stone, TileBackName.StoneBack, false);
        world.CellPrefabIce = CellTemplate(TileName.Ice, TileBackName.IceBack, TileName.HardIce, TileBackName.IceBack, false);
        world.CellPrefabTemple = CellTemplate(TileName.TempleBlock, TileBackName.TempleBack, TileName.TempleBlock, TileBackName.TempleBack, true);

        var driller = new GameObject("Driller", typeof(AudioSource), typeof(BoxCollider2D)) { tag = "Driller" };
        DrillerControl control = Add<DrillerControl>(driller);
        control.CollectOreSound = new AudioClip { name = "CollectOre" };
        Child(driller, "EngineFire", typeof(ParticleSystem), typeof(Renderer), typeof(EnginFire));

        var devourerObject = new GameObject("Devourer");
        // The driller starts at the origin, so MainGameLogic's gap starts at 7. That is above its
        // 5-unit power warning, and the game ends once the gap reaches 0.
        devourerObject.transform.position = new Vector3(0, 7, 0);
        DevourererLogic devourer = Add<DevourererLogic>(devourerObject);
        devourer.Fore = Add<SpriteRenderer>(Child(devourerObject, "Fore"));
        devourer.Back = Add<SpriteRenderer>(Child(devourerObject, "Back"));
        devourer.fires = Child(devourerObject, "Fires");

        MainGameLogic game = Add<MainGameLogic>(new GameObject("MainGameLogic"));
        // MainGameLogic reads depth and heat through drillControl and the gap through these two
        // transforms.
        game.m_driller = driller;
        game.drillControl = control;
        game.devourer = devourer;

        var ui = new GameObject("UICamera", typeof(Camera), typeof(UICamera));
        var hud = new GameObject("InGamePanel");
        InGamePanel panel = Add<InGamePanel>(hud);
        panel.View = View(hud);
        panel.depthBar = Add<UIProgressBar>(Child(hud, "DepthBar"));
        panel.goldBar = Add<UIProgressBar>(Child(hud, "GoldBar"));
        panel.heatBar = Add<UIProgressBar>(Child(hud, "HeatBar"));
        panel.goldDoubleTween = Tween(Child(hud, "GoldDouble"));
        panel.topPanel = Add<UIPanel>(Child(hud, "TopPanel"));
        // The HUD keeps the camera of the UI camera object built just above.
        panel.UICamera = ui.GetComponent<Camera>();

        var text = new GameObject("TextPanel");
        TextPanel textPanel = Add<TextPanel>(text);
        textPanel.label = Add<UILabel>(text);
        // The label sits on the panel object, while the tween shows a separate "Text" child.
        textPanel.tween = Tween(text, "Text");

        // DrillerControl.Start reads the PlayerInfo and PoolManager singletons, types that only
        // BuildFirstScene adds, under its Managers root.
        Hint(TutorialSteps.step_pressArrowBtn.ToString());
        new GameObject("TutorialBuildArrow", typeof(TutorialBuildArrow));
    }
}
