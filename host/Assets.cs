// The host plays the Unity player's part: the Resources placeholders the game loads, in their plainest form
// (no meshes, no art: blank sprites, materials and textures, clips with a length).
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using static Make;

public static class Assets
{
    /// <summary>
    /// Prefix for every sprite and cruiser texture path below. Each entry is appended as written,
    /// so "Ranks/A" is registered at "Prefabs/Maps/UI_maps/Ranks/A".
    /// </summary>
    const string UI_MAPS = "Prefabs/Maps/UI_maps/";

    /// <summary>
    /// Registration runs in this order: plain assets, then each weapon after its shell, then ships,
    /// the cruiser group, effects, interface and terrain. Each shell has to come first because
    /// Weapon takes the GameObject that Shell returns as an argument.
    /// </summary>
    public static void Register()
    {
        foreach (string s in new[] { "pit", "star-map", "silva", "scores-10", "scores-50", "scores-70", "scores-100", "scores-200",
            "state-wave-cleared", "awesome", "state-boom", "Ranks/A", "Ranks/B", "Ranks/C", "Ranks/D", "Ranks/S",
            "mission-marker", "mission-complete", "mission-locked", "Loadout/Weapons/laserUI", "Loadout/Weapons/weapon-laser",
            "Loadout/Weapons/pulseUI", "Loadout/Weapons/weapon-pulse", "Loadout/Weapons/arcUI", "Loadout/Weapons/weapon-arc",
            "Loadout/Weapons/beamUI", "Loadout/Weapons/weapon-beam", "Loadout/Weapons/loadout-center-ui", "Loadout/Weapons/loadout-sides-ui" })
            StandIn.Asset(UI_MAPS + s, new Sprite(s));
        // The two cruiser state images are 1×1 Texture2D objects, not sprites. The stage scene
        // shows its StateFail and StateSuccess titles through RawImage, which displays a texture.
        StandIn.Asset(UI_MAPS + "state-success-cruiser", new Texture2D(1, 1));
        StandIn.Asset(UI_MAPS + "state-fail-cruiser", new Texture2D(1, 1));
        // Paths are registered exactly as written, including the lowercase "materials" folder in
        // the last two entries. The material name is the text after the last slash, so
        // "Prefabs/Materials/Red" gives "Red".
        foreach (string m in new[] { "Prefabs/Materials/Red", "Prefabs/Materials/Pulse", "Prefabs/Materials/White", "Prefabs/Materials/Ochra",
            "Prefabs/materials/Green", "Prefabs/materials/BlackTransaparent" })
            StandIn.Asset(m, new Material(m.Substring(m.LastIndexOf('/') + 1)));
        StandIn.Asset("Prefabs/PostProfiles/Cartoon", ScriptableObject.CreateInstance<PostProcessingProfile>());
        StandIn.Asset("Prefabs/PostProfiles/CartoonDefeat", ScriptableObject.CreateInstance<PostProcessingProfile>());

        StandIn.Prefab("Prefabs/UI/Loading", () => Ui("Loading", null, typeof(Image), typeof(Loading)));
        // The Shell<Pulse> argument is evaluated before Weapon runs. The GameObject it returns is
        // captured by the weapon's factory and stored in Weapon.shell. The float is the edge of
        // the shell's cube collider, and only Beam passes true to get a BeamCharge child. Turret
        // reuses the Pulse component under its own TurretShell path.
        Weapon("Pulse", Shell<Pulse>("PulseShell", 0.3f, true), false);
        Weapon("Laser", Shell<Laser>("LaserShell", 0.3f, false), false);
        Weapon("Arc", Shell<Arc>("ArcShell", 2f, false), false);
        Weapon("Beam", Shell<Beam>("BeamShell", 0.6f, false), true);
        Weapon("Turret", Shell<Pulse>("TurretShell", 0.3f, true), false);

        Ships();
        Cruiser();
        Effects();
        Interface();
        Terrain();
    }

