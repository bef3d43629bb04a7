// The game's four scenes, built in code as the engine's part: only the objects that the scripts
// reference or look up, wired to their fields, with placeholder sprites named after what they
// show and box colliders on what is tapped.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Engine.LoadNow runs the builder by the name a script passes to SceneManager.LoadScene, with
    /// waking held off. Each component can therefore be added before its fields are wired and still
    /// see all of them in Awake.
    /// </summary>
    public static void Register()
    {
        Engine.Register("loadingScene", LoadingScene);
        Engine.Register("Map", Map);
        Engine.Register("Shop", Shop);
        Engine.Register("play", Play);
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z count from the parent: a child at
    /// (1, 0) under a parent at (2, 3) stands at (3, 3).
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null, float z = 0)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>
    /// An inactive object is skipped when the scene is woken. Its behaviours get Awake only when a
    /// script first calls SetActive(true), and Raycast and GameObject.Find ignore it until then.
    /// </summary>
    static GameObject Inactive(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// Sprites("player", 3) gives player[0], player[1] and player[2], so the index a script picks
    /// shows up by name in the show listing.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + "[" + i + "]")).ToArray();

    // An object drawn with a placeholder sprite of its own name.
    static GameObject Picture(string name, float x, float y, GameObject parent = null, float z = 0)
    {
        GameObject obj = Make(name, x, y, parent, z);
        obj.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return obj;
    }

    /// <summary>
    /// The default box is 1 by 1, so a tap lands on it within 0.5 of its centre on each axis.
    /// </summary>
    static GameObject Button(string name, float x, float y, GameObject parent = null, float z = 0)
    {
        GameObject obj = Picture(name, x, y, parent, z);
        obj.AddComponent<BoxCollider2D>();
        return obj;
    }

    static tk2dTextMesh Text(string name, float x, float y, GameObject parent = null) => Make(name, x, y, parent).AddComponent<tk2dTextMesh>();

    static AudioSource Audio(string name, GameObject parent = null) => Make(name, 0, 0, parent).AddComponent<AudioSource>();

    /// <summary>
    /// Each call adds one more iTweenPath component to the same holder, so all paths of a scene sit
    /// on one object and differ only by pathName and nodes.
    /// </summary>
    static void Path(GameObject holder, string name, params Vector3[] nodes)
    {
        iTweenPath path = holder.AddComponent<iTweenPath>();
        path.pathName = name;
        path.nodes = nodes;
    }

    static void LoadingScene()
    {
        // The menu script sits on an object of its own; the rings are separate pictures it only
        // references.
        BGLoading menu = Make("BGLoading", 0, 0).AddComponent<BGLoading>();
        menu.ring1 = Picture("ring1", -3, 3);
        menu.ring2 = Picture("ring2", 3, 3);
        menu.ring3 = Picture("ring3", -3, -3.5f);
        menu.ring4 = Picture("ring4", 3, -3.5f);
        Button("btnPlay", 0, -1.5f);
        Button("btnChallenge", -2, -2.5f);
        Button("btnShop", 2, -2.5f);
        Button("btnSettings", 3, 4);
        // Yes is a child at (0, 0), so it stands at (-22.07, 0.06) with quit1 and moves wherever
        // quit1 is moved. No sits under quit2 the same way.
        menu.quit1 = Picture("quit1", -22.07f, 0.06f);
        Button("Yes", 0, 0, menu.quit1);
        menu.quit2 = Picture("quit2", 18.18f, 0.06f);
        Button("No", 0, 0, menu.quit2);

        // The panel starts above the screen at y 9.53. Its z of -0.2 passes to every child, so in
        // Raycast its boxes come before any overlapping collider at z 0.
        BarSetting settings = Picture("BarSetting", 0.56f, 9.53f, null, -0.2f).AddComponent<BarSetting>();
        GameObject panel = settings.gameObject;
        settings.musicBg = Audio("musicBg", panel);
        Button("BoxMS", -1, 1, panel);
        // The check mark shares BoxMS's place but has no collider, so a tap there still reaches
        // BoxMS. checkS sits on BoxS the same way.
        settings.checkMS = Picture("checkMS", -1, 1, panel);
        Button("BoxS", -1, 0, panel);
        settings.checkS = Picture("checkS", -1, 0, panel);
        Button("Close", 1.5f, 1.5f, panel);

        Make("TestBanner", 0, 0).AddComponent<TestBanner>();
        Make("AdsManager", 0, 0).AddComponent<AdsManager>();
        // The two clouds share one script and differ only by ID and starting point.
        Picture("cloud1", -5, 4.32f).AddComponent<ImageMoveController>().ID = 1;
        Picture("cloud2", 5, -4.477411f).AddComponent<ImageMoveController>().ID = 2;
        GameObject smoke = Picture("WhiteSmoke", 0, -4);
        smoke.AddComponent<ParticleSystem>();
        smoke.AddComponent<WhiteSmoke>();
    }

    static void Map()
    {
        MapController maps = Make("MapController", 0, 0).AddComponent<MapController>();
        CircleController circle = Make("CircleController", 0, 0).AddComponent<CircleController>();
        circle.barMap = Make("barMap", 0, 0);
        // The twelve map buttons zigzag down: odd i at x -1.2 and even i at 1.2, with y = 3 - i.
        // Map stands at (-1.2, 2), Map2 at (1.2, 1) and Map12 at (1.2, -9). As children of barMap,
        // they all move with it.
        maps.map = Enumerable.Range(1, 12).Select(i => Button(i == 1 ? "Map" : "Map" + i, i % 2 == 0 ? 1.2f : -1.2f, 3 - i, circle.barMap)).ToArray();
        maps.Break = new Sprite("Break");
        // z -1 puts the effect in front of the map buttons, so while it is active it takes taps
        // over them.
        maps.effectBreak = Inactive(Picture("effectBreak", 0, 0, null, -1));
        circle.star1 = Picture("star1", -2.5f, 4);
        circle.star2 = Picture("star2", 2.5f, 4);
        circle.star3 = Picture("star3", -2.5f, -4);
        circle.star4 = Picture("star4", 2.5f, -4);
    }

    static void Shop()
    {
        ShopController shop = Picture("player", -2.5f, 0).AddComponent<ShopController>();
        shop.player = Sprites("player", 3);
        shop.coins = Text("coins", -2.5f, 3);
        GameObject bar = shop.barShopWeapons = Make("barShopWeapons", 0, 0);
        Button("btnChoosePistol", 1, 2, bar);
        shop.choosePistol = Picture("choosePistol", 2, 2, bar);
        shop.btnBuyBmr = Button("btnBuyBmr", 1, 0, bar);
        // Each buy button shares its place with an inactive choose button. Raycast sees only
        // active objects, so whichever of the pair is active takes the tap there.
        shop.btnChooseBmr = Inactive(Button("btnChooseBmr", 1, 0, bar));
        shop.chooseBmr = Picture("chooseBmr", 2, 0, bar);
        shop.btnBuyBb = Button("btnBuyBaseball", 1, -2, bar);
        shop.btnChooseBb = Inactive(Button("btnChooseBaseball", 1, -2, bar));
        shop.chooseBaseball = Picture("chooseBaseball", 2, -2, bar);
        shop.conditionMap6 = Picture("conditionMap6", 1, -2.8f, bar);
        Button("BackSceneLoading", -2.5f, -3.5f);
    }

    static void Play()
    {
        // The backdrop comes first, so that its Update sees the shoot flag of a tap before
        // GameController's Update clears it.
        GameObject backdrop = Button("BG", 0, 0, null, 10);
        backdrop.tag = "BG";
        // The 100 by 100 box covers the whole screen, and at z 10 it is the farthest collider, so
        // a tap reaches BG only where no other active box lies.
        backdrop.GetComponent<BoxCollider2D>().size = new Vector2(100, 100);
        BGController bg = backdrop.AddComponent<BGController>();
        bg.BG = Sprites("BG", 5);
        bg.textScore = Text("textScore", -1.5f, 4.5f);
        bg.textHighScore = Text("textHighScore", 0.5f, 4.5f);
        bg.coins = Text("textCoins", -1.5f, 4);
        bg.heart1 = Picture("heart1", 0.5f, 4);
        bg.heart2 = Picture("heart2", 1, 4);
        bg.heart3 = Picture("heart3", 1.5f, 4);
        bg.youLose = Inactive(Picture("youLose", 0, 1.5f));

        GameController game = Picture("player", 0, 0).AddComponent<GameController>();
        game.player = Sprites("player", 7);
        game.playerBmr = Sprites("playerBmr", 7);
        game.playerBaseball = Sprites("playerBaseball", 7);
        // The order is fixed here: index 0 pistol, 1 boomerang, 2 silent, 3 baseball.
        game.soundWeaponsPlayer = new[] { Audio("soundPistol"), Audio("soundBoomerang"), Audio("soundSilent"), Audio("soundBaseball") };
        game.soundShootFail = Audio("soundShootFail");
        game.enemyShoot = Audio("enemyShoot");
        game.musicBGPlay = Audio("musicBGPlay");
        game.effectShot = Inactive(Picture("effectShot", 0, 0));
        game.effectDeath = Inactive(Picture("effectDeath", 0, 0));

        // The six spawn points that EnemyController names; traps stand in the same slots.
        Vector2[] slots = { new Vector2(-2.52f, 1.17f), new Vector2(-2.692f, -0.013f), new Vector2(-2.49f, -1.29f),
            new Vector2(2.52f, 1.17f), new Vector2(2.67f, -0.07f), new Vector2(2.45f, -1.33f) };
        game.enemy = new GameObject[6];
        game.witch = new GameObject[6];
        // Each slot gets an enemy and then a trap, both inactive and at the same point and z. If
        // both were active, Raycast would pick the trap, because it was made later.
        for (int i = 0; i < 6; i++)
        {
            game.enemy[i] = Inactive(Button("enemy" + (i + 1), slots[i].x, slots[i].y));
            game.enemy[i].tag = "Enemy";
            EnemyController enemy = game.enemy[i].AddComponent<EnemyController>();
            // IDs run from 1 to 6, one more than the slot index.
            enemy.ID = i + 1;
            enemy.enemy = Sprites("enemy", 2);
            game.witch[i] = Inactive(Button("trap" + (i + 1), slots[i].x, slots[i].y));
            game.witch[i].tag = "Trap";
            TrapController trap = game.witch[i].AddComponent<TrapController>();
            trap.ID = i + 1;
            trap.trapSprites = Sprites("trap", 1);
        }
        game.witchMove = Inactive(Picture("witchMove", 3, 3));
        // The pumpkin is inactive itself as well as under an inactive parent, so activating
        // witchMove alone does not show it.
        game.witchMove.AddComponent<WitchController>().pumpkin = Inactive(Picture("pumpkin", 0, 0, game.witchMove));
        // The field holds the ParticleSystem component, not the object.
        game.poisonWitch = Inactive(Picture("poisonWitch", -1, 0)).AddComponent<ParticleSystem>();

        EmenyType2Controller throwers = Make("EmenyType2Controller", 0, 0).AddComponent<EmenyType2Controller>();
        // Throwers stand 1.4 times further out than the slots, so (-2.52, 1.17) gives (-3.528,
        // 1.17). They have no collider, so they cannot be tapped.
        throwers.enemy = slots.Select((slot, i) => Inactive(Picture("thrower" + (i + 1), slot.x * 1.4f, slot.y))).ToArray();
        // The coconut starts above the screen at y 6, with a collider and the tag Co.
        throwers.coConut = Button("coConut", 0, 6);
        throwers.coConut.tag = "Co";
        throwers.coConut.AddComponent<CoconutController>().sprite = Sprites("coconut", 2);

        // Picture adds each of these to the scene and Prefab takes it out again, so the originals
        // are never updated, found or hit. Only copies made by Instantiate take part in the game.
        game.x2 = Engine.Prefab(Picture("x2", 0, -1.5f));
        game.x3 = Engine.Prefab(Picture("x3", 0, -1.5f));
        game.x4 = Engine.Prefab(Picture("x4", 0, -1.5f));
        game.boomerang = Engine.Prefab(Picture("boomerang", 0, 0));
        game.ready = Picture("ready", -3, 2);
        game.level = Picture("level", -3, 0.5f);
        game.complete = Picture("complete", 3, -0.5f);
        game.thunder = Picture("thunder", 0, 3);
        // The result panel and its three texts start hidden and appear together when the panel is
        // activated.
        game.bar_YouLose = Inactive(Picture("bar_YouLose", 0, 0, null, -1));
        game.score = Text("score", 0, 0.5f, game.bar_YouLose);
        game.highScore = Text("highScore", 0, 0, game.bar_YouLose);
        game.coins = Text("coins", 0, -0.5f, game.bar_YouLose);
        game.enemyJungle1 = Picture("enemyJungle1", -1, 3);
        game.enemyJungle2 = Picture("enemyJungle2", 1, 3);
        game.enemyJungle3 = Picture("enemyJungle3", -1, -3);
        game.enemyJungle4 = Picture("enemyJungle4", 1, -3);
        game.pause = Button("pause", 2.5f, 4.5f);
        // At z -1, the overlay's two buttons win taps over any z 0 box they overlap.
        game.bgOppacity = Inactive(Picture("bgOppacity", 0, 0, null, -1));
        Button("paused", 0, 0.8f, game.bgOppacity);
        Button("backLoadingBG", 0, -0.8f, game.bgOppacity);

        GameObject paths = Make("paths", 0, 0);
        Path(paths, "WitchLeft", new Vector3(1, 2, 0), new Vector3(-1, 0.5f, 0), new Vector3(-1.5f, -1, 0));
        for (int i = 0; i < 6; i++)
        {
            // The throwers stop at x = 1.5 on their side, the enemies stand there too.
            Vector3 stand = new Vector3(slots[i].x < 0 ? -1.5f : 1.5f, slots[i].y, 0);
            // For slot 1, stand is (-1.5, 1.17, 0), so Co1 runs from (-0.75, 0.585) to the origin,
            // and Boomerang1 runs from (-1.5, 1.17) to (0, 0.15).
            Path(paths, "Co" + (i + 1), stand * 0.5f, Vector3.zero);
            Path(paths, "Boomerang" + (i + 1), stand, new Vector3(0, 0.15f, 0));
        }
        Path(paths, "path1", new Vector3(-2, 2.5f, 0), new Vector3(-1, 3, 0));
        Path(paths, "path2", new Vector3(2, 2.5f, 0), new Vector3(1, 3, 0));
        Path(paths, "path3", new Vector3(-2, -2.5f, 0), new Vector3(-1, -3, 0));
        Path(paths, "path4", new Vector3(2, -2.5f, 0), new Vector3(1, -3, 0));
    }
}
