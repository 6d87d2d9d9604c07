// The host plays the Unity player's part: the three scenes, holding what the game's code looks up
// by name, tag, child index and component, panels that wake later left inactive.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using static Make;

public static class Scenes
{
    /// <summary>
    /// Each scene path is also the key its builder is registered under in Register.
    /// </summary>
    public const string BASE = "Assets/_Scenes/Base.unity";
    public const string STAR_MAP = "Assets/_Scenes/StarMap.unity";
    public const string STAGE = "Assets/_Scenes/WvzStage.unity";

    /// <summary>
    /// Clip length in seconds for each AudioSource on SharedSounds, in order; index 0 is 0.2 s.
    /// </summary>
    static readonly float[] SOUNDS = { 0.2f, 0.5f, 0.3f, 0.5f, 0.3f, 8f, 30f, 8f, 30f, 1f, 0.3f, 0.2f, 0.2f, 0.2f, 1f, 1f, 4f, 3f, 1f,
        0.5f, 0.2f, 0.2f, 5f, 1f, 1f, 0.2f, 0.2f, 0.5f, 1f, 1f, 2f, 0.1f, 1.5f, 2f, 2f, 1.5f, 1.5f };
    /// <summary>
    /// Indices into SOUNDS whose sources loop: 6 and 8 are the 30 s clips and 22 is the 5 s clip.
    /// </summary>
    static readonly int[] LOOPS = { 6, 8, 22 };

    public static void Register()
    {
        StandIn.RegisterScene(BASE, Base);
        StandIn.RegisterScene(STAR_MAP, StarMap);
        StandIn.RegisterScene(STAGE, Stage);
    }

    /// <summary>
    /// Every scene starts with the same root objects: SharedSounds, Memory, an EventSystem, a
    /// MainCamera with the scene's extra camera components, and a canvas tagged MainCanvas whose
    /// first child is BlackFade. The canvas is returned so the scene can build its UI under it.
    /// </summary>
    static GameObject Common(Vector3 cameraPosition, Quaternion cameraRotation, params Type[] cameraComponents)
    {
        GameObject sounds = Go("SharedSounds", (Transform)null, typeof(GameSound));
        for (int i = 0; i < SOUNDS.Length; i++)
        {
            AudioSource a = sounds.AddComponent<AudioSource>();
            // The sample count is seconds times the 44100 Hz rate, in mono and not streamed. For
            // example, 0.2 s gives 8820 samples and 30 s gives 1323000.
            a.clip = AudioClip.Create("Sound" + i, (int)(SOUNDS[i] * 44100), 1, 44100, false);
            a.loop = Array.IndexOf(LOOPS, i) >= 0;
        }
        Go("Memory", (Transform)null, typeof(Memory));
        Go("EventSystem", (Transform)null, typeof(EventSystem));
        GameObject camera = Go("MainCamera", (Transform)null, typeof(Camera)).Tagged("MainCamera");
        // The extra camera components are added after construction, in the order given.
        foreach (Type t in cameraComponents) camera.AddComponent(t);
        camera.transform.position = cameraPosition;
        camera.transform.rotation = cameraRotation;
        GameObject canvas = Ui("Canvas", null).Tagged("MainCanvas");
        Ui("BlackFade", canvas, typeof(Image), typeof(BlackFade));
        return canvas;
    }