    /// <summary>
    /// Builds a shell root that carries T, a MeshRenderer with one "Shell" material, a
    /// non-kinematic Rigidbody and a trigger cube collider of edge size. For example, Arc's size 2
    /// gives a 2×2×2 box, and only Pulse and Turret ask for a trail.
    /// </summary>
    static GameObject Shell<T>(string name, float size, bool trail) where T : Shell
    {
        return StandIn.Prefab("Shells/" + name, () =>
        {
            GameObject g = Go(name, (Transform)null, typeof(T)).Renders("Shell").Body(false).Box(new Vector3(size, size, size));
            if (trail) g.Get<TrailRenderer>();
            // This is an exact type test: only T equal to Beam takes this branch, not a type
            // derived from it. The beam shell keeps its collider and renderer, but both start
            // disabled.
            if (typeof(T) == typeof(Beam))
            {
                g.GetComponent<BoxCollider>().enabled = false;
                g.GetComponent<MeshRenderer>().enabled = false;
            }
            return g;
        });
    }

    /// <summary>
    /// Builds a weapon root with the Weapon component, then adds children in this order:
    /// ShellPoint, then Feedback (whose ShowAndFade hides its renderer until play), then BeamCharge
    /// for beam weapons only.
    /// </summary>
    static void Weapon(string name, GameObject shell, bool beam)
    {
        StandIn.Prefab("Prefabs/Weapons/" + name, () =>
        {
            GameObject w = Go(name, (Transform)null, typeof(Weapon));
            w.Get<Weapon>().shell = shell;
            Go("ShellPoint", w);
            Go("Feedback", w).Renders("Feedback").Get<ShowAndFade>();
            if (beam) Go("BeamCharge", w);
            return w;
        });
    }

    /// <summary>
    /// Generic ship prefab: T on the root, hull and stroke materials, a kinematic Rigidbody, a
    /// 1.2×1×1.2 trigger box, and one child per weapon point name. With no names, as for
    /// Interseptor, WeaponPoints is an empty array rather than null.
    /// </summary>
    static GameObject Ship<T>(string path, string name, params string[] weaponPoints) where T : Ship
    {
        return StandIn.Prefab(path, () =>
        {
            GameObject g = Go(name, (Transform)null, typeof(T)).Renders("Hull", "Stroke").Body(true).Box(new Vector3(1.2f, 1f, 1.2f));
            g.Get<T>().WeaponPoints = Children(g, weaponPoints);
            return g;
        });
    }

    static void Ships()
    {
        // The hero prefab adds what the Base scene's copy of Hero() does not get: a Rigidbody with
        // drag 10, a MeshCollider, and a solid 1.2×1×1.2 BoxCollider that starts disabled.
        StandIn.Prefab(global::Ship.HERO_SHIP, () =>
        {
            GameObject h = Hero();
            h.With<Rigidbody>(r => r.drag = 10f).Get<MeshCollider>();
            h.Box(new Vector3(1.2f, 1f, 1.2f), false).GetComponent<BoxCollider>().enabled = false;
            return h;
        });

        // isInteruptable is set on the object StandIn.Prefab returns, after the call, not inside
        // the factory. The Turret rotation below, a half turn about y, is applied the same way.
        Ship<FighterI>(global::Ship.FIGHTER_I, "FighterI", "WeaponPoint").With<FighterI>(f => f.isInteruptable = true);
        Ship<Interseptor>(global::Ship.INTERSEPTOR, "Interseptor");
        Ship<Turret>(global::Ship.TURRET, "TurretBase", "WeaponPoint").transform.rotation = Quaternion.Euler(0, 180f, 0);
        Ship<PlateI>(global::Ship.PLATE_I, "PlateI", "WeaponPoint");

        // The blockade ship keeps its renderer on the Block child rather than the root, and has a
        // 2.4×1×2.4 trigger box, a kinematic body and speed 2. Its children are Block,
        // WeaponPoint, Frame, Lights and Base, then three walls, each moving toward (0, -1.5, 0).
        StandIn.Prefab(global::Ship.BLOCKADE_SHIP, () =>
        {
            GameObject g = Go("BlockShip", (Transform)null, typeof(BlockShip)).Body(true).Box(new Vector3(2.4f, 1f, 2.4f)).With<BlockShip>(b => b.speed = 2f);
            Go("Block", g).Renders("Block");
            g.Get<BlockShip>().WeaponPoints = Children(g, "WeaponPoint");
            Children(g, "Frame", "Lights", "Base");
            foreach (string wall in new[] { "WallLeft", "WallRight", "Roof" })
                Go(wall, g).With<MoveTo>(m => m.target = new Vector3(0, -1.5f, 0));
            return g;
        });

        StandIn.Prefab(global::Ship.FIGHTER_V, () =>
        {
            GameObject g = Go("FighterV", (Transform)null, typeof(FighterV)).Renders("Hull").Body(true).Box(new Vector3(4f, 1f, 3f));
            Transform[] plates = Children(g, "Plate0", "Plate1", "Plate2", "Plate3", "Plate4", "Plate5");
            for (int i = 0; i < plates.Length; i++)
            {
                // Plates sit one unit apart along x, from -2.5 at i = 0 to 2.5 at i = 5, all at z
                // = -1.5, and start inactive. They become the AddonPoints, and FighterV gets no
                // weapon points.
                plates[i].localPosition = new Vector3(-2.5f + i, 0, -1.5f);
                plates[i].gameObject.SetActive(false);
            }
            FighterV v = g.Get<FighterV>();
            v.AddonPoints = plates;
            v.speed = 1f;
            return g;
        });
    }

