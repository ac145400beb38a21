using System.Linq;
using UnityEngine;
using Xunit;

// Jobs: the battle, from the fleets set in the front end to the outcome.
public class BattleTests : Game
{
    MGR_LevelS Level => Get<MGR_LevelS>("MGR_Level");
    MGR_MissionUI Mission => Get<MGR_MissionUI>("MGR_Mission_UI");
    GameObject Usf(int slot) => Level.levelShipsRight[slot];
    GameObject Nan(int slot) => Level.levelShipsLeft[slot];

    // The front end's fleet setup for a skirmish, player 1 human on the USF side, then the battle
    // with its intro run through.
    void StartBattle(int[] usfIds, int[] nanIds, int introFrames = 200)
    {
        for (int i = 0; i < usfIds.Length; i++)
            Run($"call MGR_Game_Test MGR_GameS writeShiptoArray USF {i} {(int)Get<shipNames>("MGR_shipInformation").shipType[usfIds[i]]} {usfIds[i]}");
        for (int i = 0; i < nanIds.Length; i++)
            Run($"call MGR_Game_Test MGR_GameS writeShiptoArray NAN {i} {(int)Get<shipNames>("MGR_shipInformation").shipType[nanIds[i]]} {nanIds[i]}");
        Run("call MGR_Game_Test MGR_GameS writeVars 1 0 2 false Arena", "scene starlightBattle", $"frames {introFrames}");
    }

    [Fact]
    public void BattleIsDressedAndTheFleetsArriveBeforeTheFirstTurn()
    {
        Run("set MGR_Game_Test skirmishS PshieldsPresent[21] true");
        StartBattle(new[] { 1, 21 }, new[] { 201, 241 }, introFrames: 2);

        Assert.Equal(new[] { "NAN ffAthena", "NAN bbBattleship0" }, new[] { Nan(0), Nan(1) }.Select(s => s.GetComponent<shipStats>().decalShipName));
        Assert.Equal(350, Nan(1).GetComponent<shipStats>().hullMax);
        Assert.Null(Usf(0));
        Assert.Equal(0.5f, GameObject.Find("sun").light.intensity);
        Assert.Equal("skyCurrentMaterial", GameObject.Find("distantCamera").GetComponent<Skybox>().material.name);
        Assert.Single(GameObject.FindGameObjectsWithTag("Asteroid"));

        Run("frames 40");
        Assert.NotNull(Usf(0));
        Assert.Null(Usf(1));
        Assert.True(Mission.Canvas_Title.activeSelf);

        Run("frames 110");
        Assert.True(Usf(1).GetComponent<shipStats>().shieldsPresent);
        Assert.False(Mission.Canvas_Title.activeSelf);
        Assert.True(Mission.Canvas_InGame_Move.activeSelf);
        Assert.Equal(Usf(0), Mission.currentControlledShip);
        Assert.True(Usf(0).GetComponent<ShipMove>().moveLineVisible);
    }

    [Fact]
    public void CampaignShipsBringTheirStateFromTheSave()
    {
        Run("set SaveGame persistantSave Phull[1] 40", "set SaveGame persistantSave PArmorPresent[1] true",
            "set MGR_Game_Test campaignEnemyS PstealthPresent[201] true");
        for (int i = 0; i < 2; i++)
            Run($"call MGR_Game_Test MGR_GameS writeShiptoArray {(i == 0 ? "USF" : "NAN")} 0 {(i == 0 ? 1 : 7)} {(i == 0 ? 1 : 201)}");
        Run("call MGR_Game_Test MGR_GameS writeVars 1 0 2 true Arena", "scene starlightBattle", "frames 150");

        var usf = Usf(0).GetComponent<shipStats>();
        Assert.Equal(40, usf.hull);
        Assert.Equal(5, usf.armorAmount);
        Assert.True(usf.onFire);
        Assert.True(Nan(0).GetComponent<shipStats>().stealthPresent);
    }

    [Fact]
    public void BattleWithoutTheGameGoesToTheFrontEnd()
    {
        Engine.Reset();
        Engine.LoadScene("starlightBattle");
        Run("frames 1");

        Assert.Equal("starlightFE", Engine.currentScene);
    }

    [Fact]
    public void ShipSailsToItsMoveTargetAndTheTurnMovesOn()
    {
        StartBattle(new[] { 1 }, new[] { 201 });
        Vector3 start = Usf(0).transform.position;

        Run("set MGR_Mission_UI MGR_MissionUI heading 30", "call \"USF_ship1(Clone)\" ShipMove setCurrentSpeed full",
            "call MGR_Mission_UI MGR_MissionUI activateMoveTarget true \"USF_ship1(Clone)\" \"USF_ship1(Clone)\"",
            "call \"USF_ship1(Clone)\" ShipMove SetStartMove", "frames 10");
        Assert.Equal(0, Mission.currentPhase);
        Vector3 target = Mission.moveTarget.transform.position;
        Assert.Equal(1.5f * 2.2f, Vector3.Distance(start, target), 3);
        Assert.True(target.z > start.z, "a heading of 30 turns the ship to its right");

        Run("frames 200");
        Assert.True(Usf(0).transform.position == target);
        Assert.Equal(1, Mission.currentPhase);
        Assert.Equal(1.5f, Usf(0).GetComponent<ShipMove>().moveSpeed);
        Assert.False(Mission.moveTarget.activeSelf);

        Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 1");
        Assert.Equal(Nan(0), Mission.currentControlledShip);
        Assert.Equal(0, Mission.currentPhase);
    }

    [Theory]
    [InlineData(eTurnMethod.alternateSide, "USF0 USF1 NAN0 NAN1 USF0")]
    [InlineData(eTurnMethod.alternateUnit, "USF0 NAN0 USF1 NAN1 USF0")]
    public void TurnsPassAsTheTurnMethodSays(eTurnMethod method, string order)
    {
        Run($"set MGR_Game_Test MGR_GameS turnMethod {method}");
        StartBattle(new[] { 1, 2 }, new[] { 201, 202 });

        var turns = Enumerable.Range(0, 5).Select(_ =>
        {
            var ship = Mission.currentControlledShip;
            Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 2");
            return ship.tag + (ship == Usf(0) || ship == Nan(0) ? "0" : "1");
        });

        Assert.Equal(order, string.Join(" ", turns));
    }
}