    static void Base()
    {
        GameObject canvas = Common(GameGraphics.BASE_CAMERA_DEFAULT_POS, GameGraphics.BASE_CAMERA_DEFAULT_ROT, typeof(StageCamera));

        // The hero comes from Assets.Hero without the Rigidbody and colliders of the HERO_SHIP
        // prefab. It gets three animated legs, is marked as a ground object, and has its armor UI
        // turned off.
        GameObject hero = Assets.Hero();
        Go("LegRight", hero, typeof(Animator));
        Go("LegLeft", hero, typeof(Animator));
        Go("LegCenter", hero, typeof(Animator));
        hero.With<HeroShip>(h => { h.armorUIenabled = false; h.groundObject = true; });
        // The weapon points keep Hero's order (center, left, right), and the hardpoint loop pairs
        // index i with hardpoints[i].
        Transform[] points = hero.GetComponent<HeroShip>().WeaponPoints;

        Go("DustBelow", (Transform)null, typeof(ParticleSystem));
        Go("PointsAvailable", (Transform)null, typeof(TextMesh));
        Go("PointsLoaded", (Transform)null, typeof(TextMesh));
        Go("PointsAvailableText", (Transform)null, typeof(TextMesh)).With<TextMesh>(t => t.text = "POINTS AVAILABLE");
        Go("PointsLoadedText", (Transform)null, typeof(TextMesh)).With<TextMesh>(t => t.text = "POINTS LOADED");
        Go("LoadoutMisc", (Transform)null, typeof(LoadoutMisc));

        // StartGame starts inactive. ExitPaint below does too, and it carries nothing beyond Image
        // and Button.
        GameObject start = Button("StartGame", canvas, typeof(StartGame)).Off();
        Label("Text", start, "WVZ");
        Label("Text", Button("StartStage", canvas, typeof(StartStage)));
        Label("Text", Button("StarMap", canvas, typeof(StartMap)), "STAR MAP");
        Label("Text", Button("Paint", canvas, typeof(PaintUI)), "PAINT");
        Label("Text", Button("ExitPaint", canvas).Off(), "DONE");

        string[] hardpoints = { "HardpointCenter", "HardpointLeft", "HardpointRight" };
        for (int i = 0; i < 3; i++)
        {
            // Each hardpoint button gets the hero weapon point with its own index, and only index
            // 0 is flagged as center.
            Transform point = points[i];
            bool center = i == 0;
            GameObject h = Button(hardpoints[i], canvas, typeof(HardpointUI)).With<HardpointUI>(u => { u.pos = point; u.isCenter = center; });
            Ui("Icon", h, typeof(Image));
        }

        Ui("Bar", Ui("LevelBar", canvas), typeof(Image));
        GameObject level = Ui("Level", canvas, typeof(LevelBadge));
        Label("Number", level);
        // Under Level, the Number label is child 0, and the images level-1 to level-7 follow at
        // indices 1 to 7.
        for (int i = 1; i <= 7; i++) Ui("level-" + i, level, typeof(Image));

        Value(canvas, "ArmorValue", "ArmorPlus", "ArmorMinus", "Armor");
        Value(canvas, "FireRateValue", "RatePlus", "RateMinus", "FireRate");
        Ui("Tabs", canvas);
        // The paint panels point at the hero's Body and Engine children, found by name. Only the
        // Body panel has isBody set.
        Paint(canvas, "PaintUIBody", hero.transform.Find("Body"), true);
        Paint(canvas, "PaintUIStroke", hero.transform.Find("Engine"), false);

        // The weapon chooser starts inactive. Its children are BG, Content, Headline, NextWeapon,
        // PrevWeapon, Done and Close, in that order, and Close's CloseModal refers back to this
        // modal.
        GameObject modal = Ui("WeaponChoice", canvas, typeof(ModalWindow), typeof(CanvasCascade)).Off();
        Ui("BG", modal, typeof(Image));
        GameObject content = Button("Content", modal, typeof(PlusMinus));
        Ui("WeaponIcon", content, typeof(Image));
        Label("WeaponCost", content);
        Label("WeaponName", content);
        Label("WeaponStats", content);
        Label("Headline", modal);
        Label("Text", Button("NextWeapon", modal, typeof(PlusMinus)), ">");
        // Only PrevWeapon sets direction to -1; NextWeapon keeps the component's default.
        Label("Text", Button("PrevWeapon", modal, typeof(PlusMinus)).With<PlusMinus>(p => p.direction = -1), "<");
        GameObject done = Button("Done", modal);
        Ui("Frame", done, typeof(Image));
        Label("Text", done, "MOUNT");
        Button("Close", modal, typeof(CloseModal)).With<CloseModal>(c => c.modal = modal);
    }