    static void Cruiser()
    {
        StandIn.Prefab(global::Ship.CRUISER_MODULE, () =>
        {
            // Unlike the ships, no Rigidbody is added here. The 10.1×1.1×1 trigger box is shifted
            // to local center (0, 2.25, 8).
            GameObject g = Go("CruiserModule", (Transform)null, typeof(CruiserModule)).Renders("Hull").Box(new Vector3(10.1f, 1.1f, 1f));
            g.GetComponent<BoxCollider>().center = new Vector3(0f, 2.25f, 8f);
            foreach (string shield in new[] { "CruiserBeamShield1", "CruiserBeamShield2" })
                Go(shield, g).At(0f, 3.2f, -1f).With<MoveTo>(m => m.target = new Vector3(0f, 0f, -1f));
            Go("Roof", g, typeof(AlphaBatchMat)).Renders("Roof", "Glass");
            // Both doors start at x = -4. Their MoveTo targets send DoorL to -5 and DoorR to -3,
            // one unit each way.
            Go("DoorL", g).At(-4f, 1.4f, 0f).With<MoveTo>(m => m.target = new Vector3(-5f, 1.4f, 0f));
            Go("DoorR", g).At(-4f, 1.4f, 0.5f).With<MoveTo>(m => m.target = new Vector3(-3f, 1.4f, 0.5f));
            Go("CruiserFront", g, typeof(AlphaBatchMat)).Renders("Hull").Off();
            Go("CruiserBack", g, typeof(AlphaBatchMat)).Renders("Hull").Off();
            for (int i = 1; i <= 2; i++)
            {
                // For i = 1 and 2, Beam1 and Beam2 sit at x = -3 and -2. Each is a plain Ship that
                // is immune, worth 100 scores and has its own WeaponPoint child. With runs the
                // lambda at once, so it sees this iteration's beam.
                GameObject beam = Go("Beam" + i, g, typeof(Ship)).At(-4f + i, 3.2f, -2f).Box(new Vector3(1.2f, 1f, 1.2f));
                beam.With<Ship>(s => { s.immune = true; s.scoresWorth = 100; s.WeaponPoints = Children(beam, "WeaponPoint"); });
            }
            // The first BeamDefence is named after the tag constant itself and the second is
            // BeamDefence2. Both carry that tag, sit at x = -1 and 1, and have 1×2×1 trigger
            // boxes.
            Go(CruiserModule.BEAM_DEF_TAG, g, typeof(BeamDefence)).Tagged(CruiserModule.BEAM_DEF_TAG).At(-1f, 1.4f, -3f).Box(new Vector3(1f, 2f, 1f));
            Go("BeamDefence2", g, typeof(BeamDefence)).Tagged(CruiserModule.BEAM_DEF_TAG).At(1f, 1.4f, -3f).Box(new Vector3(1f, 2f, 1f));
            Go("LandingPos", g).At(2f, 3.2f, 0f);
            Go("GarrettPoint", g).At(4f, 1.4f, 2f);
            CruiserModule module = g.Get<CruiserModule>();
            module.armorUIenabled = false;
            module.immune = true;
            module.armor = int.MaxValue;
            module.AddonPoints = new Transform[9];
            // Nine addon points are spaced 1/6 unit apart from x = -3.1667: i = 0 gives -3.1667, i
            // = 6 gives -2.1667, and i = 8 gives about -1.8333. This needs i / 6f to be float
            // division; an integer 6 would put i = 0 to 5 all at -3.1667.
            for (int i = 0; i < 9; i++) module.AddonPoints[i] = Go("AddonPoint" + i, g).At(-3.1667f + i / 6f, 3.2f, 0f).transform;
            return g;
        });

        StandIn.Prefab("Prefabs/Triggers/Direction", () =>
        {
            GameObject g = Go("Direction", (Transform)null, typeof(Direction)).Tagged("Direction").Renders("Arrow", "Glow").Box(new Vector3(1.5f, 3f, 1.5f));
            // Middle starts inactive. Its SeModel lists one Member whose particles field is the
            // Burst system created under it.
            GameObject middle = Go("Middle", g, typeof(SeModel)).Off();
            ParticleSystem burst = Go("Burst", middle, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            middle.Get<SeModel>().Members = new[] { new SeModel.Member { particles = burst } };
            for (int i = 1; i <= 2; i++)
            {
                GameObject sub = Go("Sub" + i, g).At(i == 1 ? -3f : 3f, 0f, 2f).Off();
                Go("PS", sub, typeof(ParticleSystem));
                Go("Light", sub, typeof(Light));
            }
            return g;
        });
        StandIn.Prefab("Prefabs/Triggers/DirectionAddon", () =>
        {
            GameObject g = Go("DirectionAddon", (Transform)null);
            for (int i = 0; i < 20; i++)
            {
                // Twenty addons fill a 5×4 grid. i % 5 gives x from -2 to 2, and integer division
                // i / 5 gives z from -2 to 1. For example, i = 7 lands at (0, 0, -1).
                GameObject addon = Go("Addon" + i, g).At(-2f + (i % 5), 0f, i / 5 - 2f);
                Go("PS", addon, typeof(ParticleSystem));
                Go("Light", addon, typeof(Light));
            }
            return g;
        });

        StandIn.Prefab(global::Ship.BOT, () =>
        {
            // The bot is tagged as an enemy and gets a solid 0.8×1.5×0.8 box. The Rigidbody added
            // next has drag 5, and its isKinematic is left untouched.
            GameObject g = Go("DefenderBot", (Transform)null, typeof(DefenceBot)).Tagged(global::Ship.ENEMY_TAG).Box(new Vector3(0.8f, 1.5f, 0.8f), false);
            g.With<Rigidbody>(r => r.drag = 5f);
            Go("Body", g, typeof(Animator), typeof(DefenceBotAnimationEvents));
            return g;
        });
        StandIn.Prefab(global::Ship.BOT_BROKEN, () =>
        {
            GameObject g = Go("DefenceBotBroken", (Transform)null);
            foreach (string part in new[] { "Head", "Body", "Legs" }) Go(part, g, typeof(Rigidbody));
            return g;
        });
        StandIn.Prefab(global::Ship.REWARD_BOT, () => Go("RewardBot", (Transform)null).Renders("Reward"));

        StandIn.Prefab("Prefabs/Characters/Garrett", () =>
        {
            GameObject g = Go("Garrett", (Transform)null, typeof(Animator), typeof(Garrett)).Tagged("Garrett").Box(new Vector3(0.6f, 1.8f, 0.6f)).Body(true);
            g.GetComponent<BoxCollider>().center = new Vector3(0f, -0.13f, 0f);
            // This ExplosionLight is a child with isDestroy turned off. The standalone
            // EXPLOSION_LIGHT prefab leaves that field at its default.
            Go("ExplosionLight", g, typeof(Light), typeof(ExplosionLight)).With<ExplosionLight>(e => e.isDestroy = false);
            Go("ArmLeft", g).Tagged("GLA");
            Go("ArmRight", g).Tagged("GRA");
            Pistol(g, "PistolLeft", "GLP", -0.2f);
            Pistol(g, "PistolRight", "GRP", 0.2f);
            Go("FootRight", g).Tagged(global::Garrett.GARRETT_RIGHT_FOOT).At(0.15f, -0.8f, 0f).Box(new Vector3(0.3f, 0.3f, 0.3f), false);
            return g;
        });
    }

    /// <summary>
    /// Adds one pistol under Garrett at (x, 0.5, 0.3), with x = -0.2 on the left and 0.2 on the
    /// right, tagged as given. Its Shell child is tagged RIGID_DAMAGE and has a LineRenderer and a
    /// solid unit box centered 0.5 ahead, both disabled. A Feedback child with ShowAndFade follows.
    /// </summary>
    static void Pistol(GameObject garrett, string name, string tag, float x)
    {
        GameObject p = Go(name, garrett, typeof(Pistol)).Tagged(tag).At(x, 0.5f, 0.3f);
        GameObject shell = Go("Shell", p, typeof(LineRenderer)).Tagged(global::Garrett.RIGID_DAMAGE).Box(Vector3.one, false);
        shell.GetComponent<BoxCollider>().center = new Vector3(0f, 0f, 0.5f);
        shell.GetComponent<BoxCollider>().enabled = false;
        shell.GetComponent<LineRenderer>().enabled = false;
        Go("Feedback", p).Renders("Feedback").Get<ShowAndFade>();
    }

    // The hero ship's parts as HeroShip looks them up: Body and Engine with two materials each, engines, field, three weapon points.
    public static GameObject Hero()
    {
        // No Rigidbody or collider is added here. The HERO_SHIP prefab adds them, while the Base
        // scene uses this object as built.
        GameObject h = Go("HeroShip", (Transform)null, typeof(HeroShip)).Tagged(HeroShip.TAG);
        Go("Body", h).Renders("BodyHull", "BodyStroke");
        Go("Engine", h).Renders("EngineHull", "EngineStroke");
        Go("PSEnginesLeft", h, typeof(ParticleSystem));
        Go("PSEnginesRight", h, typeof(ParticleSystem));
        Go("fieldFx", h).Off();
        // Order matters here. Index 0 is the center point at the origin, 1 the left at x = -0.5
        // and 2 the right at x = 0.5, and the Base scene flags only index 0 as the center
        // hardpoint.
        Transform[] points = Children(h, "WeaponCenter", "WeaponLeft", "WeaponRight");
        points[1].localPosition = new Vector3(-0.5f, 0, 0);
        points[2].localPosition = new Vector3(0.5f, 0, 0);
        h.Get<HeroShip>().WeaponPoints = points;
        return h;
    }

    static void Effects()
    {
        StandIn.Prefab(GameGraphics.PS_IMPACT, () => Go("PSImpact", (Transform)null, typeof(ParticleSystem)));
        StandIn.Prefab("Prefabs/Particles/Charge", () => Go("Charge", (Transform)null, typeof(ParticleSystem)));
        StandIn.Prefab(GameGraphics.PS_EXPLOSION, () =>
        {
            GameObject g = Go("PSExplosion", (Transform)null, typeof(ParticleSystem));
            Go("Fire", g, typeof(ParticleSystem));
            Go("Smoke", g, typeof(ParticleSystem));
            return g;
        });
        StandIn.Prefab(GameGraphics.EXPLOSION_LIGHT, () => Go("ExplosionLight", (Transform)null, typeof(Light), typeof(ExplosionLight)));
        StandIn.Prefab("Prefabs/Lights/GarrettSpotlight", () => Go("GarrettSpotlight", (Transform)null, typeof(Light)));

        StandIn.Prefab("Prefabs/Particles/PSArray", () =>
        {
            GameObject g = Go("PSArray", (Transform)null, typeof(PSArray)).Renders("Hull").Box(new Vector3(1.5f, 1f, 1.5f)).With<PSArray>(p => p.immune = true);
            for (int i = 1; i <= 4; i++)
                Go("PS" + i, g, typeof(ParticleSystem), typeof(PSToCollect)).With<PSToCollect>(p => p.collectLimit = 10);
            Go("Ship", g).Renders("Hull");
            return g;
        });

        // foreach gives each iteration its own c (C# 5 and later), so each factory builds the
        // collectible named for its own path.
        foreach (string c in new[] { "Restore", "Boom", "XP" })
            StandIn.Prefab("Prefabs/Collectibles/Collectible" + c, () => Go("Collectible" + c, (Transform)null, typeof(Collectible)).Renders("Collectible").Box(new Vector3(1f, 1f, 1f)));

        StandIn.Prefab("Prefabs/Typography/GetHimTypography", () => Go("GetHimTypography", (Transform)null, typeof(TextMesh)).Tagged("GetHim").With<TextMesh>(t => t.text = "GET HIM!"));
        StandIn.Prefab("Prefabs/Typography/LevelBadge", () => Go("LevelBadge", (Transform)null, typeof(LevelUpAnimation)));
        for (int i = 0; i < 10; i++)
        {
            // digit is copied inside the loop because the lambda closes over it. If the factory
            // runs after the loop, capturing i directly would share one variable, which is then
            // 10.
            string digit = i.ToString();
            StandIn.Prefab("Prefabs/Typography/" + digit, () => Go(digit, (Transform)null, typeof(TextMesh)).With<TextMesh>(t => t.text = digit));
        }
    }

    static void Interface()
    {
        StandIn.Prefab("Prefabs/UI/ShipArmorContainer", () =>
        {
            GameObject g = Ui("ShipArmorContainer", null, typeof(Image)).Tagged("ShipArmorUI");
            Ui("Armor", g, typeof(Image));
            return g;
        });
        StandIn.Prefab("Prefabs/UI/ProgressBar", () =>
        {
            GameObject g = Ui("ProgressBar", null, typeof(Image));
            Ui("Filler", g, typeof(Image));
            return g;
        });
        StandIn.Prefab("Prefabs/UI/MessageUI", () => Ui("MessageUI", null, typeof(Image), typeof(FadeAndSlide)));
        StandIn.Prefab("Prefabs/UI/WarningUI", () => Ui("WarningUI", null, typeof(Image)));
        StandIn.Prefab("Prefabs/UI/RamInd", () => Go("RamInd", (Transform)null).Renders("RamInd").With<AlphaPulseMat>(a => { }));
        StandIn.Prefab("Prefabs/UI/SpeedLane", () =>
        {
            GameObject g = Go("SpeedLane", (Transform)null, typeof(SpeedLane)).Renders("Lane").Box(new Vector3(2f, 2f, 3f));
            Go("Number", g, typeof(TextMesh));
            return g;
        });
    }

    static void Terrain()
    {
        for (int i = 1; i <= 3; i++)
        {
            // name is copied on each iteration for the same closure reason as the digits, giving
            // SilvaPatch1 to SilvaPatch3.
            string name = "SilvaPatch" + i;
            StandIn.Prefab("Prefabs/Terrain/Silva/" + name, () => Patch(name));
        }
        StandIn.Prefab(GameGraphics.TERRAIN_PATCH_SILVA_CAVE_1, () =>
        {
            // The cave patch adds the GroundTerrain tag and a GroundDefences list holding three
            // defence points. These are children of the patch at x = -4, 0 and 4, y = 3.66.
            GameObject g = Patch("SilvaCavePatch1").Tagged("GroundTerrain");
            GroundDefences d = g.Get<GroundDefences>();
            d.Defences = new System.Collections.Generic.List<GameObject>();
            for (int i = 0; i < 3; i++) d.Defences.Add(Go("DefencePoint" + i, g).At(-4f + 4f * i, 3.66f, 0f));
            return g;
        });
        StandIn.Prefab(GameGraphics.STAGE_TRIGGER, () => Go("StageTrigger", (Transform)null, typeof(TerrainTrigger)).Box(new Vector3(40f, 40f, 0.5f)));
        StandIn.Prefab("Prefabs/Triggers/TerrainGeneratorTrigger", () => Go("TerrainGeneratorTrigger", (Transform)null, typeof(TerrainGeneratorTrigger)).Box(new Vector3(40f, 40f, 0.5f)));
    }

    static GameObject Patch(string name)
    {
        // Each terrain patch has a 14×0.5×20 trigger box. No MeshFilter is added, so the
        // renderer's bounds are given directly: 14×1×20 about the local origin.
        GameObject g = Go(name, (Transform)null).Renders("Ground").Box(new Vector3(14f, 0.5f, 20f));
        g.GetComponent<MeshRenderer>().bounds = new Bounds(Vector3.zero, new Vector3(14f, 1f, 20f));
        return g;
    }
}
