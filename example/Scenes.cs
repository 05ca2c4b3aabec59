/*
 * Fills SceneManager.builders with three methods that create each scene's objects in code when it
 * is loaded by name. Each builder makes a Canvas, attaches controllers, and points buttons at
 * controller methods, so a tap in Host reaches game code through onClick. Public fields are wired
 * directly, or through reflection where numbered fields (CR1 to CR14, sprite1 to sprite7, speed)
 * stand in a row. Templates for blocks, items, beams, balls and dots are placed under an inactive
 * Prefabs holder that the game scripts copy. Every image gets a new Sprite with a name and no
 * pixels, and Host reports those names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes in code, as the scene files would hold them: the objects with their
/// components and wired fields, the inactive prefabs that the scripts copy, and blank named
/// sprites for the art. The GamePlay board is a canvas in 150-unit cells.
/// </summary>
public static class Scenes
{
    /// <summary>1080 canvas units over a 9.75-unit-wide world.</summary>
    public const float Scale = 9.75f / 1080;

    /// <summary>
    /// Only records the builders; nothing is created until a scene is loaded.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["HomeScreen"] = HomeScreen;
        SceneManager.builders["StoreScene"] = StoreScene;
        SceneManager.builders["GamePlay"] = GamePlay;
    }

    /// <summary>
    /// A null parent leaves the object at the root. Position is local to the parent, and scale is
    /// reset to one.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        g.transform.localScale = Vector3.one;
        return g;
    }

    static Image MakeImage(string name, Transform parent, string sprite, float x = 0, float y = 0)
    {
        Image image = Make(name, parent, x, y).AddComponent<Image>();
        // Each image gets its own Sprite; only the name matters, since Host prints it.
        image.sprite = new Sprite(sprite);
        return image;
    }

    static Button MakeButton(string name, Transform parent, Action onClick, string sprite, float x = 0, float y = 0)
    {
        Button button = MakeImage(name, parent, sprite, x, y).gameObject.AddComponent<Button>();
        // The listener is the controller method itself, and Host.Tap invokes onClick to call it.
        button.onClick.AddListener(onClick);
        return button;
    }

    static Text MakeText(string name, Transform parent, string value = "")
    {
        Text text = Make(name, parent).AddComponent<Text>();
        text.text = value;
        return text;
    }

    static T Collider<T>(GameObject g, float w, float h, bool trigger) where T : Collider2D
    {
        T c = g.AddComponent<T>();
        c.isTrigger = trigger;
        // A box uses w by h; a circle takes w as its diameter and ignores h, so 50 gives radius
        // 25.
        if (c is BoxCollider2D box) box.size = new Vector2(w, h);
        if (c is CircleCollider2D circle) circle.radius = w / 2;
        return c;
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // Names run from 1: Sprites("cr", 14) makes cr1 through cr14.
        for (int i = 0; i < count; i++) sprites[i] = new Sprite(prefix + (i + 1));
        return sprites;
    }

    static void Background(Transform canvas)
    {
        FixBGWithCanvas bg = Make("Background", canvas).AddComponent<FixBGWithCanvas>();
        // Both backgrounds are built; Host.Show reports whichever is active, checking BG916 first.
        bg.BG916 = MakeImage("BG916", bg.transform, "bg916").gameObject;
        bg.BG34 = MakeImage("BG34", bg.transform, "bg34").gameObject;
    }

    static void VolumeButton(Transform canvas)
    {
        MuteVolume mute = Make("VolumeControl", canvas).AddComponent<MuteVolume>();
        mute.VolumeOn = new Sprite("volumeOn");
        mute.VolumeOff = new Sprite("volumeOff");
        // The Volume button is a sibling of VolumeControl on the canvas, not its child. Its Image
        // is handed to MuteVolume and starts on the volumeOn sprite.
        mute.btn_volume = MakeButton("Volume", canvas, mute.func_ModifyVolume, "volumeOn").GetComponent<Image>();
    }

    static void CoinText(Transform canvas)
    {
        // The text object carries the CointText component.
        MakeText("CoinText", canvas).gameObject.AddComponent<CointText>();
    }

    static void HomeScreen()
    {
        // The controllers kept across loads; a copy from a later load destroys itself.
        new GameObject("CoinController").AddComponent<CoinController>();
        new GameObject("HighScoreController").AddComponent<HighScoreController>();
        new GameObject("CRController").AddComponent<CharacterSave>();
        GameObject sound = new GameObject("BGSound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<BGSound>();
        foreach (Type type in new[] { typeof(Tutorial_FirstTime), typeof(SaveGameController), typeof(AdsController),
            typeof(UnityAds), typeof(LeaderBoardController), typeof(ShareFB) })
        {
            // Each service gets its own object named after its type.
            new GameObject(type.Name).AddComponent(type);
        }

        Transform canvas = Make("Canvas", null).transform;
        Background(canvas);
        // The controller is made before the buttons because each method group binds to this
        // instance.
        HomeScreenController home = Make("HomeScreenController", null).AddComponent<HomeScreenController>();
        MakeButton("Play", canvas, home.playButton, "play");
        MakeButton("Store", canvas, home.toStoreScene, "store");
        MakeButton("Leaderboard", canvas, home.leaderBoardButton, "leaderboard");
        MakeButton("Share", canvas, home.shareFBButton, "share");
        MakeButton("MoreApps", canvas, home.openMoreAppsURL, "moreApps");
        MakeButton("Rate", canvas, home.openAppURL, "rate");
        VolumeButton(canvas);
        CoinText(canvas);
    }

    static void StoreScene()
    {
        Transform canvas = Make("Canvas", null).transform;
        StoreController store = Make("StoreController", null).AddComponent<StoreController>();
        store.cr = Sprites("cr", 14);
        store.unlock = new Sprite("locked");
        for (int n = 1; n <= 14; n++)
        {
            // A fresh copy per pass gives each slot its own number; capturing n itself would leave
            // every lambda seeing the loop's final value, 15.
            int id = n;
            // Four columns 200 apart from x -300, rows 200 apart from y 500 down. For example, n =
            // 6 gives (-100, 300) and n = 14 gives (-100, -100).
            Button slot = MakeButton("CR" + n, canvas, () => store.Unlock(id), "locked", 200 * ((n - 1) % 4) - 300, 500 - 200 * ((n - 1) / 4));
            // GetField returns null for a missing CR field, and SetValue on null throws.
            typeof(StoreController).GetField("CR" + n).SetValue(store, slot);
        }
        // Host finds the chosen character by comparing this cover's position with the CR buttons.
        store.cover = MakeImage("Cover", canvas, "cover").gameObject;
        MakeButton("Back", canvas, store.BackButton, "back");
        MakeButton("Video", canvas, store.ShowAd, "video");
        CoinText(canvas);
    }

    static GameObject Prefab(string name, Transform holder, string tag, int layer, string sprite)
    {
        GameObject g = MakeImage(name, holder, sprite).gameObject;
        // Tag and layer are set on the template, so every copy carries them.
        g.tag = tag;
        g.layer = layer;
        return g;
    }

    static GameObject Block(string name, Transform holder, string sprite, GameObject explosion)
    {
        // Layer 9, first sprite named like "block1". The solid 140 box leaves a 10-unit gap inside
        // each 150-unit cell.
        GameObject g = Prefab(name, holder, "Enemy", 9, sprite + 1);
        Collider<BoxCollider2D>(g, 140, 140, false);
        Enemy enemy = g.AddComponent<Enemy>();
        enemy.image = g.GetComponent<Image>();
        enemy.text = MakeText("Text", g.transform);
        Sprite[] sprites = Sprites(sprite, 7);
        // Fills sprite1 through sprite7 in order, from block1 through block7 or triangle1 through
        // triangle7.
        for (int i = 0; i < 7; i++) typeof(Enemy).GetField("sprite" + (i + 1)).SetValue(enemy, sprites[i]);
        enemy.explosion = explosion;
        enemy.minuslife = new AudioClip("minuslife");
        return g;
    }

    static GameObject ItemPrefab(string name, Transform holder, string tag, GameObject effect)
    {
        // The sprite and sound take the prefab's own name; the item is an 80 by 80 trigger.
        GameObject g = Prefab(name, holder, tag, 0, name);
        Collider<BoxCollider2D>(g, 80, 80, true);
        Item item = g.AddComponent<Item>();
        item._PS_Effect = effect;
        item._Sound_Effect = new AudioClip(name);
        return g;
    }

    static GameObject Beam<T>(string name, Transform holder, string tag, float w, float h) where T : Component
    {
        GameObject g = Prefab(name, holder, tag, 0, name);
        Collider<BoxCollider2D>(g, w, h, true);
        // Sets the component's public speed field to 30; SetValue throws if that field is not a
        // float.
        typeof(T).GetField("speed").SetValue(g.AddComponent<T>(), 30f);
        return g;
    }

    static GameObject Wall(string name, Transform board, string tag, float x, float y, float w, float h, bool trigger)
    {
        // A wall has no image, only a tag and a collider.
        GameObject g = Make(name, board, x, y);
        g.tag = tag;
        Collider<BoxCollider2D>(g, w, h, trigger);
        return g;
    }

    static void GamePlay()
    {
        GameObject cam = Make("Main Camera", null);
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -10);
        // 1920 / 2 is integer 960, times Scale gives about 8.67 world units of half-height, so
        // 1920 canvas units fill the view top to bottom.
        cam.AddComponent<Camera>().orthographicSize = 1920 / 2 * Scale;

        GameObject canvasObject = Make("Canvas", null);
        canvasObject.tag = "Canvas";
        Transform canvas = canvasObject.transform;
        // With this scale, 1080 canvas units span 9.75 world units, matching Scale.
        canvas.localScale = Vector3.one * Scale;
        Transform prefabs = Make("Prefabs", canvas).transform;
        // Deactivating the holder keeps the templates under it out of play; scripts create copies
        // of them.
        prefabs.gameObject.SetActive(false);

        // The board: rows from 600 down to -600, walls at x +-540 and y 680, the dead line under
        // the lowest row and the ground under it, with the launcher standing in the shot band.
        Transform board = Make("Board", canvas).transform;
        Transform enemies = Make("Enemies", board).transform;
        Transform items = Make("Items", board).transform;
        Wall("WallLeft", board, "Prevent", -590, 0, 100, 2000, false);
        Wall("WallRight", board, "Prevent", 590, 0, 100, 2000, false);
        Wall("WallTop", board, "Prevent", 0, 730, 1280, 100, false);
        // A thin trigger 10 high, spanning -705 to -695.
        Wall("DeadLine", board, "DeadLine", 0, -700, 1080, 10, true);
        // Its top face is at -810 + 50 = -760.
        Wall("Ground", board, "Ground", 0, -810, 1080, 100, false);
        // The band spans -760 to -705, from the ground up to just under the dead line. The Player
        // at -732 sits inside it.
        GameObject shotArea = Wall("ShotArea", board, "Untagged", 0, -732.5f, 1080, 55, true);
        shotArea.layer = 2;
        shotArea.AddComponent<ShotArea>();

        // One explosion template serves both block shapes.
        GameObject explosion = Prefab("Explosion", prefabs, "Untagged", 0, "explosion");
        GamePlayController game = Make("GamePlayController", null).AddComponent<GamePlayController>();
        game.prefabs_Enemy = Block("Block", prefabs, "block", explosion);
        game.prefabs_Enemy_Triangle = Block("Triangle", prefabs, "triangle", explosion);
        game.enemies_group = enemies;

        GameObject blast = Prefab("Blast", prefabs, "CloneBoom", 0, "blast");
        // A 300 by 300 trigger, two cells across, used as the bomb item's effect.
        Collider<BoxCollider2D>(blast, 300, 300, true);
        blast.AddComponent<DestroyParticle>();
        IBAC ibac = Make("IBAC", null).AddComponent<IBAC>();
        ibac.item_group = items;
        ibac.ball = ItemPrefab("ItemBall", prefabs, "IncreaseBall", null);
        ibac.coin = ItemPrefab("ItemCoin", prefabs, "Coin", null);
        ibac.boomItem = ItemPrefab("ItemBomb", prefabs, "BoomItem", blast);
        ibac.bounceItem = ItemPrefab("ItemBounce", prefabs, "BounceItem", null);
        ibac.laserItem_Horizontal = ItemPrefab("ItemLaserH", prefabs, "LaserItem_Horizontal",
            Beam<LaserBeam_Horizontal>("LaserH", prefabs, "CloneLaser", 60, 20));
        ibac.laserItem_Vertical = ItemPrefab("ItemLaserV", prefabs, "LaserItem_Vertical",
            Beam<LaserBeam_Vertical>("LaserV", prefabs, "CloneLaser", 20, 60));

        // Layer 8, the same layer as the Player. A solid circle of radius 25 with a Rigidbody2D.
        GameObject ball = Prefab("Ball", prefabs, "Clone", 8, "ball");
        ball.AddComponent<Rigidbody2D>();
        Collider<CircleCollider2D>(ball, 50, 50, false);
        ball.AddComponent<CloneBall>();
        GameObject dot = Make("Dot", prefabs);
        dot.layer = 2;
        Collider<CircleCollider2D>(dot, 20, 20, true);
        dot.AddComponent<Dot02>();
        // AimLine in Host reads each dot's img.
        MakeImage("Img", dot.transform, "dot");

        Transform dots = Make("Dots", board).transform;
        // Starts at x 0 inside the shot band; Host prints this sprite name as the ball.
        GameObject playerObject = MakeImage("Player", board, "ball", 0, -732).gameObject;
        playerObject.layer = 8;
        Collider<CircleCollider2D>(playerObject, 50, 50, true);
        // The aim line reads the release before the Player fires and sets Run, so it hides.
        TrajectoyLine02 line = playerObject.AddComponent<TrajectoyLine02>();
        line.dot_parent = dots;
        line.dot_prefab = dot;
        // Starts empty.
        line.dots = new List<Dot02>();
        // Player.Fire copies this template under the Player's parent, the Board.
        playerObject.AddComponent<Player>().ball = ball;
        playerObject.AddComponent<zRaycast2D>();
        // The same names as the store's character sprites.
        playerObject.AddComponent<CRChangeInGamePlay>().CR = Sprites("cr", 14);

        Skill skill = Make("Skill", null).AddComponent<Skill>();
        skill.btn_Skill01 = MakeButton("Skill01", canvas, skill.func_Skill01, "skill01").gameObject;
        // Skill.func_Skill01 places seven copies of this beam under IBAC's item group.
        skill.beam_Skill01 = Beam<LaserBeam_Skill01>("BeamSkill01", prefabs, "CloneSkill01", 20, 60);

        game.score = MakeText("Score", canvas, "0");
        game.cointext = MakeText("CoinText", canvas);
        game.panel_Pausebtn = Make("PauseButtonPanel", canvas);
        MakeButton("Pause", game.panel_Pausebtn.transform, game.pauseButton, "pause");
        MakeButton("Tutorial", canvas, game.func_ShowTutorial, "tutorial");
        MakeButton("SpeedUp", canvas, game.f_IncreaseTimeScale, "speedX2");
        MakeButton("NormalSpeed", canvas, game.f_NormalTimeScale, "speedX1");
        VolumeButton(canvas);
        Background(canvas);

        game.losePanel = Make("LosePanel", canvas);
        Transform lose = game.losePanel.transform;
        game.scoretextpanel = MakeText("LoseScore", lose);
        game.hstextpanel = MakeText("LoseHighScore", lose);
        game.continueButton = MakeButton("Continue", lose, game.oneMoreLifeToAds, "continue").gameObject;
        MakeButton("Restart", lose, game.restartButton, "restart");
        MakeButton("Home", lose, game.homeButton, "home");
        MakeButton("Share", lose, game.shareButton, "share");
        MakeButton("Rate", lose, game.rateButton, "rate");

        game.pausePanel = Make("PausePanel", canvas);
        MakeButton("Resume", game.pausePanel.transform, game.resumeButton, "resume");
        MakeButton("Home", game.pausePanel.transform, game.homeButton, "home");
        MakeButton("Restart", game.pausePanel.transform, game.restartButton, "restart");

        game.tutorialPanel = Make("TutorialPanel", canvas);
        MakeText("TutorialText", game.tutorialPanel.transform, "Pull back from the ball and release to shoot");
        MakeButton("Back", game.tutorialPanel.transform, game.func_BackFromTutorialToHome, "back");
        // Unlike LosePanel and PausePanel, this panel is deactivated when built.
        game.tutorialPanel.SetActive(false);

        game.panel_Loadgame = Make("LoadGamePanel", canvas);
        MakeText("LoadGameText", game.panel_Loadgame.transform, "Continue the saved game?");
        MakeButton("ContinueGame", game.panel_Loadgame.transform, game.f_LoadGame_Continue, "continue");
        MakeButton("NewGame", game.panel_Loadgame.transform, game.f_LoadGame_NewGame, "newGame");
        game.panel_Loadgame.SetActive(false);
    }
}