    /// <summary>
    /// Builds one stat row: a plus button with the default direction, a minus button with direction
    /// -1, then a child holding the Value label.
    /// </summary>
    static void Value(GameObject canvas, string container, string plus, string minus, string value)
    {
        GameObject c = Ui(container, canvas);
        Label("Text", Button(plus, c, typeof(PlusMinus)), "+");
        Label("Text", Button(minus, c, typeof(PlusMinus)).With<PlusMinus>(p => p.direction = -1), "-");
        Label("Value", Ui(value, c));
    }

    static void Paint(GameObject canvas, string name, Transform reference, bool body)
    {
        GameObject p = Ui(name, canvas, typeof(PaintUIScript)).With<PaintUIScript>(s => { s.pointReference = reference; s.isBody = body; });
        Button("Color", p);
    }

    static void StarMap()
    {
        // The star map camera sits 2.5 units up, pitched 80 degrees down.
        GameObject canvas = Common(new Vector3(0, 2.5f, 0), Quaternion.Euler(80, 0, 0), typeof(StarMapCamera));
        GameObject info = Button("SilvaInfo", canvas).Tagged("PlanetInfo");
        Label("PlanetName", info);
        Label("BossName", info);
        // The planet gets a 2×2×2 trigger box at (1, 0, 2). Its endStage of 5 matches the five
        // stage buttons built below, and its info field links to the PlanetInfo panel.
        Go("Silva", (Transform)null, typeof(ZoomToPlanet)).Box(new Vector3(2f, 2f, 2f)).At(1f, 0f, 2f)
            .With<ZoomToPlanet>(z => { z.Name = "Silva"; z.endStage = 5; z.bossName = "FighterV"; z.info = info; });
        Button("ZoomOutPane", canvas);
        Label("Text", Button("ExitMap", canvas, typeof(CloseMap)), "EXIT");

        GameObject missions = Ui("Missions", canvas, typeof(Missions)).Tagged("Missions");
        GameObject stages = Ui("Stages", missions), markers = Ui("Markers", missions);
        // Stages 1 to 5 each get a button under Stages with StartStageFromMap and Tween plus six
        // children in a fixed order. Each also gets a matching Marker under Markers with the same
        // two components.
        for (int i = 1; i <= 5; i++)
        {
            GameObject stage = Button("Stage" + i, stages, typeof(StartStageFromMap), typeof(Tween));
            Label("StageName", stage);
            Label("StageSub", stage);
            Ui("Locked", stage, typeof(Image));
            Label("Rating", stage);
            Ui("Active", stage, typeof(Image));
            Ui("RatingBG", stage, typeof(Image));
            Ui("Marker" + i, markers, typeof(Image), typeof(StartStageFromMap), typeof(Tween));
        }
    }

