using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The game's scenes as the engine host builds them: only the objects the code finds by name and
// the references its jobs read, with blank art.
public static class Scenes
{
    public const string FrontEnd = "starlightFE";
    public const string Battle = "starlightBattle";
    public const string SpaceDock = "starlightSpaceDock";

    public static void Register()
    {
        Engine.RegisterScene(FrontEnd, BuildFrontEnd);
        Engine.RegisterScene(Battle, BuildBattle);
        Engine.RegisterScene(SpaceDock, BuildSpaceDock);
    }

    static void BuildFrontEnd()
    {
        var game = new GameObject("MGR_Game_Test");
        var gameS = game.AddComponent<MGR_GameS>();
        gameS.revText = "Rev";
        gameS.newSaveVersion = 1f;
        gameS.debugMode = false;
        Fill(gameS, ("typeShipRight", 6), ("typeShipLeft", 6), ("shipIDRight", 6), ("shipIDLeft", 6), ("colorPlanets", 10));
        var audio = game.AddComponent<audioControl>();
        // The music plays on from scene to scene.
        var bgm = new GameObject("BGM") { tag = "BGM" };
        bgm.transform.parent = game.transform;
        audio.audioMusic = bgm.AddComponent<AudioSource>();
        // The tutorial canvas, like the options, news and notice canvases, lasts with the game and
        // serves every scene.
        var tutorial = Child(game, "Canvas_Tutorial").AddComponent<tutorialS>();
        tutorial.Canvas_Tutorial = audio.Canvas_Tutorial = tutorial.gameObject;
        Fill(tutorial, ("characterImage", 5));
        tutorial.gameObject.SetActive(false);
        Fill(audio, ("imageNewsUSF", 51), ("dispHDAssets", 2), ("dispSDAssets", 2));
        audio.Canvas_Options.SetActive(false);
        audio.Canvas_Notify.SetActive(false);
        Fill(game.AddComponent<skirmishS>());
        Fill(game.AddComponent<campaignEnemyS>());
        Fill(game.AddComponent<achievements>());
        game.AddComponent<tacticsSteam>();

        Fill(new GameObject("MGR_shipInformation").AddComponent<shipNames>(), ("shipSprite", (int)eShipID.sigmaSeven + 1));
        // The save is read before the menus start, as they show what it holds.
        Fill(new GameObject("SaveGame").AddComponent<persistantSave>());

        // The front-end menus: skirmish setup, the campaign screen and map, upgrades, the popup.
        var singleMission = new GameObject("Canvas_SingleMission").AddComponent<cSingleMission>();
        singleMission.gameObject.AddComponent<CanvasScaler>();
        Fill(singleMission,
            ("Button_ConfigRight", 3), ("rtShipButtonRt", 6), ("rtShipButtonLt", 6), ("ltShipButtonRt", 3), ("ltShipButtonLt", 3),
            ("ButtonRightShip", 6), ("ButtonLeftShip", 3), ("BGButtonRightShip", 6), ("BGButtonLeftShip", 3),
            ("imageRtFrame", 6), ("imageLtFrame", 3), ("USFShipText", 6), ("NANShipText", 3), ("USFShipNumber", 6),
            ("NANShipNumber", 3), ("configRightButton", 6), ("configLeftButton", 3), ("rightShip", 6), ("leftShip", 3),
            ("spriteShip", (int)eShipType.sigmaSeven + 1));
        var upgrades = new GameObject("Canvas_Upgrades").AddComponent<cUpgradeS>();
        upgrades.Canvas_SingleMission = singleMission.gameObject;
        Fill(upgrades, ("dispFocusedShipPips", 5), ("dispFocusedShipSpecs", 6), ("dispUpgradeMatrix", 14),
            ("dispFocusedUpgradeSpecs", 1), ("spriteUpgrade", 14));
        var ui = new GameObject("MGR_UI").AddComponent<MGR_UI>();
        ui.Canvas_Upgrades = upgrades.gameObject;
        Fill(ui, ("Button_Popup", 2), ("sceneLights", 2));
        Lights(ui);
        ui.Canvas_Popup.SetActive(false);
        ui.Canvas_PurchaseCPs.SetActive(false);
        ui.Canvas_CampaignScreen.SetActive(false);
        var campaign = new GameObject("MGR_CampaignUSF").AddComponent<MGR_CampaignS>();
        Fill(campaign, ("dispVictory", 3), ("dispVictoryFleet", 3), ("Button_MissionUSF", 51), ("Button_MissionNAN", 51),
            ("enemyShipImage", 5));
        for (int i = 0; i < 51; i++)
            campaign.Button_MissionUSF[i].transform.localPosition = new Vector3(100 * (i % 10), 80 * (i / 10), 0);
        var map = new GameObject("Canvas_CampaignUSF");
        map.AddComponent<RectTransform>().sizeDelta = new Vector2(Engine.screenWidth, Engine.screenHeight);
        map.AddComponent<touchMoveCanvas>().Canvas_CampaignUSF = map;

        // The front end's backdrop: a ship sailing on, with the camera travelling with it and
        // circling it.
        var ship = new GameObject("FE_Ship");
        ship.AddComponent<Renderer>();
        ship.AddComponent<FE_MoveTargetShipFwd>();
        ship.AddComponent<ExampleBehaviourScriptJ>();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 5, -20);
        camera.transform.parent = ship.transform;
        camera.AddComponent<FE_CameraOrbitaroundShip>().target = ship;
    }

    // The battle: the level and mission managers, the camera, the scene's dressing and spawn
    // points, and a ship prefab for every slot the level's prefab tables index.
    static void BuildBattle()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var orbit = camera.AddComponent<mouseOrbitS>();
        camera.AddComponent<touchShipTest>();
        camera.AddComponent<touchTestS>().mainCamera = camera;
        camera.AddComponent<pinchToZoom>();

        var music = new GameObject("MGR_Music");
        Fill(music.AddComponent<BGM_Holder>(), ("BGM", 10));
        new GameObject("antiMissile").AddComponent<antiMissileS>();

        var level = new GameObject("MGR_Level").AddComponent<MGR_LevelS>();
        level.mainCamera = camera;
        level.distantCamera = new GameObject("distantCamera");
        level.distantCamera.AddComponent<Camera>();
        level.distantCamera.AddComponent<Skybox>();
        level.initialCamPos = Point("initialCamPos", 16, 5, -10, -90);
        level.sun = new GameObject("sun");
        level.sun.AddComponent<Light>();
        level.asteroidObject = Prefab(Effect("asteroid", typeof(SphereCollider)));
        level.asteroidObject.tag = "Asteroid";
        level.sunValue = new float[] { 4, 3, 2, 2, 1.5f, 1, 0.8f, 0.6f, 0.5f, 0.4f };
        level.numAsteroids = new int[] { 0, 0, 1, 2, 2, 4, 4, 3, 2, 1 };
        level.USFPrefabs = new GameObject[8];
        level.NANPrefabs = new GameObject[9];
        for (int i = 0; i < level.USFPrefabs.Length; i++) level.USFPrefabs[i] = ShipPrefab("USF", i);
        for (int i = 0; i < level.NANPrefabs.Length; i++) level.NANPrefabs[i] = ShipPrefab("NAN", i);
        level.usfSpawnPts = Points("usfSpawnPt", 6, 8, 0, -90);
        level.nanSpawnPts = Points("nanSpawnPt", 6, -8, 0, 90);
        level.nanSpawnPtsA = Points("nanSpawnPtA", 6, -8, 2, 90);
        level.nanSpawnPtsB = Points("nanSpawnPtB", 6, -10, -2, 90);
        level.nanSpawnPtsC = Points("nanSpawnPtC", 6, -6, 4, 90);
        level.asteroidSpawnPts = Points("asteroidSpawnPt", 4, 0, -6, 0);
        level.ERJump = Prefab(Effect("ERJump"));
        level.ERJumpSmall = Prefab(Effect("ERJumpSmall"));
        level.audioER = Prefab(Effect("audioER", typeof(AudioSource)));
        Fill(level, ("rightImages", 8), ("leftImages", 9), ("usfShipNames", 6), ("nanShipNames", 6),
            ("usfShipName", 6), ("nanShipName", 6), ("usfShipNumber", 6), ("nanShipNumber", 6), ("ship", -1));
        level.levelShipsRight = new GameObject[6];
        level.levelShipsLeft = new GameObject[6];

        var ui = new GameObject("MGR_Mission_UI").AddComponent<MGR_MissionUI>();
        ui.mainCamera = camera;
        ui.markerPrefab = Prefab(Effect("shipMarker", typeof(markerStats)));
        ui.markerPrefab.tag = "shipMarker";
        ui.aegisPrefab = Prefab(Effect("aegis", typeof(droneS)));
        ui.protectorPrefab = Prefab(Effect("protector", typeof(droneS)));
        ui.alQuamPrefab = Prefab(Effect("alQuam", typeof(droneS)));
        foreach (var effect in new[] { "impactPrefab", "shieldImpactPrefab", "fireLoopPrefab", "explodePrefab", "stealthPrefab",
            "missileDoorsPrefab", "explosionSmallPrefab", "explosionBigPrefab" })
            typeof(MGR_MissionUI).GetField(effect).SetValue(ui, Prefab(Effect(effect, typeof(AudioSource))));
        var stats = new GameObject("Canvas_Stats").AddComponent<cStats>();
        Fill(stats, ("dispFocusedShipPips", 5), ("dispFocusedShipSpecs", 6), ("dispUpgradeMatrix", 14), ("spriteUpgrade", 14),
            ("currentFocusedShip", -1));
        ui.Canvas_Stats = stats.gameObject;
        // Hidden until a ship is tapped, so it is shown before its Start has found the mission UI.
        stats.MGR_Mission_UI = ui.gameObject;
        stats.gameObject.SetActive(false);
        var outcome = new GameObject("Canvas_Outcome").AddComponent<cOutcomeS>();
        Fill(outcome, ("imageRightPlayer", 6), ("imageLeftPlayer", 6), ("frameRightPlayer", 6), ("frameLeftPlayer", 6),
            ("text_ShipNameRightPlayer", 6), ("text_ShipNameLeftPlayer", 6), ("text_StatusRightPlayer", 6), ("text_StatusLeftPlayer", 6),
            ("text_CPsRightPlayer", 6), ("text_CPsLeftPlayer", 6));
        outcome.gameObject.SetActive(false);
        ui.Canvas_Outcome = outcome.gameObject;
        Fill(ui, ("sceneLights", 2), ("currentControlledShip", -1), ("currentFocusedShip", -1), ("drone", -1));
        Lights(ui);
        foreach (var hidden in new[] { ui.Canvas_InGame_Move, ui.Canvas_AreYouSure, ui.Canvas_Missile, ui.moveTarget, ui.radarRange })
            hidden.SetActive(false);
    }

    // The space dock: its manager and requisition canvas, the camera, the repair vehicle, and the
    // slips and the battle's ship prefab, from which the manager makes the save's fleet.
    static void BuildSpaceDock()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0.1f, -8);
        camera.AddComponent<mouseOrbitS>().canInteract = true;
        camera.AddComponent<touchShipTest_SD>();
        // touchTestS hands its over-interface flag to the camera's touchShipTest, which here only
        // holds it: waiting, it picks nothing.
        camera.AddComponent<touchShipTest>().waitHit = 1;
        camera.AddComponent<touchTestS>().mainCamera = camera;

        var mcv = new GameObject("MCV").AddComponent<MCVControl>();
        mcv.attachPt = Point("mcvAttachPt", -4, 3, 0, 0);
        mcv.transform.position = mcv.attachPt.transform.position;
        mcv.sparks = Child(mcv.gameObject, "sparks", typeof(ParticleEmitter));
        mcv.sparks.SetActive(false);

        var dock = new GameObject("MGR_SpaceDock").AddComponent<MGR_SpaceDockS>();
        dock.mainCamera = camera;
        dock.MCV = mcv.gameObject;
        var requisition = new GameObject("Canvas_RequisitionFleet").AddComponent<cRequisitionS>();
        Fill(requisition);
        dock.Canvas_RequisitionFleet = requisition.gameObject;
        dock.fireLoopPrefab = Prefab(Effect("fireLoop", typeof(AudioSource)));
        dock.shipPrefab = ShipPrefab("USF", 0);
        // Six slips in a row, four units apart.
        dock.slipPoints = Enumerable.Range(0, 6).Select(i => Point("slip" + i, 4 * i, 0, 0, 0)).ToArray();
        Fill(dock, ("sceneLights", 2), ("currentFocusedShip", -1));
        Lights(dock);
    }

    // A scene's two lights for the brightness slider: the key light at full intensity and a fill
    // light at half, which brightness leaves alone.
    static void Lights(Component manager)
    {
        manager.GetType().GetField("lightIntensityDefault").SetValue(manager, new[] { 1f, 0.5f });
        manager.GetType().GetField("excludedLight").SetValue(manager, new[] { false, true });
    }

    // A ship as the level's prefab tables hold it: its stats, movement with its three sounds, move
    // helper and collider, shield bubble, missiles and doors, thrusters, a turret with its shells,
    // hull parts to render, decal texts, a collider and a rigidbody.
    static GameObject ShipPrefab(string side, int slot)
    {
        var ship = new GameObject(side + "_ship" + slot) { tag = side };
        for (int i = 0; i < 3; i++) ship.AddComponent<AudioSource>();
        var stats = ship.AddComponent<shipStats>();
        stats.affiliation = side == "USF" ? eAffiliation.USF : eAffiliation.NAN;
        var move = ship.AddComponent<ShipMove>();
        var look = ship.AddComponent<shipRenderer>();
        ship.AddComponent<AI_Control>();
        ship.AddComponent<BoxCollider>().size = new Vector3(1, 0.5f, 2);
        move.parentRigidBody = ship.AddComponent<Rigidbody>();

        move.moveMaster = Child(ship, "moveMaster");
        move.moveEmit = Child(move.moveMaster, "moveEmit");
        move.moveTgt = Child(move.moveEmit, "moveTgt");
        move.mRenderer = Prefab(new GameObject("moveLine")).AddComponent<LineRenderer>();
        move.moveCollider = Child(ship, "moveCollider", typeof(BoxCollider));
        move.moveCollider.SetActive(false);
        move.shieldBubble = Child(ship, "shieldBubble", typeof(Renderer), typeof(shieldControl));
        move.missTitan = Missile("missTitan");
        move.missEMP = Missile("missEMP");
        move.missSpawnPt = Child(ship, "missSpawnPt");
        move.animObject = Child(ship, "missileDoors", typeof(Renderer), typeof(Animation), typeof(animationControllerS));
        move.animObject.GetComponent<Animation>().AddClip(new AnimationClip { length = 1 }, "doors");
        move.animObject.GetComponent<animationControllerS>().animObject = new[] { move.animObject };
        move.rearThrusters = new[] { Child(ship, "rearThruster", typeof(ParticleEmitter)) };
        move.fwdThrusters = new[] { Child(ship, "fwdThruster", typeof(ParticleEmitter)) };
        move.exp = Prefab(Effect("exp"));
        Fill(move);

        var turret = Child(ship, "turret").AddComponent<turretControl>();
        turret.turretBody = Child(turret.gameObject, "turretBody", typeof(Renderer));
        turret.gunCenter = Child(turret.turretBody, "gunCenter");
        turret.barrel = new[] { Child(turret.gunCenter, "barrel") };
        turret.laserEmit = Child(turret.gunCenter, "laserEmit");
        turret.laserTgt = Child(turret.gunCenter, "laserTgt");
        turret.projectile = new Rigidbody[4];
        for (int i = 0; i < 4; i++) turret.projectile[i] = Shell();
        turret.tRenderer = Prefab(new GameObject("targetLine")).AddComponent<LineRenderer>();
        turret.gun_minX = 0; // the guns reach from level up to gun_maxX
        Fill(turret);

        look.changeObjectsHull = new[] { Child(ship, "hull", typeof(Renderer)) };
        look.changeObjectsTurret = new[] { turret.turretBody };
        look.changeObjectsMissileDoors = new[] { move.animObject };
        look.changeObjectsInside = new[] { Child(ship, "inside", typeof(Renderer)) };
        Fill(look, ("changeObjectsHullB", 0));
        stats.fieryShipObj = Prefab(Effect("fire"));
        Fill(stats, ("fieryShip", -1), ("fireLoopObj", -1));

        Engine.MakePrefab(ship);
        return ship;
    }

    static Rigidbody Shell()
    {
        var shell = Prefab(Effect("shell", typeof(projectileHeartbeart)));
        shell.AddComponent<SphereCollider>().radius = 0.05f;
        return shell.AddComponent<Rigidbody>();
    }

    static Rigidbody Missile(string name)
    {
        var missile = Prefab(Effect(name, typeof(missileGuidance)));
        missile.AddComponent<SphereCollider>().radius = 0.1f;
        return missile.AddComponent<Rigidbody>();
    }

    static GameObject Child(GameObject parent, string name, params Type[] parts)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        foreach (var part in parts) child.AddComponent(part);
        return child;
    }

    // An effect or prop: a blank object with the parts it needs.
    static GameObject Effect(string name, params Type[] parts)
    {
        var effect = new GameObject(name);
        foreach (var part in parts) effect.AddComponent(part);
        return effect;
    }

    static GameObject Prefab(GameObject root)
    {
        Engine.MakePrefab(root);
        return root;
    }

    static GameObject Point(string name, float x, float y, float z, float yaw)
    {
        var point = new GameObject(name);
        point.transform.position = new Vector3(x, y, z);
        point.transform.rotation = Quaternion.Euler(0, yaw, 0);
        return point;
    }

    // Points in a row along z, three units apart.
    static GameObject[] Points(string name, int count, float x, float z, float yaw) =>
        Enumerable.Range(0, count).Select(i => Point(name + i, x, 0, z + 3 * i, yaw)).ToArray();

    // Fills a component's unassigned Inspector references as a scene would hold them: each
    // GameObject a blank object named after the field, with the engine components the code reads
    // from it; each array as long as given (else empty); each sprite, material or clip a blank.
    // A length of -1 leaves a field that the code itself sets, such as the ship under control.
    public static void Fill(Component component, params (string field, int length)[] lengths)
    {
        foreach (var f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // The managers (MGR_...) are found by name by the scripts themselves.
            if (f.Name.StartsWith("MGR_") || f.GetValue(component) is object value && !(value is UnityEngine.Object o && o == null)) continue;
            int length = lengths.FirstOrDefault(l => l.field == f.Name).length;
            if (length < 0) continue;
            if (f.FieldType.IsArray)
            {
                var array = Array.CreateInstance(f.FieldType.GetElementType(), length);
                for (int i = 0; i < length; i++) array.SetValue(Blank(f.FieldType.GetElementType(), f.Name + i, component), i);
                f.SetValue(component, array);
            }
            else if (f.FieldType == typeof(string)) f.SetValue(component, "");
            else f.SetValue(component, Blank(f.FieldType, f.Name, component));
        }
    }

    static object Blank(Type type, string name, Component owner)
    {
        if (type == typeof(GameObject))
        {
            var blank = new GameObject(name);
            blank.transform.parent = owner.transform;
            foreach (var part in new[] { typeof(RectTransform), typeof(Text), typeof(Image), typeof(Renderer), typeof(Light), typeof(Scrollbar),
                typeof(Toggle), typeof(CanvasScaler), typeof(AudioSource), typeof(TextMesh), typeof(ParticleEmitter) })
                blank.AddComponent(part);
            return blank;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}
