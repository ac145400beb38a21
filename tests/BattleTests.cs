/*
 * Battle tests derive from Game and drive the game mostly through text commands handed to Run:
 * "set" and "call" name an object, a component and a field or method, "frames" advances time, and
 * "show", "click" and "key" read or poke the screen. Get and the four properties then read the
 * resulting state. Each test first sets any save or skirmish fields, then starts a skirmish or
 * campaign mission (or presses the front-end buttons itself), then steps frames and phases and
 * asserts. Values that must reach the battle are set before the start; per-ship tweaks such as
 * switching off a CPU ship's AI_Control come after the ships exist.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs: the battle, from the fleets set in the front end to the outcome.
public class BattleTests : Game
{
    /// <summary>
    /// Battle manager holding both sides' ship slots, ship ids, ship counts and player types.
    /// </summary>
    MGR_LevelS Level => Get<MGR_LevelS>("MGR_Level");
    /// <summary>
    /// Mission UI that tracks the phase, the controlled and focused ships and the battle canvases.
    /// </summary>
    MGR_MissionUI Mission => Get<MGR_MissionUI>("MGR_Mission_UI");
    /// <summary>
    /// Right-hand side's ship in a slot; it stays null until that ship has arrived, as the first
    /// test shows for slot 0 four frames into the battle.
    /// </summary>
    GameObject Usf(int slot) => Level.levelShipsRight[slot];
    /// <summary>
    /// Left-hand side's ship in a slot; these are already in place four frames in, before any
    /// right-hand ship arrives.
    /// </summary>
    GameObject Nan(int slot) => Level.levelShipsLeft[slot];

    [Fact]
    public void BattleIsDressedAndTheFleetsArriveBeforeTheFirstTurn()
    {
        // The flag is indexed by ship id, so setting it for id 21 before the start reaches the
        // second USF ship once it arrives.
        Run("set MGR_Game_Test skirmishS PshieldsPresent[21] true");
        // Ids 1 and 21 go to the USF side and 201 and 241 to the NAN side; the asserts below show
        // 201 becomes ffAthena and 241 bbBattleship0.
        StartSkirmish(new[] { 1, 21 }, new[] { 201, 241 }, introFrames: 4);

        Assert.Equal(new[] { "NAN ffAthena", "NAN bbBattleship0" }, new[] { Nan(0), Nan(1) }.Select(s => s.GetComponent<shipStats>().decalShipName));
        Assert.Equal(350, Nan(1).GetComponent<shipStats>().hullMax);
        Assert.Null(Usf(0));
        // The scene is dressed at the start: sun intensity, skybox material and a single asteroid.
        Assert.Equal(0.5f, GameObject.Find("sun").light.intensity);
        Assert.Equal("skyCurrentMaterial", GameObject.Find("distantCamera").GetComponent<Skybox>().material.name);
        Assert.Single(GameObject.FindGameObjectsWithTag("Asteroid"));

        // At 44 frames in, the first USF ship has arrived but not the second, and the title canvas
        // is still up.
        Run("frames 40");
        Assert.NotNull(Usf(0));
        Assert.Null(Usf(1));
        Assert.True(Mission.Canvas_Title.activeSelf);

        // By 154 frames both have arrived, the title is gone, the move canvas is up and the first
        // USF ship holds control with its move line shown, so the first turn belongs to the right
        // side.
        Run("frames 110");
        Assert.True(Usf(1).GetComponent<shipStats>().shieldsPresent);
        Assert.False(Mission.Canvas_Title.activeSelf);
        Assert.True(Mission.Canvas_InGame_Move.activeSelf);
        Assert.Equal(Usf(0), Mission.currentControlledShip);
        Assert.True(Usf(0).GetComponent<ShipMove>().moveLineVisible);
    }

    [Fact]
    public void SkirmishStartPacksThePickedShipsIntoTheBattle()
    {
        // Zeros are empty picks: the right picks 0, 1, 0 pack into slot 0 as ddColinPowell with
        // slot 1 none, and 241 likewise lands in the left slot 0, giving one ship a side.
        StartSkirmish(new[] { 0, 1, 0 }, new[] { 0, 0, 241 }, introFrames: 100);

        Assert.Equal(new[] { eShipID.ddColinPowell, eShipID.none }, new[] { Level.shipIDRight[0], Level.shipIDRight[1] });
        Assert.Equal(new[] { eShipID.bbBattleship0, eShipID.none }, new[] { Level.shipIDLeft[0], Level.shipIDLeft[1] });
        Assert.Equal(new[] { 1, 1 }, new[] { Level.numLevelShipsRight, Level.numLevelShipsLeft });
        // The skirmish start leaves the left side to the CPU.
        Assert.Equal(eTypePlayer.CPU, Level.typeLeftPlayer);
    }

    [Fact]
    public void CampaignShipsBringTheirStateFromTheSave()
    {
        // The save's per-slot fields at index 1 give the player's ship a hull of 40 and armour;
        // the enemy flag is keyed by ship id 201.
        Run("set SaveGame persistantSave Phull[1] 40", "set SaveGame persistantSave PArmorPresent[1] true",
            "set MGR_Game_Test campaignEnemyS PstealthPresent[201] true");
        StartCampaign(3, introFrames: 150);

        var usf = Usf(0).GetComponent<shipStats>();
        // The saved hull of 40 is carried over as is, armour present shows as an armorAmount of 5,
        // and the ship starts on fire.
        Assert.Equal(40, usf.hull);
        Assert.Equal(5, usf.armorAmount);
        Assert.True(usf.onFire);
        // Id 201 is ffAthena, which in mission 3 sits in the left slot 1 (see the next test), so
        // the stealth flag shows there.
        Assert.True(Nan(1).GetComponent<shipStats>().stealthPresent);
    }

    [Fact]
    public void CampaignStartThenAWinMarksTheMissionAtItsDifficultyAndPays()
    {
        // Difficulty button 2 is the one that sets captainReachedUSF for this mission rather than
        // lieutenantReachedUSF.
        StartCampaign(3, difficultyButton: 2);
        Assert.Equal(new[] { eShipID.hSupply0, eShipID.ffAthena }, new[] { Level.shipIDLeft[0], Level.shipIDLeft[1] });

        // 500 damage to each of the two NAN ships destroys both, and 150 frames let the mission
        // close with a win.
        Run("call \"NAN_ship7(Clone)\" shipStats damageShip 500 0 plasma false",
            "call \"NAN_ship1(Clone)\" shipStats damageShip 500 0 plasma false", "frames 150");

        var save = Get<persistantSave>("SaveGame");
        Assert.True(save.captainReachedUSF[3]);
        Assert.False(save.lieutenantReachedUSF[3]);
        // 1250 for the ships destroyed and twice mission 3's 750 for a first win at that level.
        Assert.Equal(1250 + 2 * 750, Get<MGR_GameS>("MGR_Game_Test").commandPts);
    }

    [Fact]
    public void BattleWithoutTheGameGoesToTheFrontEnd()
    {
        // The battle scene is loaded straight after a reset, so nothing from the front end exists;
        // one frame later the battle has sent the game back to the front-end scene.
        Engine.Reset();
        Engine.LoadScene("starlightBattle");
        Run("frames 1");

        Assert.Equal("starlightFE", Engine.currentScene);
    }

    [Fact]
    public void SlidersTurnTheMoveLineWithinTheShipsLimitsAndTheShipSailsToItsEnd()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        Vector3 start = Usf(0).transform.position;
        var move = Usf(0).GetComponent<ShipMove>();

        // Heading step 1 reads back as 45 degrees, and full speed sets the move line's length.
        Run("call MGR_Mission_UI MGR_MissionUI setHeading 1", $"call MGR_Mission_UI MGR_MissionUI setSpeed {(int)speedSetting.full}");
        Assert.Equal(45, Mission.heading);
        Vector3 lineEnd = move.moveTgt.transform.position;
        // The line is 1.5 × 2.2 = 3.3 units long, checked to three decimals; 1.5 is the moveSpeed
        // asserted once the ship arrives.
        Assert.Equal(1.5f * 2.2f, Vector3.Distance(start, lineEnd), 3);
        Assert.True(lineEnd.z > start.z, "a heading to the right turns the line to the ship's right");

        // Ten frames after moveShip the target marker sits at the line's end while the phase is
        // still move (0).
        Run("call MGR_Mission_UI MGR_MissionUI moveShip", "frames 10");
        Assert.True(Mission.moveTarget.transform.position == lineEnd);
        Assert.Equal(0, Mission.currentPhase);

        // After 200 more frames the ship is at the line end, the phase has moved to weapons (1)
        // and the marker is hidden.
        Run("frames 200");
        Assert.True(Usf(0).transform.position == lineEnd);
        Assert.Equal(1, Mission.currentPhase);
        Assert.Equal(1.5f, move.moveSpeed);
        Assert.False(Mission.moveTarget.activeSelf);
    }

    [Fact]
    public void EachShipsTurnShowsItsMoveLine()
    {
        // The turn method is set and saveVolumeLevels called before the skirmish starts; the
        // theory below keeps the same order.
        Run("set MGR_Game_Test MGR_GameS turnMethod alternateSide", "call MGR_Game_Test audioControl saveVolumeLevels");
        StartSkirmish(new[] { 1, 2 }, new[] { 201 });
        // setNextPhase 2 passes the turn, so under alternateSide the next ship is the second USF
        // ship, not a NAN one.
        Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 2");

        Assert.Equal(Usf(1), Mission.currentControlledShip);
        Assert.True(Usf(1).GetComponent<ShipMove>().moveLineVisible);
    }

    [Fact]
    public void ABattleAgainstTheCpuIsPlayedToItsOutcome()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        // Kept to check that the CPU ship sailed more than 3 units along x.
        Vector3 cpuStart = Nan(0).transform.position;

        // The player moves, waits out the sail, fires, then gives the CPU 500 frames for its whole
        // turn.
        Run("call MGR_Mission_UI MGR_MissionUI moveShip", "frames 200", "call MGR_Mission_UI MGR_MissionUI fire", "frames 500");
        // The CPU ship sailed toward the player's, fired its volleys and passed the turn.
        Assert.True(Nan(0).transform.position.x > cpuStart.x + 3);
        // The player's hull ends at 100 − 6 × 13.5 = 19, the same 13.5 per shell as in the volley
        // test, and the turn is back at the player's move phase.
        Assert.Equal(100 - 6 * 13.5f, Usf(0).GetComponent<shipStats>().hull, 3);
        Assert.Equal(Usf(0), Mission.currentControlledShip);
        Assert.Equal(0, Mission.currentPhase);

        // A second move and volley end the battle, and the outcome canvas names player 1 the
        // winner.
        Run("call MGR_Mission_UI MGR_MissionUI moveShip", "frames 200", "call MGR_Mission_UI MGR_MissionUI fire", "frames 300");
        Assert.Contains("text_OutcomeRight: PLAYER 1 VICTORY", Run("show Canvas_Outcome"));
    }

    [Fact]
    public void ASkirmishBetweenTwoHumansOnSaturnReachesTheBattleWithNoShipPlayingByItself()
    {
        // setInitial resets the single-mission screen; two changeLeftPlayer presses leave a second
        // human on the left, as asserted below.
        Run("call Canvas_SingleMission cSingleMission setInitial", "call Canvas_SingleMission cSingleMission changeLeftPlayer",
            "call Canvas_SingleMission cSingleMission changeLeftPlayer");
        // Six changePlanet presses from the initial planet land on Saturn.
        for (int i = 0; i < 6; i++) Run("call Canvas_SingleMission cSingleMission changePlanet");
        Assert.Contains("Button_Planet: Saturn", Run("show Button_Planet"));
        Run("call Canvas_SingleMission cSingleMission startMission", "frames 200");

        Assert.Equal((eTypePlayer.human1, eTypePlayer.human2), (Level.typeRightPlayer, Level.typeLeftPlayer));
        // Saturn's sun is 0.25 × 0.8 = 0.2, against the 0.5 of the first test's skirmish.
        Assert.Equal(0.25f * 0.8f, GameObject.Find("sun").light.intensity);
        Assert.Equal("SATURN", Get<MGR_GameS>("MGR_Game_Test").textArena);
        // After two setNextPhase 1 calls and 300 frames the left ship holds control with its AI
        // still off, so a human side is never played by the CPU.
        Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 1", "call MGR_Mission_UI MGR_MissionUI setNextPhase 1", "frames 300");
        Assert.False(Nan(0).GetComponent<AI_Control>().aiActive);
        Assert.Equal(Nan(0), Mission.currentControlledShip);
    }

    [Fact]
    public void CpuAgainstCpuPlaysBothSidesToTheOutcome()
    {
        // Two changeRightPlayer presses make the right side CPU too, so 4000 frames play the whole
        // battle unattended.
        Run("call Canvas_SingleMission cSingleMission setInitial", "call Canvas_SingleMission cSingleMission changeRightPlayer",
            "call Canvas_SingleMission cSingleMission changeRightPlayer");
        Run("call Canvas_SingleMission cSingleMission startMission", "frames 4000");

        Assert.Equal(eTypePlayer.CPU, Level.typeRightPlayer);
        Assert.True(Mission.Canvas_Outcome.activeSelf);
    }

    [Theory]
    [InlineData(eTurnMethod.alternateSide, "USF0 USF1 NAN0 NAN1 USF0")]
    [InlineData(eTurnMethod.alternateUnit, "USF0 NAN0 USF1 NAN1 USF0")]
    public void TurnsPassAsTheTurnMethodSays(eTurnMethod method, string order)
    {
        Run($"set MGR_Game_Test MGR_GameS turnMethod {method}", "call MGR_Game_Test audioControl saveVolumeLevels");
        StartSkirmish(new[] { 1, 2 }, new[] { 201, 202 });

        // Select is lazy: the Run calls happen only when string.Join enumerates turns, once per
        // element in order, so enumerating turns a second time would pass five more turns.
        var turns = Enumerable.Range(0, 5).Select(_ =>
        {
            var ship = Mission.currentControlledShip;
            Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 2");
            // The label is the ship's tag plus 0 for either side's slot-0 ship and 1 otherwise, so
            // the second USF ship reads USF1.
            return ship.tag + (ship == Usf(0) || ship == Nan(0) ? "0" : "1");
        });

        // alternateSide plays both USF ships before the NAN ones, alternateUnit alternates sides
        // ship by ship, and both come back to USF0 on the fifth turn.
        Assert.Equal(order, string.Join(" ", turns));
    }

    [Fact]
    public void AVolleyDamagesByTypeAndCalibreAndNeverHitsItsOwnShip()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        // The NAN AI is stopped so it never fires back, and its shields are marked as carried.
        Run("set \"NAN_ship1(Clone)\" AI_Control aiActive false", "set \"NAN_ship1(Clone)\" shipStats shieldsPresent true");
        // First turretControl under the USF ship; its target marker's material shows whether the
        // aim is allowed.
        var turret = (turretControl)Usf(0).GetComponent<ShipMove>().GetComponentsInChildren(typeof(turretControl))[0];
        var target = Nan(0).GetComponent<shipStats>();

        // Heading 90 turns the marker red; pitch 60 then blocks firing and hides the marker;
        // heading and pitch back at 0 make it green.
        Run("call MGR_Mission_UI MGR_MissionUI setWeaponHeading 90");
        Assert.Equal("matRed", turret.targetRenderer.renderer.material.name);
        Run("call MGR_Mission_UI MGR_MissionUI setWeaponPitch 60");
        Assert.False(turret.okToFire || turret.targetRenderer.enabled);
        Run("call MGR_Mission_UI MGR_MissionUI setWeaponPitch 0", "call MGR_Mission_UI MGR_MissionUI setWeaponHeading 0");
        Assert.Equal("matGreen", turret.targetRenderer.renderer.material.name);

        // After the move, a volley of three 12.5 cm plasma shells against 3 cm of armour, then the
        // second volley of the big guns after the turn has passed: each shell takes 1 + 12.5.
        Run("call MGR_Mission_UI MGR_MissionUI setSpeed 3", "call MGR_Mission_UI MGR_MissionUI moveShip", "frames 200",
            "call MGR_Mission_UI MGR_MissionUI fire", "frames 300");
        // Six shells of 13.5 take the NAN hull from 90 to 9 and set it on fire, the firing ship
        // stays at 100, and control passes to the NAN ship.
        Assert.Equal(90 - 6 * 13.5f, target.hull, 3);
        Assert.True(target.onFire);
        Assert.Equal(100, Usf(0).GetComponent<shipStats>().hull);
        Assert.Equal(Nan(0), Mission.currentControlledShip);

        // The NAN ship skips its move and fires its shields weapon; its shields are then set to 50
        // before the plasmaAP volley, which leaves the hull at 9 and lowers the shields instead.
        Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 1", $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.shields}",
            "call MGR_Mission_UI MGR_MissionUI fire", "frames 1", "set \"NAN_ship1(Clone)\" shipStats shields 50", "call MGR_Mission_UI MGR_MissionUI setNextPhase 1",
            $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.plasmaAP}", "call MGR_Mission_UI MGR_MissionUI fire", "frames 300");
        Assert.Equal(90 - 6 * 13.5f, target.hull, 3);
        Assert.True(target.shields < 50);
    }

    [Fact]
    public void FireActsOnlyInTheWeaponsPhaseAndTheShipSailsOnlyInTheMovePhase()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        // In the move phase (0) fire does nothing: the NAN hull stays 90 and the phase is
        // unchanged even after 300 frames.
        Run("set \"NAN_ship1(Clone)\" AI_Control aiActive false", "call MGR_Mission_UI MGR_MissionUI fire", "frames 300");
        Assert.Equal(90, Nan(0).GetComponent<shipStats>().hull);
        Assert.Equal(0, Mission.currentPhase);

        Vector3 start = Usf(0).transform.position;
        // In the weapons phase a set speed and moveShip leave the ship where it was after 200
        // frames.
        Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 1", "call MGR_Mission_UI MGR_MissionUI setSpeed 3", "call MGR_Mission_UI MGR_MissionUI moveShip", "frames 200");
        Assert.Equal(start, Usf(0).transform.position);
    }

    [Fact]
    public void ABoughtTitanStockCountsDownWithEachSalvoAndThenRefuses()
    {
        // 10000 skirmish points buy the missiles upgrade for ddColinPowell through the
        // confirmation popup's button 0.
        Run("set MGR_UI MGR_UI skirmishCPs 10000", "call Canvas_Upgrades cUpgradeS setFocusedShip ddColinPowell",
            "set Canvas_Upgrades cUpgradeS focusedUpgrade missilesPresent", "call Canvas_Upgrades cUpgradeS purchaseAreYouSure", "call MGR_UI MGR_UI buttonPopup 0");
        // The upgrades screen shows the bought stock as a zero followed by
        // MGR_UI.titanMissileStock.
        Assert.Contains($"dispTitanMissiles: 0{MGR_UI.titanMissileStock}", Run("show Canvas_Upgrades"));
        StartSkirmish(new[] { 1 }, new[] { 201 });
        // A NAN hull of 500 keeps that ship alive through every salvo.
        Run("set \"NAN_ship1(Clone)\" AI_Control aiActive false", "set \"NAN_ship1(Clone)\" shipStats hull 500");
        var ship = Usf(0).GetComponent<shipStats>();
        // Each turn the USF ship skips its move and fires a salvo at the NAN ship, which passes its
        // turn.
        string salvo = "call MGR_Mission_UI MGR_MissionUI fire", nanPasses = "call MGR_Mission_UI MGR_MissionUI setNextPhase 2",
            skipMove = "call MGR_Mission_UI MGR_MissionUI setNextPhase 1", focus = "call MGR_Mission_UI MGR_MissionUI setFocusedShip \"NAN_ship1(Clone)\"";

        // A salvo puts three missiles in flight, and after the first one 3 remain in stock.
        Run(focus, $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.missiles}", skipMove, salvo, "frames 5");
        Assert.Equal(3, Usf(0).GetComponent<ShipMove>().missileObj.Count(m => m != null));
        Assert.Equal(3, ship.titanMissiles);
        // The NAN ship passes, then the second salvo empties the stock and clears missilesPresent.
        Run("frames 300", nanPasses, focus, skipMove, salvo, "frames 300", nanPasses);
        Assert.Equal(0, ship.titanMissiles);
        Assert.False(ship.missilesPresent);

        // A third salvo launches nothing and the turn stays with the USF ship in its weapons phase
        // (1), so a refused fire does not pass the turn.
        Run(focus, skipMove, salvo, "frames 5");
        Assert.Equal(0, Usf(0).GetComponent<ShipMove>().missileObj.Count(m => m != null));
        Assert.Equal(Usf(0), Mission.currentControlledShip);
        Assert.Equal(1, Mission.currentPhase);
    }

    [Fact]
    public void ASkirmishSalvoLeavesTheCampaignsStockAlone()
    {
        // The campaign save and the skirmish record each give slot 1 three missiles.
        Run("set SaveGame persistantSave PmissilesPresent[1] true", "set SaveGame persistantSave titanMissiles[1] 3",
            "set MGR_Game_Test skirmishS PmissilesPresent[1] true", "set MGR_Game_Test skirmishS titanMissiles[1] 3");
        StartSkirmish(new[] { 1 }, new[] { 201 });
        Run("call MGR_Mission_UI MGR_MissionUI setFocusedShip \"NAN_ship1(Clone)\"", $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.missiles}",
            "call MGR_Mission_UI MGR_MissionUI setNextPhase 1", "call MGR_Mission_UI MGR_MissionUI fire", "frames 5");
        // The skirmish salvo uses up the ship's missiles, yet the campaign save below still holds
        // 3 and its flag.
        Assert.False(Usf(0).GetComponent<shipStats>().missilesPresent);

        var save = Get<persistantSave>("SaveGame");
        Assert.Equal(3, save.titanMissiles[1]);
        Assert.True(save.PmissilesPresent[1]);
    }

    [Fact]
    public void ARepairPackHealsOverTheShipsNextTurns()
    {
        // Two repair packs on the skirmish record for slot 1.
        Run("set MGR_Game_Test skirmishS PemergencyRepairsPresent[1] true", "set MGR_Game_Test skirmishS repairPacks[1] 2");
        StartSkirmish(new[] { 1 }, new[] { 201 });
        Run("set \"NAN_ship1(Clone)\" AI_Control aiActive false", "set \"USF_ship1(Clone)\" shipStats hull 50", "call MGR_Mission_UI MGR_MissionUI setNextPhase 1",
            $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.repairPacks}", "call MGR_Mission_UI MGR_MissionUI fire", "frames 1");
        var ship = Usf(0).GetComponent<shipStats>();
        // Firing uses one pack and heals nothing at once.
        Assert.Equal(1, ship.repairPacks);
        Assert.Equal(50, ship.hull);

        Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 2");
        // The asserted values match a tenth of the hull added each time: 50 × 1.1 = 55 after one
        // pass, then 55 × 1.1 = 60.5 after the next two.
        Assert.Equal(55, ship.hull, 3);
        Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 2", "call MGR_Mission_UI MGR_MissionUI setNextPhase 2");
        Assert.Equal(60.5f, ship.hull, 3);
    }

    [Fact]
    public void AnEmpStruckCpuShipFiresNothingInItsNextWeaponsPhase()
    {
        // One EMP missile is given to slot 1 before the start.
        Run("set MGR_Game_Test skirmishS PEMPPresent[1] true", "set MGR_Game_Test skirmishS empMissiles[1] 1");
        StartSkirmish(new[] { 1 }, new[] { 201 });
        // The EMP is fired at the NAN ship, and 1000 frames let the CPU take its turn.
        Run("call MGR_Mission_UI MGR_MissionUI setFocusedShip \"NAN_ship1(Clone)\"", "call MGR_Mission_UI MGR_MissionUI setNextPhase 1",
            $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.empMissiles}", "call MGR_Mission_UI MGR_MissionUI fire", "frames 1000");

        // Control is back with the USF ship, whose hull is still 100, so the struck CPU fired
        // nothing; by then the EMP effect has worn off.
        Assert.Equal(Usf(0), Mission.currentControlledShip);
        Assert.Equal(100, Usf(0).GetComponent<shipStats>().hull);
        Assert.False(Nan(0).GetComponent<shipStats>().affectedByEMP);
    }

    [Fact]
    public void AKillByAVolleyIsCreditedToTheShipThatFiredIt()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        // NAN hull cut to 10 so that one volley after the move destroys it.
        Run("set \"NAN_ship1(Clone)\" shipStats hull 10", "call MGR_Mission_UI MGR_MissionUI moveShip", "frames 200");
        // Run returns the logged output, which names the firing ship as the killer.
        Assert.Contains("Ship Destroyed by: USF_ship1(Clone) (UnityEngine.GameObject)", Run("call MGR_Mission_UI MGR_MissionUI fire", "frames 300"));
    }

    [Fact]
    public void EmpDronesShieldsAndStealthGoOnlyOnShipsThatCarryThem()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        Run("set \"NAN_ship1(Clone)\" AI_Control aiActive false");
        var target = Nan(0).GetComponent<shipStats>();
        string focus = "call MGR_Mission_UI MGR_MissionUI setFocusedShip \"NAN_ship1(Clone)\"", fire = "call MGR_Mission_UI MGR_MissionUI fire",
            skipMove = "call MGR_Mission_UI MGR_MissionUI setNextPhase 1";

        // Without EMPPresent the EMP fire does nothing and the ship stays in its weapons phase.
        Run(focus, $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.empMissiles}", skipMove, fire, "frames 300");
        Assert.False(target.affectedByEMP);
        Assert.Equal(1, Mission.currentPhase);

        // Once carried, the EMP strikes, and with its single missile spent EMPPresent clears.
        Run("set \"USF_ship1(Clone)\" shipStats EMPPresent true", "set \"USF_ship1(Clone)\" shipStats empMissiles 1", fire, "frames 300");
        Assert.True(target.affectedByEMP);
        Assert.False(Usf(0).GetComponent<shipStats>().EMPPresent);

        // The NAN ship's silenced turn passes, then the USF ship launches its drone.
        Run(skipMove, fire, "set \"USF_ship1(Clone)\" shipStats upgradedDronePresent true", focus, skipMove,
            $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.droneLaunch}", fire, "frames 400");
        // The upgraded drone takes 15 from the NAN hull's 90, and control then passes to the NAN
        // ship.
        Assert.Equal(90 - 15, target.hull);
        Assert.Equal(Nan(0), Mission.currentControlledShip);

        // Without shieldsPresent the shields weapon leaves the shields down; once carried, firing
        // it raises them.
        Run(skipMove, $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.shields}", fire);
        Assert.False(Nan(0).GetComponent<ShipMove>().getShieldState());
        Run("set \"NAN_ship1(Clone)\" shipStats shieldsPresent true", "set \"NAN_ship1(Clone)\" shipStats stealthPresent true", fire, "frames 1");
        Assert.True(Nan(0).GetComponent<ShipMove>().getShieldState());

        var look = Nan(0).GetComponent<shipRenderer>();
        // Stealth is fired after a pass and a skipped move; at 150 frames the fade is about half
        // done (timeLerp 0.5, to one decimal) and control is back with the USF ship.
        Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 2", skipMove, $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.stealth}", fire, "frames 150");
        Assert.Equal(Usf(0), Mission.currentControlledShip);
        Assert.Equal(0.5f, look.timeLerp, 1);
        Assert.True(look.stealthActive);
        // Any damage, even 1, cancels stealth.
        Run("call \"NAN_ship1(Clone)\" shipStats damageShip 1 0 plasma false");
        Assert.False(look.stealthActive);

        // Stealth turned on again while it fades out fades in to the end.
        Run(skipMove, skipMove, skipMove, fire, "frames 400");
        Assert.True(look.stealthActive);
        // Both transition flags clear once the fade-in finishes.
        Assert.False(look.transitionToStealth || look.transitionFromStealth);
    }

    [Fact]
    public void MissileDoorsOpenAndMissilesCanBeDetonated()
    {
        Run("set MGR_Game_Test skirmishS PmissilesPresent[1] true", "set MGR_Game_Test skirmishS titanMissiles[1] 3");
        StartSkirmish(new[] { 1 }, new[] { 201 });
        Run("set \"NAN_ship1(Clone)\" AI_Control aiActive false");
        var ship = Usf(0).GetComponent<ShipMove>();

        Run("call MGR_Mission_UI MGR_MissionUI setFocusedShip \"NAN_ship1(Clone)\"",
            $"call MGR_Mission_UI MGR_MissionUI setWeapon {(int)weaponSettingDD.missiles}", "call MGR_Mission_UI MGR_MissionUI setNextPhase 1",
            "call MGR_Mission_UI MGR_MissionUI fire", "frames 5");
        // One salvo puts three missiles in flight.
        Assert.Equal(3, ship.missileObj.Count(m => m != null));
        // Detonation removes all three at once and the NAN hull stays at 90, so they did no
        // damage.
        Run("call \"USF_ship1(Clone)\" ShipMove detonateMissile", "frames 1");
        Assert.Equal(0, ship.missileObj.Count(m => m != null));
        Assert.Equal(90, Nan(0).GetComponent<shipStats>().hull);

        // The doors call takes a flag and an animation name; the doors animation plays, the opened
        // flag is set and no antiMissile object appears.
        Run("call \"USF_ship1(Clone)\" ShipMove missileDoorsOpen true doors", "frames 10");
        Assert.True(ship.animObject.GetComponent<Animation>().IsPlaying("doors"));
        Assert.True(ship.missileDoorsOpened);
        Assert.Null(GameObject.Find("antiMissile"));
    }

    [Fact]
    public void RammingDamagesBothShipsAndAsteroidsDamageTheRammer()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        // The NAN ship is put right on the USF ship so they touch from the first frame.
        Nan(0).transform.position = Usf(0).transform.position;
        Run("frames 10");

        float usfHull = Usf(0).GetComponent<shipStats>().hull, nanHull = Nan(0).GetComponent<shipStats>().hull;
        // Each ship's own contact handler hits both ships, 0.2 to 0.4 a step, after the first contact.
        Assert.InRange(100 - usfHull, 2 * 9 * 0.2f, 2 * 9 * 0.4f + 0.001f);
        // Both ships lose the same amount, measured from starting hulls of 100 and 90.
        Assert.Equal(100 - usfHull, 90 - nanHull, 3);

        // The NAN ship is moved away so only the asteroid touches the USF ship.
        Nan(0).transform.position = new Vector3(-30, 0, 0);
        var rock = GameObject.FindGameObjectsWithTag("Asteroid")[0];
        rock.transform.position = Usf(0).transform.position;
        Run("frames 10");
        Assert.True(Usf(0).GetComponent<shipStats>().hull < usfHull);
    }

    [Fact]
    public void LostShipLeavesAMarkerAndEndsTheMissionWithAchievements()
    {
        // Two NAN ships, ids 201 and 211, so losing one does not end the mission.
        StartSkirmish(new[] { 1 }, new[] { 201, 211 });
        // Campaign flags are set after the start but before any ship is lost.
        Run("set MGR_Game_Test MGR_GameS campaignMode true", "set MGR_Game_Test MGR_GameS curCampaign USF");

        // The destroyed ship's slot now holds a marker tagged shipMarker with status destroyed,
        // and the left count drops to 1.
        Run("call \"NAN_ship1(Clone)\" shipStats damageShip 200 0 plasma false", "frames 60");
        Assert.Equal("shipMarker", Nan(0).tag);
        Assert.Equal(eStatus.destroyed, Nan(0).GetComponent<markerStats>().finalStatus);
        Assert.Equal(1, Level.numLevelShipsLeft);
        // Achievement 42 is set in the save and written to the save file under its tag.
        Assert.True(Get<persistantSave>("SaveGame").achievementCompleted[42]);
        Assert.True(ES2.LoadArray<bool>("starlighttactics.dat?tag=achievementCompleted")[42]);
        // With one NAN ship left the mission goes on.
        Assert.Equal(0, Mission.endOfMission);

        var retreating = Nan(1).GetComponent<shipStats>();
        // A retreat also leaves a marker, with status withdrew, removes the ship's shipStats, and
        // with no NAN ship left ends the mission.
        Run("call \"NAN_ship2(Clone)\" shipStats shipRetreated", "frames 1");
        Assert.Equal(eStatus.withdrew, Nan(1).GetComponent<markerStats>().finalStatus);
        Assert.True(retreating == null);
        Assert.Equal(1, Mission.endOfMission);
    }

    [Fact]
    public void OutcomeScoresTheBattleSavesAndGoesBackToTheFrontEnd()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        // 200 damage destroys the only NAN ship, and 150 frames bring up the outcome canvas.
        Run("call \"NAN_ship1(Clone)\" shipStats damageShip 200 0 plasma false", "frames 150");

        Assert.Contains("text_OutcomeRight: PLAYER 1 VICTORY", Run("show Canvas_Outcome"));
        Assert.Contains("text_StatusLeftPlayer0: DESTROYED", Run("show Canvas_Outcome"));
        // The skirmish win pays 1000 points, written to the save file along with a skirmish count
        // of 1, and sets achievement 13.
        Assert.Equal(1000, Get<MGR_GameS>("MGR_Game_Test").commandPts);
        Assert.Equal(1000, ES2.Load<int>("starlighttactics.dat?tag=commandPts"));
        Assert.Equal(1, ES2.Load<int>("starlighttactics.dat?tag=amtSkirmishMissions"));
        Assert.True(Get<persistantSave>("SaveGame").achievementCompleted[13]);
        // The battle music fades out over two seconds before the victory music comes in.
        Run("frames 150");
        Assert.Equal("victoryMusic", Get<audioControl>("MGR_Game_Test").audioMusic.clip.name);

        // loadFE switches to the front-end scene, where the MGR_UI object exists again.
        Run("call MGR_Mission_UI MGR_MissionUI loadFE", "frames 1");
        Assert.Equal("starlightFE", Engine.currentScene);
        Assert.NotNull(GameObject.Find("MGR_UI"));
    }

    [Fact]
    public void TapsPickShipsOpenStatsAndShowRadarRange()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        Assert.False(Mission.Canvas_Stats.activeSelf);
        // Orbit is switched off and the camera pinned at (-8, 0, -5) with no rotation, so screen
        // point 512, 384 falls on the NAN ship.
        Run("set \"Main Camera\" mouseOrbitS scriptActive false", "set \"Main Camera\" Transform position -8,0,-5",
            "set \"Main Camera\" Transform rotation 0,0,0");

        // The first tap focuses the ship and the camera orbit on it; a second tap on the focused
        // ship opens its stats.
        Run("click 512 384", "frames 1");
        Assert.Equal(Nan(0), Mission.currentFocusedShip);
        Assert.Equal(Nan(0), Get<mouseOrbitS>("Main Camera").getFocus());
        Run("click 512 384", "frames 1");
        Assert.True(Mission.Canvas_Stats.activeSelf);
        Assert.Contains("dispFocusedShipSpecs0: NAN FRIGATE", Run("show Canvas_Stats"));

        // A tap at 5, 5, away from any ship, closes the stats.
        Run("click 5 5", "frames 1");
        Assert.False(Mission.Canvas_Stats.activeSelf);

        // In radar mode the same tap shows the radar range with radarHit 0.
        Run("call MGR_Mission_UI MGR_MissionUI radarMode", "click 512 384", "frames 1");
        Assert.True(Mission.radarRange.activeSelf);
        Assert.Equal(0, Mission.radarHit);

        // A panel with a 2D collider is placed at (-8, -20, 0); with focus cleared, the tap at the
        // same point then focuses nothing.
        var panel = new GameObject("panel");
        panel.AddComponent<Collider2D>();
        panel.transform.position = new Vector3(-8, -20, 0);
        Run("set MGR_Mission_UI MGR_MissionUI currentFocusedShip null", "click 512 384", "frames 1");
        Assert.Null(Mission.currentFocusedShip);

        float fov = GameObject.Find("Main Camera").camera.fieldOfView;
        // The = key narrows the field of view, zooming in.
        Run("key =", "frames 1");
        Assert.True(GameObject.Find("Main Camera").camera.fieldOfView < fov);
    }
}
