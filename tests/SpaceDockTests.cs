using System;
using UnityEngine;
using Xunit;

// Jobs: the space dock, reached from the front end's requisition popup.
public class SpaceDockTests : Game
{
    MGR_SpaceDockS Dock => Get<MGR_SpaceDockS>("MGR_SpaceDock");
    persistantSave Save => Get<persistantSave>("SaveGame");
    shipStats Ship(string name) => Get<shipStats>(name);

    // Owns ddColinPowell and ddAlamo, has ordered ddSunTzu, and goes to the dock the way the
    // skirmish screen's popup sends the player there.
    void OpenDock()
    {
        Run("set SaveGame persistantSave PshipOwned[1] true", "set SaveGame persistantSave PshipOwned[2] true",
            "set SaveGame persistantSave PshipPurchased[3] true",
            "call MGR_UI MGR_UI invokePopup 2 Requisition SPACEDOCK OK GoToSpaceDock",
            "call MGR_UI MGR_UI buttonPopup 0", "frames 2");
    }

    [Fact]
    public void ClickPicksTheShipUnderThePointerOnly()
    {
        OpenDock();
        Assert.Equal("starlightSpaceDock", Engine.currentScene);

        Run("click 512 384", "frames 1");
        Assert.Equal(GameObject.Find("ddColinPowell"), Dock.currentFocusedShip);
        Assert.Equal(Dock.currentFocusedShip, Get<mouseOrbitS>("Main Camera").getFocus());
        Assert.Contains("dispFocusedShipName: SDD-01 USF ddColinPowell", Run("show MGR_SpaceDock"));

        Run("set MGR_SpaceDock MGR_SpaceDockS currentFocusedShip null", "set MGR_SpaceDock MGR_SpaceDockS shipSelectorVisible true",
            "click 512 384", "frames 1");
        Assert.Null(Dock.currentFocusedShip);

        Run("set MGR_SpaceDock MGR_SpaceDockS shipSelectorVisible false", "click 5 5", "frames 1");
        Assert.Null(Dock.currentFocusedShip);
    }

    [Fact]
    public void OrderedShipIsDeliveredWhenItsTimeHasPassed()
    {
        OpenDock();
        var ship = Ship("ddSunTzu");
        Run($"set ddSunTzu shipStats timeOrdered {DateTime.Now.ToBinary()}", "set ddSunTzu shipStats deliveryTime 3600",
            "call MGR_SpaceDock MGR_SpaceDockS setFocusedShip ddSunTzu",
            "call ddSunTzu shipStats startCountdown true", "call ddSunTzu shipStats isShipDelivered", "frames 5");
        Assert.True(ship.purchasedAwaitingDelivery);
        Assert.Equal("matTrans", GameObject.Find("ddSunTzu").GetComponent<shipRenderer>().changeObjectsHull[0].renderer.materials[0].name);

        var logged = Run($"set ddSunTzu shipStats timeOrdered {DateTime.Now.AddHours(-2).ToBinary()}", "frames 1");
        Assert.False(ship.purchasedAwaitingDelivery);
        Assert.True(ES2.LoadArray<bool>("starlighttactics.dat?tag=PShipOwned")[3]);
        Assert.Contains("Fleet achievements checked: 3 ships owned", logged);
        Assert.Contains("dispMessage: SDD-03 USF ddSunTzu DELIVERED", Run("show Canvas_RequisitionFleet"));
    }

    [Fact]
    public void RepairAddsByTheTimePassedAndTheRepairVehicleComesBack()
    {
        Run("set MGR_Game_Test MGR_GameS waitTime 1");
        OpenDock();
        var ship = Ship("ddAlamo");
        Run("set ddAlamo shipStats hull 20", "set ddAlamo shipStats origHull 20", "set ddAlamo shipStats underRepair true",
            "call ddAlamo shipStats recordRepairs", "call MCV MCVControl repairShip true ddAlamo 0 1 DD ddAlamo");
        Assert.Equal(20, Save.Phull[2]);
        Assert.True(Save.timeRepairStarted[2] != 0);
        Assert.True(GameObject.Find("sparks").activeSelf);
        Assert.Equal(4, GameObject.Find("MCV").transform.position.x);

        Run($"set ddAlamo shipStats timeRepairStarted {DateTime.Now.AddMinutes(-60).ToBinary()}",
            "call MGR_SpaceDock MGR_SpaceDockS setFocusedShip ddAlamo", "call ddAlamo shipStats startRepairs true", "frames 1");
        Assert.Equal(50, ship.hull, 0);
        Assert.True(ship.underRepair);

        Run($"set ddAlamo shipStats timeRepairStarted {DateTime.Now.AddHours(-3).ToBinary()}", "frames 2");
        Assert.Equal(100, ship.hull);
        Assert.False(ship.underRepair);
        Assert.Equal(100, ES2.LoadArray<float>("starlighttactics.dat?tag=Phull")[2]);
        Assert.Contains("dispMessage: SDD-02 USF ddAlamo REPAIRED", Run("show Canvas_RequisitionFleet"));
        Assert.False(Get<MCVControl>("MCV").assigned);
        Assert.Equal(-4, GameObject.Find("MCV").transform.position.x);
    }

    [Fact]
    public void DecommissionedShipLeavesTheFleetAndTheSave()
    {
        OpenDock();
        Run("set SaveGame persistantSave PshieldsPresent[1] true", "set SaveGame persistantSave XPLevel[1] 3",
            "set SaveGame persistantSave repairPacks[1] 2", "call ddColinPowell shipStats shipReturned", "frames 1");

        Assert.Null(GameObject.Find("ddColinPowell"));
        Assert.False(ES2.LoadArray<bool>("starlighttactics.dat?tag=PShipOwned")[1]);
        Assert.False(ES2.LoadArray<bool>("starlighttactics.dat?tag=PshieldsPresent")[1]);
        Assert.Equal(0, ES2.LoadArray<float>("starlighttactics.dat?tag=XPLevel")[1]);
        Assert.Equal(0, ES2.LoadArray<int>("starlighttactics.dat?tag=repairPacks")[1]);
    }
}
