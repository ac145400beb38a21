/*
 * Exercises the space dock scene, which is reached from the front end's requisition popup, the
 * campaign screen, or a mission outcome. Tests cover picking ships by click, ordering ships into
 * slips, delivery, repairs by the repair vehicle (MCV), and decommissioning. Timed paths are
 * driven by writing timeOrdered or timeRepairStarted as DateTime.ToBinary values in the past. A
 * few frames are then run so the dock sees the elapsed time. Results are checked both on the
 * objects and in the save file through ES2 tags.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs: the space dock, reached from the front end's requisition popup.
public class SpaceDockTests : Game
{
    /// <summary>
    /// Each property calls Get on every access, so it reflects the objects of whichever scene is
    /// current.
    /// </summary>
    MGR_SpaceDockS Dock => Get<MGR_SpaceDockS>("MGR_SpaceDock");
    persistantSave Save => Get<persistantSave>("SaveGame");
    shipStats Ship(string name) => Get<shipStats>(name);

    // Goes to the dock the way the skirmish screen's popup sends the player there.
    void OpenDock()
    {
        // Button 0 of the popup carries GoToSpaceDock; three frames let the new scene load.
        Run("call MGR_UI MGR_UI invokePopup 2 Requisition SPACEDOCK OK GoToSpaceDock", "call MGR_UI MGR_UI buttonPopup 0", "frames 3");
    }

    // A save that owns ddAlamo at hull 20, weapons 40 and engines 50, repairs counting 1 point a
    // stat per 120 s.
    void OwnDamagedAlamo()
    {
        // waitTime 1 sets the repair rate. An hour then gives 3600 / 120 = 30 points a stat.
        Run("set MGR_Game_Test MGR_GameS waitTime 1", "set SaveGame persistantSave PshipOwned[2] true", "set SaveGame persistantSave Phull[2] 20",
            "set SaveGame persistantSave Pweapons[2] 40", "set SaveGame persistantSave Pengines[2] 50");
    }

    [Fact]
    public void ClickPicksTheShipUnderThePointerOnly()
    {
        OpenDock();
        Assert.Equal("starlightSpaceDock", Engine.currentScene);

        // A click at 512 384 lands on ddColinPowell and focuses both the dock and the camera on
        // it.
        Run("click 512 384", "frames 1");
        Assert.Equal(GameObject.Find("ddColinPowell"), Dock.currentFocusedShip);
        Assert.Equal(Dock.currentFocusedShip, Get<mouseOrbitS>("Main Camera").getFocus());
        Assert.Contains("dispFocusedShipName: SDD-01 USF ddColinPowell", Run("show MGR_SpaceDock"));

        // With the ship selector visible, the same click focuses nothing. With it hidden, a click
        // at 5 5 hits no ship.
        Run("set MGR_SpaceDock MGR_SpaceDockS currentFocusedShip null", "set MGR_SpaceDock MGR_SpaceDockS shipSelectorVisible true",
            "click 512 384", "frames 1");
        Assert.Null(Dock.currentFocusedShip);

        Run("set MGR_SpaceDock MGR_SpaceDockS shipSelectorVisible false", "click 5 5", "frames 1");
        Assert.Null(Dock.currentFocusedShip);
    }

    [Fact]
    public void TheDockIsReachedFromTheCampaignScreenAndTheOutcomeAndLeftForTheFrontEnd()
    {
        Run("call MGR_UI MGR_UI loadSpaceDock", "frames 3");
        Assert.Equal("starlightSpaceDock", Engine.currentScene);
        Run("call MGR_SpaceDock MGR_SpaceDockS loadFE", "frames 3");
        Assert.Equal("starlightFE", Engine.currentScene);

        StartSkirmish(new[] { 1 }, new[] { 201 });
        // 500 plasma damage to the enemy clone and 150 frames end the battle before its outcome
        // screen opens the dock.
        Run("call \"NAN_ship1(Clone)\" shipStats damageShip 500 0 plasma false", "frames 150", "call MGR_Mission_UI MGR_MissionUI loadSpaceDock", "frames 3");
        Assert.Equal("starlightSpaceDock", Engine.currentScene);
    }

    [Fact]
    public void AShipUnlockedByAWonMissionIsKeptOverARestartAndOrdered()
    {
        // Once captainReachedUSF[15] is saved, order 31 goes through after a restart.
        Run("set SaveGame persistantSave captainReachedUSF[15] true", "call SaveGame persistantSave SetSaveInfo");
        Restart();
        OpenDock();
        Run("call MGR_SpaceDock MGR_SpaceDockS orderShip 31");
        Assert.True(Save.PshipPurchased[31]);
    }

    [Fact]
    public void ASlipFreedByDecommissioningTakesTheNextOrder()
    {
        // With ships 1 to 6 owned, order 7 is refused. Decommissioning ddSunTzu lets the same
        // order go through, and the new ship stands in slip 2.
        for (int id = 1; id <= 6; id++) Run($"set SaveGame persistantSave PshipOwned[{id}] true");
        OpenDock();
        Run("call MGR_SpaceDock MGR_SpaceDockS orderShip 7");
        Assert.False(Save.PshipPurchased[7]);

        Run("call MGR_SpaceDock MGR_SpaceDockS setFocusedShip ddSunTzu", "call MGR_SpaceDock MGR_SpaceDockS decommissionShip",
            "call MGR_SpaceDock MGR_SpaceDockS orderShip 7");
        Assert.True(Save.PshipPurchased[7]);
        Assert.Equal(2, Ship("ddWinstonChurchill").slipNo);
    }

    [Fact]
    public void OrdersAreDeliveredWhenTheirTimeHasPassed()
    {
        // waitTime 3600 with an order placed two hours ago makes ship 3 due on the first frame in
        // the dock.
        Run("set MGR_Game_Test MGR_GameS waitTime 3600", "set SaveGame persistantSave PshipPurchased[3] true",
            $"set SaveGame persistantSave timeOrdered[3] {DateTime.Now.AddHours(-2).ToBinary()}");
        OpenDock();
        Run("frames 1");
        Assert.False(Ship("ddSunTzu").purchasedAwaitingDelivery);
        Assert.True(Save.PshipOwned[3]);

        // Order 2 is accepted and waits shown in matTrans, with full hull on file; order 11 is
        // neither purchased nor built.
        Run("call MGR_SpaceDock MGR_SpaceDockS orderShip 2", "call MGR_SpaceDock MGR_SpaceDockS orderShip 11",
            "call MGR_SpaceDock MGR_SpaceDockS orderShip 3", "frames 5");
        var ship = Ship("ddAlamo");
        Assert.True(ship.purchasedAwaitingDelivery);
        Assert.Equal(100, ES2.LoadArray<float>("starlighttactics.dat?tag=Phull")[2]);
        Assert.False(Save.PshipPurchased[11]);
        Assert.Null(GameObject.Find("ddHarrier"));
        Assert.Equal("matTrans", GameObject.Find("ddAlamo").GetComponent<shipRenderer>().changeObjectsHull[0].renderer.materials[0].name);

        // Backdating ddAlamo's own timeOrdered by two hours delivers it on the next frame, writes
        // ownership and posts the message.
        Run("call MGR_SpaceDock MGR_SpaceDockS setFocusedShip ddAlamo", $"set ddAlamo shipStats timeOrdered {DateTime.Now.AddHours(-2).ToBinary()}", "frames 1");
        Assert.False(ship.purchasedAwaitingDelivery);
        Assert.True(ES2.LoadArray<bool>("starlighttactics.dat?tag=PShipOwned")[2]);
        Assert.Contains("dispMessage: SDD-02 USF ddAlamo DELIVERED", Run("show Canvas_RequisitionFleet"));
    }

    [Fact]
    public void ARepairResumesAfterARestartByTheTimePassedWithTheRepairVehicleAtTheShip()
    {
        OwnDamagedAlamo();
        // Repair started an hour before the restart gives 30 points a stat, so 20/40/50 become
        // 50/70/80. The ship is still under repair, with the MCV and sparks at it.
        Run("set SaveGame persistantSave underRepair[2] true",
            $"set SaveGame persistantSave timeRepairStarted[2] {DateTime.Now.AddHours(-1).ToBinary()}", "call SaveGame persistantSave SetSaveInfo");
        Restart();
        Run("set MGR_Game_Test MGR_GameS waitTime 1");
        OpenDock();

        var ship = Ship("ddAlamo");
        Assert.Equal(new[] { 50f, 70f, 80f }, new[] { ship.hull, ship.weapons, ship.engines }.Select(v => (float)Math.Round(v)));
        Assert.True(ship.underRepair);
        Assert.Equal(ship.gameObject, Get<MCVControl>("MCV").shipAssigned);
        Assert.True(GameObject.Find("sparks").activeSelf);

        // Three hours gives 90 points a stat, which ends the repair and frees the MCV.
        Run($"set ddAlamo shipStats timeRepairStarted {DateTime.Now.AddHours(-3).ToBinary()}", "frames 2");
        Assert.False(Get<MCVControl>("MCV").assigned);
    }

    [Fact]
    public void ARepairStartedInTheDockFinishesOnTimeAndTheRepairVehicleComesBack()
    {
        OwnDamagedAlamo();
        OpenDock();
        var ship = Ship("ddAlamo");
        // Starting a repair changes no stat yet; the MCV moves to x 4 and sparks show.
        Run("call MGR_SpaceDock MGR_SpaceDockS setFocusedShip ddAlamo", "call MGR_SpaceDock MGR_SpaceDockS repairShip", "frames 2");
        Assert.True(ship.underRepair);
        Assert.Equal(20, ship.hull, 0);
        Assert.True(Save.underRepair[2]);
        Assert.True(GameObject.Find("sparks").activeSelf);
        Assert.Equal(4, GameObject.Find("MCV").transform.position.x);

        // Two hours gives 60 points, so hull goes from 20 to 80 and the repair goes on.
        Run($"set ddAlamo shipStats timeRepairStarted {DateTime.Now.AddHours(-2).ToBinary()}", "frames 1");
        Assert.Equal(80, ship.hull, 0);
        Assert.True(ship.underRepair);

        // Three hours caps hull at 100, ends the repair, writes it to file, and sends the MCV back
        // to x -4.
        Run($"set ddAlamo shipStats timeRepairStarted {DateTime.Now.AddHours(-3).ToBinary()}", "frames 2");
        Assert.Equal(100, ship.hull);
        Assert.False(ship.underRepair);
        Assert.Equal(100, ES2.LoadArray<float>("starlighttactics.dat?tag=Phull")[2]);
        Assert.Contains("dispMessage: SDD-02 USF ddAlamo REPAIRED", Run("show Canvas_RequisitionFleet"));
        Assert.False(Get<MCVControl>("MCV").assigned);
        Assert.Equal(-4, GameObject.Find("MCV").transform.position.x);
    }

    [Fact]
    public void DecommissioningTheLastShipGivesTheDefaultShipBackWholeInItsSlip()
    {
        // Extras are given to the default ship, so the file can show they are cleared once it is
        // decommissioned.
        Run("set SaveGame persistantSave PshieldsPresent[1] true", "set SaveGame persistantSave XPLevel[1] 3",
            "set SaveGame persistantSave repairPacks[1] 2");
        OpenDock();
        var decommissioned = GameObject.Find("ddColinPowell");
        Run("click 512 384", "frames 1", "call MGR_SpaceDock MGR_SpaceDockS decommissionShip", "frames 1");

        Assert.Null(Dock.currentFocusedShip);
        Assert.DoesNotContain("dispFocusedShipName: SDD-01 USF ddColinPowell", Run("show MGR_SpaceDock"));
        // It was the only ship, so the default ship comes back whole, as to a new player, and
        // stands in the freed slip.
        var given = GameObject.Find("ddColinPowell");
        // The ship in slip 0 is a new object, not the decommissioned one. On file it is owned,
        // with shields, XP and repair packs back at zero.
        Assert.NotSame(decommissioned, given);
        Assert.Same(given, Dock.slipShips[0]);
        Assert.Equal(given.GetComponent<shipStats>().hullMax, given.GetComponent<shipStats>().hull);
        Assert.True(ES2.LoadArray<bool>("starlighttactics.dat?tag=PShipOwned")[1]);
        Assert.False(ES2.LoadArray<bool>("starlighttactics.dat?tag=PshieldsPresent")[1]);
        Assert.Equal(0, ES2.LoadArray<float>("starlighttactics.dat?tag=XPLevel")[1]);
        Assert.Equal(0, ES2.LoadArray<int>("starlighttactics.dat?tag=repairPacks")[1]);
    }
}
