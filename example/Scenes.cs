/*
 * The prefabs (also under _small/) and the scenes MainMenu, LevelScene and LevelSceneSmall, with
 * blank placeholder art: what the scripts' fields and button methods need, wired as the editor
 * would. Layers: 8 walls, 9 projectiles, 10 zombies, 12 touch area, 13 buttons, 14 walkers,
 * 15 props.
 */
using UnityEngine;

/// <summary>
/// Builds the game's objects in code. Register sets the physics layer rules, maps scene names to
/// builder methods and hands Prefabs to Engine.Build. Helpers create named objects at local
/// positions, add colliders, rigidbodies and audio, and wire buttons to a target script and a
/// method name. Each prefab is entered under its own name and under _small/, and Placed also gives
/// the objects placed in levels a LevelSaveable. The scene builders then read Engine.prefabs, so
/// the Prefabs entries they use must already be registered.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Parenting comes before localPosition, so x and y are relative to the parent. A root object
    /// gets them as its world position, and every object lies on the z = 0 plane.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, int layer = 0)
    {
        GameObject go = new GameObject(name);
        go.layer = layer;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The box is 1 deep. trigger false leaves the collider solid; true makes it a trigger volume.
    /// </summary>
    private static Collider Box(GameObject go, float w, float h, bool trigger = false)
    {
        Collider c = Add<Collider>(go);
        c.size = new Vector3(w, h, 1);
        c.isTrigger = trigger;
        return c;
    }

    private static Rigidbody Body(GameObject go, bool kinematic)
    {
        Rigidbody body = Add<Rigidbody>(go);
        body.isKinematic = kinematic;
        return body;
    }

    private static GameObject Sounding(GameObject go)
    {
        Add<AudioSource>(go);
        return go;
    }

    private static SpriteText Text(string name, GameObject parent, string text, float x = 0, float y = 0)
    {
        SpriteText t = Add<SpriteText>(Obj(name, parent, x, y));
        t.text = text;
        return t;
    }

    /// <summary>
    /// Every button goes on layer 13. The T constraint lets toggle buttons such as UIStateToggleBtn
    /// use the same wiring: the button holds the target script and the name of the method to call
    /// on it.
    /// </summary>
    private static T Button<T>(string name, GameObject parent, MonoBehaviour target, string method, float x = 0, float y = 0) where T : UIButton
    {
        T b = Add<T>(Obj(name, parent, x, y, 13));
        b.scriptWithMethodToInvoke = target;
        b.methodToInvoke = method;
        return b;
    }

    private static GameObject Prefab(string name, GameObject go)
    {
        Engine.Prefab(name, go);
        // The _small/ entry holds this same object, not a copy, so a small-screen lookup such as
        // _small/MenuBackground reaches the same prefab, and components added after this call
        // still show up under that key.
        Engine.prefabs["_small/" + name] = go;
        return go;
    }

    private static GameObject Placed(string name, GameObject go)
    {
        // A LevelSaveable is added only when GetComponent finds none. This gives each placed
        // prefab the component that Level.Awake calls SetData on and that Level.Start calls
        // Startup on.
        if (!go.GetComponent<LevelSaveable>())
        {
            Add<LevelSaveable>(go);
        }
        return Prefab(name, go);
    }

    public static void Register()
    {
        // Layer 9 ignores itself, so projectiles pass through one another.
        Physics.IgnoreLayerCollision(9, 9, true);
        // Layers 12 and 13 ignore all 32 layers, so the touch area and the buttons never collide
        // with anything in the physics simulation.
        for (int layer = 0; layer < 32; layer++)
        {
            Physics.IgnoreLayerCollision(12, layer, true);
            Physics.IgnoreLayerCollision(13, layer, true);
        }
        Engine.scenes["MainMenu"] = MainMenuScene;
        Engine.scenes["LevelScene"] = LevelScene;
        // Both level scene names share one builder, so the large and small screens get the same
        // layout.
        Engine.scenes["LevelSceneSmall"] = LevelScene;
        Engine.Build(Prefabs);
    }

    private static void Prefabs()
    {
        // Prefab returns its argument, so the Explosion script added on the next line lands on the
        // registered object.
        GameObject explosion = Prefab("Explosion", Sounding(Obj("Explosion")));
        Add<Explosion>(explosion);
        GameObject shrapnel = Obj("Shrapnel");
        Body(shrapnel, false);
        Add<Drifter>(shrapnel);
        Prefab("Shrapnel", shrapnel);
        GameObject particles = Obj("Particles");
        Body(particles, false);
        Add<Drifter>(particles);
        Prefab("Particles", particles);
        GameObject bounce = Prefab("SoundPrefab", Sounding(Obj("SoundPrefab")));
        Add<SoundPrefab>(bounce);
        // One prefab per amount, from Points250 to Points3000, each with a child Text showing the
        // amount with a plus sign, such as +250.
        foreach (int points in new int[] { 250, 1000, 1500, 2000, 3000 })
        {
            GameObject p = Obj("Points" + points);
            Add<PointsDisplay>(p);
            Text("Text", p, "+" + points);
            Prefab("Points" + points, p);
        }
        GameObject bomb = Sounding(Obj("Bomb"));
        AirStrikeBomb airStrikeBomb = Add<AirStrikeBomb>(bomb);
        airStrikeBomb.explosion = explosion;
        airStrikeBomb.shrapnal = shrapnel;
        Prefab("Bomb", bomb);

        // The plain projectile is built first because the buck and split projectiles take it as
        // their projectilePrefab and splitProjectile.
        Projectile plain = Projectile<Projectile>("Projectile", bounce);
        Projectile<ProjectileBuck>("ProjectileBuck", bounce).projectilePrefab = plain;
        Projectile<ProjectileSplit>("ProjectileSplit", bounce).splitProjectile = plain;
        Projectile<ProjectileCannonBall>("ProjectileCannonBall", bounce);
        ProjectileGrenade grenade = Projectile<ProjectileGrenade>("ProjectileGrenade", bounce);
        grenade.explosion = explosion;
        // Only the grenade has its mass set here; every other projectile keeps its Rigidbody's own
        // mass.
        grenade.rigidbody.mass = 20;
        Projectile<ProjectileLaser>("ProjectileLaser", bounce);

        // Both use one builder; the armored flag is what adds the helmet and armor pieces.
        Placed("Zombie", Zombie("Zombie", false, particles));
        Placed("ZombieArmor", Zombie("ZombieArmor", true, particles));

        GameObject bat = Obj("ZombieBat", null, 0, 0, 10);
        Body(bat, true);
        Box(bat, 1, 1, true);
        ZombieBat zombieBat = Add<ZombieBat>(bat);
        zombieBat.spatterEffect = particles;
        zombieBat.batImage = Add<PackedSprite>(Obj("BatImage", bat));
        zombieBat.batRagdoll = Sounding(Obj("BatRagdoll", bat));
        Body(zombieBat.batRagdoll, true);
        // A two-point path: Path0 at the bat's origin and Path1 3 units to its right. Clone makes
        // a second array holding the same Transforms, so replacing entries in zombiePath leaves
        // pathDontEdit as built.
        zombieBat.pathDontEdit = new Transform[] { Obj("Path0", bat).transform, Obj("Path1", bat, 3, 0).transform };
        zombieBat.zombiePath = (Transform[])zombieBat.pathDontEdit.Clone();
        Placed("ZombieBat", bat);

        GameObject walker = Sounding(Obj("ZombieWalk", null, 0, 0, 14));
        Body(walker, true);
        Box(walker, 1, 2, true);
        ZombieWalk zombieWalk = Add<ZombieWalk>(walker);
        zombieWalk.spatterEffect = particles;
        // The head sits 1.4 above the walker on the same layer 14, with its own kinematic body and
        // trigger. The walker and its ZombieHead each get a reference to the other.
        GameObject walkerHead = Obj("Head", walker, 0, 1.4f, 14);
        Body(walkerHead, true);
        Box(walkerHead, 0.9f, 0.9f, true);
        zombieWalk.zombieHead = Add<ZombieHead>(walkerHead);
        zombieWalk.zombieHead.zombieWalk = zombieWalk;
        Body(Obj("Torso", walker), true);
        Placed("ZombieWalk", walker);

        GameObject barrel = Obj("Barrel");
        Body(barrel, false);
        Box(barrel, 1, 1.2f);
        Add<Barrel>(barrel).explosion = explosion;
        Placed("Barrel", barrel);
        GameObject crate = Sounding(Obj("Crate"));
        Body(crate, false);
        Box(crate, 1, 1);
        Add<Crate>(crate);
        Add<SoundOnProjectile>(crate);
        Placed("Crate", crate);
        GameObject breakable = Obj("CrateBreakable");
        Body(breakable, false);
        Box(breakable, 1, 1);
        Add<CrateBreakable>(breakable).breakParticlePrefab = particles;
        Placed("CrateBreakable", breakable);
        GameObject mirror = Obj("Mirror");
        Box(mirror, 0.4f, 2);
        Add<Mirror>(mirror).explosion = particles;
        Placed("Mirror", mirror);
        GameObject magnet = Obj("Magnet");
        Box(magnet, 1, 1);
        Add<Magnet>(magnet);
        Placed("Magnet", magnet);
        GameObject platform = Obj("MovingPlatform");
        Body(platform, true);
        Box(platform, 3, 0.5f);
        // Position2 is a child 3 units above the platform and is handed to MovingPlatform as
        // position2.
        Add<MovingPlatform>(platform).position2 = Obj("Position2", platform, 0, 3).transform;
        Placed("MovingPlatform", platform);
        GameObject triggered = Obj("TriggerMovingPlatform");
        Body(triggered, true);
        Box(triggered, 3, 0.5f);
        TriggerMovingPlatform trigPlatform = Add<TriggerMovingPlatform>(triggered);
        trigPlatform.position2 = Obj("Position2", triggered, 0, 3).transform;
        // The trigger is a child 3 units to the left of the platform. It has a trigger collider, a
        // reference back to the platform script and a sprite of its own.
        GameObject trigger = Obj("Trigger", triggered, -3, 0);
        Box(trigger, 0.8f, 0.8f, true);
        trigPlatform.trigger = Add<TriggerMovingPlatformTrig>(trigger);
        trigPlatform.trigger.trigPlatform = trigPlatform;
        trigPlatform.trigger.ps = Add<PackedSprite>(trigger);
        Placed("TriggerMovingPlatform", triggered);
        GameObject rolling = Obj("RollingProp", null, 0, 0, 15);
        Body(rolling, false);
        Box(rolling, 1, 1);
        Add<Prop>(rolling);
        Rolling roll = Add<Rolling>(rolling);
        // moveForce 10 and gravity 50 are the only tuning set on any prop here.
        roll.moveForce = 10;
        roll.gravity = 50;
        Placed("RollingProp", rolling);
        GameObject windmill = Obj("Windmill");
        Add<Windmill>(windmill).rotor = Obj("Rotor", windmill, 0, 2);
        Placed("Windmill", windmill);
        // Registered through Prefab rather than Placed, so it gets no LevelSaveable. Level.Awake
        // checks for LevelSettings first and passes the data to its SetData instead. The
        // projectile list starts out empty.
        Prefab("LevelSettings", Obj("LevelSettings")).AddComponent<LevelSettings>().projectiles = new Projectile[0];

        // A root text object; MainMenuScene preloads it through PrefabPreloads.
        Prefab("Loading", Text("Loading", null, "Loading...").gameObject);
        GameObject stars = Obj("Stars");
        MainMenuStar star = Add<MainMenuStar>(stars);
        star.star1 = Add<PackedSprite>(Obj("Star1", stars, -0.5f));
        star.star2 = Add<PackedSprite>(Obj("Star2", stars));
        star.star3 = Add<PackedSprite>(Obj("Star3", stars, 0.5f));
        Prefab("Stars", stars);
        GameObject background = Obj("MenuBackground");
        Add<Renderer>(background);
        Add<ScaleBackground>(background);
        Prefab("MenuBackground", background);
        // AddComponent works on Prefab's return value because that is the registered object
        // itself.
        Add<PackedSprite>(Prefab("AndroidLogo", Obj("AndroidLogo")));
    }

    private static T Projectile<T>(string name, GameObject bounce) where T : Projectile
    {
        // Every projectile goes on layer 9, so the Register rule keeps projectiles from hitting
        // each other. Each also gets a separate image prefab named after it plus Image, with a
        // height of 0.8.
        GameObject go = Sounding(Obj(name, null, 0, 0, 9));
        Body(go, false);
        Box(go, 0.4f, 0.4f);
        T p = Add<T>(go);
        p.bouncePrefab = bounce;
        Prefab(name, go);
        PackedSprite image = Add<PackedSprite>(Obj(name + "Image"));
        image.height = 0.8f;
        Prefab(name + "Image", image.gameObject);
        return p;
    }

    /// <summary>
    /// Builds the zombie rig. The root on layer 10 has a 1 by 2 trigger box. The head sits 1.4 up
    /// with a hinge joint and a sprite, and carries a HeadTrigger child whose ZombieHead points
    /// back at the zombie. The torso has its own hinge and sprite, and the neck at 0.9 carries a
    /// particle emitter wrapped by NeckFountain.
    /// </summary>
    private static GameObject Zombie(string name, bool armored, GameObject spatter)
    {
        GameObject root = Sounding(Obj(name, null, 0, 0, 10));
        Body(root, true);
        Box(root, 1, 2, true);
        Zombie zombie = Add<Zombie>(root);
        zombie.spatterEffect = spatter;
        GameObject head = Sounding(Obj("Head", root, 0, 1.4f, 10));
        Body(head, true);
        zombie.headJoint = Add<HingeJoint>(head);
        zombie.headSprite = Add<PackedSprite>(head);
        GameObject headTrigger = Obj("HeadTrigger", head, 0, 0, 10);
        Box(headTrigger, 0.9f, 0.9f, true);
        zombie.zombieHead = Add<ZombieHead>(headTrigger);
        zombie.zombieHead.zombie = zombie;
        GameObject torso = Obj("Torso", root);
        Body(torso, true);
        zombie.torsoSprite = Add<PackedSprite>(torso);
        zombie.bodyJoints = new HingeJoint[] { Add<HingeJoint>(torso) };
        zombie.bloodyClothes = new PackedSprite[] { zombie.torsoSprite };
        GameObject neck = Obj("Neck", root, 0, 0.9f);
        Add<ParticleEmitter>(neck);
        zombie.bloodParticle = Add<NeckFountain>(neck);
        zombie.hasArmor = armored;
        // Unarmored zombies keep an empty armor array rather than null. Armored ones replace it
        // with two pieces at plus and minus 0.3 and also get a helmet 0.4 above the head and a
        // static armor object.
        zombie.armor = new Rigidbody[0];
        if (armored)
        {
            zombie.helmet = Body(Sounding(Obj("Helmet", head, 0, 0.4f)), true);
            zombie.staticArmor = Obj("StaticArmor", root);
            zombie.armor = new Rigidbody[] { Body(Obj("ArmorPiece1", root, -0.3f), true), Body(Obj("ArmorPiece2", root, 0.3f), true) };
        }
        return root;
    }

    private static void MainMenuScene()
    {
        // Both scenes put the camera at z -10, behind the z = 0 plane that Obj places every object
        // on.
        Camera camera = Add<Camera>(Obj("Main Camera"));
        camera.transform.position = new Vector3(0, 0, -10);
        Add<SetStartScreenResolution>(camera.gameObject);
        Add<MacMouseTouchable>(camera.gameObject);
        Add<SoundManager>(Obj("SoundManager"));
        Add<UIManager>(Obj("UIManager"));
        Add<AdController>(Obj("AdController"));
        Add<FlurryLoad>(Obj("FlurryLoad"));
        Add<OpenFeintController>(Obj("OpenFeintController"));
        Add<GRGameCenter>(Obj("GRGameCenter"));
        Add<OnlyOneInstance>(Obj("OnlyOneInstance"));
        // Reads Engine.prefabs["Loading"], so Prefabs must have registered that entry before this
        // scene is built.
        Add<PrefabPreloads>(Obj("PrefabPreloads")).preloads = new GameObject[] { Engine.prefabs["Loading"] };
        MainMenuLoadBackground loadBackground = Add<MainMenuLoadBackground>(Obj("MenuBackgroundLoader"));
        loadBackground.largeBackground = "MenuBackground";
        // The small-screen name uses the _small/ key that Prefab registered next to the plain one.
        loadBackground.smallBackground = "_small/MenuBackground";
        GameObject menuObject = Sounding(Obj("MainMenu"));
        // The audio source exists because Sounding added one on the line above.
        menuObject.audio.loop = true;
        MainMenu menu = Add<MainMenu>(menuObject);
        menu.themeBackground = Obj("ThemeBackground");
        Add<Renderer>(menu.themeBackground);
        menu.buttonPressSound = Sounding(Obj("ButtonSound"));
        menu.starsPrefab = Engine.prefabs["Stars"];

        menu.mainPanel = Obj("Main");
        GameObject main = menu.mainPanel;
        Add<IncreaseSizeForSmallScreen>(Button<UIButton>("Play", main, menu, "ShowThemeSelect").gameObject);
        // Engine.Find looks the button up by name right after it was created, and gives it a
        // downward offset of 0.5.
        Add<AdjustPositionFreeVersion>(Engine.Find("Play")).posOffset = new Vector3(0, -0.5f, 0);
        Button<UIButton>("StoreButton", main, menu, "ShowStore", 0, -2);
        menu.soundSetting = Button<UIStateToggleBtn>("Sound", main, menu, "UpdateSoundSetting", -6, -8);
        Button<UIButton>("MoreGames", main, menu, "ShowMoreGames", 6, -8);
        Button<UIButton>("Twitter", main, menu, "ShowTwitter", 8, -8);
        Button<UIButton>("Facebook", main, menu, "ShowFacebook", 10, -8);
        Add<OpenFeintButton>(Button<UIButton>("OpenFeint", main, menu, "OpenFeint", -8, -8).gameObject);
        Add<GameCenterButton>(Button<UIButton>("GameCenter", main, menu, "GameCenter", -10, -8).gameObject);
        Add<FreeOrPaid>(Button<UIButton>("Deluxe", main, menu, "GetDeluxeVersion", 0, -4).gameObject);
        // Built by hand because the button's target, QuitButton, lives on the same object. The
        // UIButton is added first, and the QuitButton added inside the assignment becomes its
        // target; the next line fetches the button again to set the method name.
        GameObject quit = Obj("Quit", main, 12, 8, 13);
        Add<UIButton>(quit).scriptWithMethodToInvoke = Add<QuitButton>(quit);
        quit.GetComponent<UIButton>().methodToInvoke = "QuitApp";
        Add<MoveObjectByPlatform>(Obj("Title", main, 0, 6)).androidOffset = new Vector3(0, 0.5f, 0);
        Add<LoadPlatformPrefab>(Obj("Logo", main, -10, 6)).android = "AndroidLogo";
        // Marker objects for the platform and version scripts. Those with a flag set here differ
        // from the ones left at the script's own defaults.
        Add<DeviceSpecific>(Obj("NotOnAndroid", main)).android = false;
        Add<DeviceSpecific>(Obj("NoAdsBadge", main)).destroyIfAds = true;
        Add<DeviceSpecific>(Obj("DeviceBadge", main));
        Add<AvailableDeviceType>(Obj("AllStarBadge", main)).deleteWithNoAllStar = true;
        Add<AvailableDeviceType>(Obj("AndroidBadge", main));
        Add<MobileOrMac>(Obj("MacOnly", main)).isMobile = false;
        Add<MobileOrMac>(Obj("MobileOnly", main));
        Add<FreeOrPaid>(Obj("PaidOnly", main)).isFree = false;
        Add<IPhoneOrIPad>(Obj("IPhoneOrIPadOnly", main));
        Add<DeactivateOnAwake>(Obj("DeactivateOnAwake", main));

        menu.themeSelectPanel = Obj("ThemeSelect");
        GameObject themes = menu.themeSelectPanel;
        ChapterSelectControl chapters = Add<ChapterSelectControl>(themes);
        Button<UIButton>("ThemeBack", themes, menu, "ShowMainMenu", -12, -8);
        GameObject[] chapterObjects = new GameObject[3];
        ChapterSelectButton[] tabs = new ChapterSelectButton[3];
        // For c = 1 to 3, the tab sits at x = -6 + 4c, which gives -2, 2 and 6 at y 8, and calls
        // SetChapter1 to SetChapter3 on the ChapterSelectControl.
        for (int c = 1; c <= 3; c++)
        {
            tabs[c - 1] = Add<ChapterSelectButton>(Button<UIButton>("Chapter" + c + "Tab", themes, chapters, "SetChapter" + c, -6 + 4 * c, 8).gameObject);
            GameObject chapter = chapterObjects[c - 1] = Obj("Chapter" + c, themes);
            string chapterString = c == 1 ? "" : "" + c;
            for (int t = 1; t <= 4; t++)
            {
                // Chapter 1 names have no suffix. For example, theme 2 in chapter 3 is
                // Theme2Chapter3 and calls SetTheme2Chapter3AndPanel, and its chapterString is 3;
                // in chapter 1 it is empty.
                string name = "Theme" + t + (c == 1 ? "" : "Chapter" + c);
                ThemeButton theme = Add<ThemeButton>(Button<UIButton>(name, chapter, menu, "SetTheme" + t + (c == 1 ? "" : "Chapter" + c) + "AndPanel", -9 + 6 * t, 0).gameObject);
                theme.themeName = "theme_" + t;
                theme.chapterString = chapterString;
                // The four themes sit at x -3, 3, 9 and 15 and need 0, 30, 60 and 90 stars to
                // unlock.
                theme.starUnlockCount = 30 * (t - 1);
                theme.totalScore = Text(name + "Score", theme.gameObject, "", 0, -1);
                theme.totalStars = Text(name + "Stars", theme.gameObject, "", 0, -2);
                // The star object shares the stars text's position of (0, -2) and is given that
                // text as its numbers.
                GameObject starObject = Obj(name + "Star", theme.gameObject, 0, -2);
                theme.star = Add<ThemeStarPosition>(starObject);
                theme.star.numbers = theme.totalStars;
                theme.star.sprite = Add<PackedSprite>(starObject);
            }
        }
        // Index 1 is chapter 2 and index 2 is chapter 3; the badges sit 6 units above the
        // chapter's origin.
        Add<Chapter2Free>(Obj("Chapter2FreeBadge", chapterObjects[1], 0, 6));
        Add<FreeVersionChapter3Lock>(Obj("Chapter3Lock", chapterObjects[2], 0, 6));
        chapters.chapter1 = chapterObjects[0];
        chapters.chapter2 = chapterObjects[1];
        chapters.chapter3 = chapterObjects[2];
        chapters.chapter1Tab = tabs[0];
        chapters.chapter2Tab = tabs[1];
        chapters.chapter3Tab = tabs[2];

        menu.levelSelectPanel = Obj("LevelSelect");
        GameObject levels = menu.levelSelectPanel;
        menu.levelSelectLeft = Button<UIButton>("LevelLeft", levels, menu, "SetPreviousLevelPanel", -13, 0).gameObject;
        menu.levelSelectRight = Button<UIButton>("LevelRight", levels, menu, "SetNextLevelPanel", 13, 0).gameObject;
        Button<UIButton>("LevelBack", levels, menu, "ShowThemeSelect", -12, -8);
        menu.pageDisplay = new PackedSprite[3];
        GameObject[] panels = new GameObject[3];
        // Three panels of 20 level buttons in a 5-column grid. x = -9 + 4.5 × (i % 5) and y = 6 -
        // 4 × (i / 5). For example, p = 1 and i = 7 give index 27, the button Level28, at (0, 2).
        // The page sprites sit at x -1, 0 and 1.
        for (int p = 0; p < 3; p++)
        {
            menu.pageDisplay[p] = Add<PackedSprite>(Obj("Page" + (p + 1), levels, p - 1, -8));
            panels[p] = Obj("Levels" + (p + 1), levels);
            Add<LevelSelectManager>(panels[p]);
            for (int i = 0; i < 20; i++)
            {
                int index = p * 20 + i;
                GameObject level = Obj("Level" + (index + 1), panels[p], -9 + 4.5f * (i % 5), 6 - 4 * (i / 5), 13);
                // Level buttons get no target or method here; LevelButton receives the zero-based
                // index, and the visible number is one higher.
                Add<UIButton>(level);
                Add<LevelButton>(level).levelIndex = index;
                Text("Level" + (index + 1) + "Number", level, "" + (index + 1));
            }
        }
        menu.panelLevels1 = panels[0];
        menu.panelLevels2 = panels[1];
        menu.panelLevels3 = panels[2];

        menu.storePanel = Obj("Store");
        GameObject store = menu.storePanel;
        GameObject pleaseWait = Obj("PleaseWait", store);
        Text("PleaseWaitText", pleaseWait, "Please wait...");
        Add<StoreBackground>(store).pleaseWaitBackground = pleaseWait;
        StoreController storeController = Add<StoreController>(store);
        storeController.pleaseWaitBackground = pleaseWait;
        // The Find succeeds because the main panel created StoreButton earlier in this method.
        storeController.storeButton = Engine.Find("StoreButton");
        storeController.airStrikeRemaining = Text("AirStrikeCount", store, "", 0, 6);
        Add<AirStrikeCount>(storeController.airStrikeRemaining.gameObject);
        // The packs go at x -9, -3, 3 and 9 and call Buy5AirStrikes through Buy100AirStrikes on
        // the StoreController.
        int[] packs = { 5, 10, 50, 100 };
        for (int i = 0; i < packs.Length; i++)
        {
            Button<UIButton>("Buy" + packs[i], store, storeController, "Buy" + packs[i] + "AirStrikes", -9 + 6 * i, 0);
        }
        Button<UIButton>("Offers", store, storeController, "ShowOffers", 0, -4);
        Button<UIButton>("StoreBack", store, menu, "BackButtonFromStore", -12, -8);
    }

    /// <summary>
    /// Four walls on layer 8 at ±15.5 and ±10.5 enclose a 30 by 20 area, and the touch trigger on
    /// layer 12 covers that same area. The ProjectileManager sits at the origin, so its ShootPoint
    /// and ArmJoint positions are also world positions.
    /// </summary>
    private static void LevelScene()
    {
        Camera camera = Add<Camera>(Obj("Main Camera"));
        camera.transform.position = new Vector3(0, 0, -10);
        Level level = Add<Level>(Obj("Level"));
        GameObject background = Obj("LevelBackground");
        Add<Renderer>(background).material.color = new Color(0.3f, 0.3f, 0.3f);
        Add<LevelBackground>(background);
        GameObject walls = Obj("Walls");
        ScaleLevelBackground scale = Add<ScaleLevelBackground>(walls);
        scale.leftObject = Obj("WallLeft", walls, -15.5f, 0, 8).transform;
        scale.rightObject = Obj("WallRight", walls, 15.5f, 0, 8).transform;
        scale.topObject = Obj("WallTop", walls, 0, 10.5f, 8).transform;
        scale.bottomObject = Obj("WallBottom", walls, 0, -10.5f, 8).transform;
        Box(scale.leftObject.gameObject, 1, 22);
        Box(scale.rightObject.gameObject, 1, 22);
        Box(scale.topObject.gameObject, 32, 1);
        Box(scale.bottomObject.gameObject, 32, 1);
        Box(Obj("TouchArea", null, 0, 0, 12), 30, 20, true);

        GameObject manager = Sounding(Obj("ProjectileManager"));
        ProjectileManager projectiles = Add<ProjectileManager>(manager);
        projectiles.shootPoint = Obj("ShootPoint", manager, -12, -7).transform;
        projectiles.armJoint = Obj("ArmJoint", manager, -12.5f, -7.5f).transform;
        projectiles.playerArm = Add<PackedSprite>(Obj("Arm", projectiles.armJoint.gameObject, 0.5f, 0));
        GameObject reticle = Obj("Reticle");
        Add<Renderer>(reticle);
        projectiles.reticule = Add<Reticle>(reticle);
        Add<BulletStartPos>(Obj("BulletStartPos", null, -14, 9));
        GameObject score = Obj("ScoreManager");
        Add<ScoreManager>(score).scoreText = Text("Score", score, "0", 12, 9);
        ZombieManager zombies = Add<ZombieManager>(Obj("ZombieManager"));
        // Two groan sources are made children of the ZombieManager.
        zombies.zombieSounds = new GameObject[] { Sounding(Obj("Groan1", zombies.gameObject)), Sounding(Obj("Groan2", zombies.gameObject)) };
        GameObject airStrike = Obj("AirStrike");
        AirStrike strike = Add<AirStrike>(airStrike);
        strike.point1 = Obj("Point1", airStrike, -12, 8).transform;
        strike.point2 = Obj("Point2", airStrike, 6, 8).transform;
        // The air-strike button calls UseAirStrike on this scene's Level.
        GameObject button = Button<UIButton>("AirStrikeButton", null, level, "UseAirStrike", 13, -9).gameObject;
        // Box returns the collider, which is on the button itself, so this moves the button to z
        // -1. x and y stay at 13 and -9.
        Box(button, 2, 1.5f, true).transform.position = new Vector3(13, -9, -1);
        Add<AirStrikeCount>(Text("AirStrikeCount", button, "").gameObject);
        Add<UIManager>(Obj("UIManager"));
        Add<SoundManager>(Obj("SoundManager"));
    }
}