    static void Stage()
    {
        // The stage camera adds PostProcessingBehaviour, and the Sun light is tagged MainLight
        // with intensity GameGraphics.MAIN_LIGHT_I.
        GameObject canvas = Common(GameGraphics.STAGE_CAMERA_DEFAULT_POS, GameGraphics.STAGE_CAMERA_DEFAULT_ROT, typeof(StageCamera), typeof(PostProcessingBehaviour));
        GameObject lights = Go("MainLights", (Transform)null, typeof(MainLightsDeem));
        Go("Sun", lights, typeof(Light)).Tagged("MainLight").With<Light>(l => l.intensity = GameGraphics.MAIN_LIGHT_I);
        Go("Fill", lights, typeof(Light));

        Ui("shipControl", canvas, typeof(Image), typeof(ControlShipButton));
        GameObject top = Ui("TopPanel", canvas);
        Ui("Grav", top, typeof(Image));
        Label("Value", Ui("Armor", top));
        Ui("Level", top, typeof(Image));
        Label("StageProgressText", top);
        // The exit button here and the failure screen's ReturnToBase both set resetXP. The success
        // screen's button keeps the default.
        Label("Text", Button("ExitStage", top, typeof(ReturnToBase)).With<ReturnToBase>(r => r.resetXP = true), "EXIT");
        Ui("ArmorBar", top, typeof(Image)).Tagged("heroShipArmor");
        Ui("LevelBar", top, typeof(Image)).Tagged("HeroShipLevel");
        GameObject grav = Ui("GravUI", top).Tagged("GravUI");
        for (int i = 0; i < 3; i++) Ui("Grav" + i, grav, typeof(Image));
        Ui("StageProgress", top, typeof(Image)).Tagged("StageProgress");
        Label("Scores", top, "0").Tagged("Scores");
        Label("HiScores", top).Tagged("highScores");

        // These overlays and both Garrett controls start inactive. The strafe control differs from
        // the fire control only by strafeMode.
        Ui("Damage", canvas, typeof(Image)).Off();
        Label("LanesCounter", canvas).Off();
        Ui("GarrettFire", canvas, typeof(Image), typeof(ControlGarrettButton)).Off();
        Ui("GarrettStrafe", canvas, typeof(Image), typeof(ControlGarrettButton)).Off().With<ControlGarrettButton>(c => c.strafeMode = true);
        Label("Text", Button("Pause", canvas, typeof(PauseStage)), "PAUSE");

        // The fail and success screens start inactive. Each Title is a RawImage with a Tween, and
        // the success screen's Rank and HiScore also start hidden.
        GameObject fail = Ui("StateFail", canvas, typeof(Image)).Off();
        Ui("Title", fail, typeof(RawImage), typeof(Tween));
        Label("Text", Button("ReturnToBase", fail, typeof(ReturnToBase)).With<ReturnToBase>(r => r.resetXP = true), "BASE");
        GameObject success = Ui("StateSuccess", canvas, typeof(Image), typeof(StageStats)).Off();
        Ui("Title", success, typeof(RawImage), typeof(Tween));
        Ui("Rank", success, typeof(Image), typeof(Tween)).Off();
        Label("Stats", success);
        Label("Text", Ui("HiScore", success, typeof(Tween)).Off(), "NEW HI SCORE");
        Ui("hero", success, typeof(Image));
        Label("Text", Button("ReturnToBase", success, typeof(ReturnToBase)), "BASE");

        // One GameStage object carries the squad, all five wave components, the terrain, the
        // resurrection UI and the game events, and is tagged GameStage.
        Go("GameStage", (Transform)null, typeof(GameStage), typeof(Squad), typeof(RushWave), typeof(TacticalWave), typeof(BlockadeWave),
            typeof(CruiserWave), typeof(ChasingWave), typeof(StageTerrain), typeof(ResurrectionUI), typeof(GameEvents)).Tagged("GameStage");

        // Remover is a 60×60×2 trigger at z = -40. The three ShellRemovers close the top at z = 30
        // and the sides at x = ±14.
        Go("Remover", (Transform)null, typeof(Remover)).Box(new Vector3(60f, 60f, 2f)).At(0f, 0f, -40f);
        Go("ShellRemoverTop", (Transform)null, typeof(ShellRemover)).Box(new Vector3(60f, 60f, 2f)).At(0f, 0f, 30f);
        Go("ShellRemoverLeft", (Transform)null, typeof(ShellRemover)).Box(new Vector3(2f, 60f, 80f)).At(-14f, 0f, 0f);
        Go("ShellRemoverRight", (Transform)null, typeof(ShellRemover)).Box(new Vector3(2f, 60f, 80f)).At(14f, 0f, 0f);
    }
}
