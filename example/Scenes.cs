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

    public static void Register()
    {
        Engine.RegisterScene(FrontEnd, BuildFrontEnd);
    }

    static void BuildFrontEnd()
    {
        var game = new GameObject("MGR_Game_Test");
        var gameS = game.AddComponent<MGR_GameS>();
        gameS.revText = "Rev";
        gameS.newSaveVersion = 1f;
        Fill(gameS, ("typeShipRight", 6), ("typeShipLeft", 6), ("shipIDRight", 6), ("shipIDLeft", 6));
        Fill(game.AddComponent<skirmishS>());
        Fill(game.AddComponent<campaignEnemyS>());
        Fill(game.AddComponent<achievements>());
        game.AddComponent<tacticsSteam>();

        Fill(new GameObject("MGR_shipInformation").AddComponent<shipNames>(), ("shipSprite", (int)eShipID.sigmaSeven + 1));

        // The front-end menus: skirmish setup, the campaign screen and map, upgrades, the popup.
        var singleMission = new GameObject("Canvas_SingleMission").AddComponent<cSingleMission>();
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
        Fill(ui, ("Button_Popup", 2), ("sceneLights", 2), ("excludedLight", 2), ("lightIntensityDefault", 2));
        ui.Canvas_Popup.SetActive(false);
        ui.Canvas_PurchaseCPs.SetActive(false);
        var campaign = new GameObject("MGR_CampaignUSF").AddComponent<MGR_CampaignS>();
        Fill(campaign, ("dispVictory", 3), ("dispVictoryFleet", 3), ("Button_MissionUSF", 51), ("Button_MissionNAN", 51),
            ("enemyShipImage", 5));
        for (int i = 0; i < 51; i++)
            campaign.Button_MissionUSF[i].transform.localPosition = new Vector3(100 * (i % 10), 80 * (i / 10), 0);
        var map = new GameObject("Canvas_CampaignUSF");
        map.AddComponent<RectTransform>().sizeDelta = new Vector2(Engine.screenWidth, Engine.screenHeight);
        map.AddComponent<touchMoveCanvas>().Canvas_CampaignUSF = map;

        Fill(new GameObject("SaveGame").AddComponent<persistantSave>());

        // The front end's backdrop: a ship sailing on, with the camera circling it.
        var ship = new GameObject("FE_Ship");
        ship.AddComponent<Renderer>();
        ship.AddComponent<FE_MoveTargetShipFwd>();
        ship.AddComponent<ExampleBehaviourScriptJ>();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 5, -20);
        camera.AddComponent<FE_CameraOrbitaroundShip>().target = ship;
    }

    // Fills a component's unassigned Inspector references as a scene would hold them: each
    // GameObject a blank object named after the field, with the engine components the code reads
    // from it; each array as long as given (else empty); each sprite, material or clip a blank.
    public static void Fill(Component component, params (string field, int length)[] lengths)
    {
        foreach (var f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // The managers (MGR_...) are found by name by the scripts themselves.
            if (f.Name.StartsWith("MGR_") || f.GetValue(component) is object value && !(value is UnityEngine.Object o && o == null)) continue;
            int length = lengths.FirstOrDefault(l => l.field == f.Name).length;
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
            foreach (var part in new[] { typeof(RectTransform), typeof(Text), typeof(Image), typeof(Renderer), typeof(Light), typeof(Scrollbar), typeof(Toggle), typeof(CanvasScaler), typeof(AudioSource) })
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
