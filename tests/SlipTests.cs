/*
 * Each test starts a skirmish of ship 1 against ship 201 through StartBattle and inspects objects
 * from that battle. The first test checks when the first-mission text appears. The second traces
 * one nanobot repair heartbeat across hull, weapons and engines. The third backdates delivery and
 * repair timers by 25 hours.
 */
using System;
using UnityEngine;
using Xunit;

// The three slips that gave wrong results, each seen through the battle's own objects.
public class SlipTests : Game
{
    /// <summary>
    /// Returns the first entry of the level manager's levelShipsRight list; each test reads its
    /// components directly.
    /// </summary>
    GameObject StartBattle()
    {
        StartSkirmish(new[] { 1 }, new[] { 201 });
        return Get<MGR_LevelS>("MGR_Level").levelShipsRight[0];
    }

    [Fact]
    public void SaveThatReachedAdmiralOnTheFirstMissionIsNotNew()
    {
        StartBattle();
        Assert.Contains("First Mission", output);

        // Goes back to the front end and marks admiral as reached, so the second battle starts
        // from a save that is not new.
        Run("call MGR_Mission_UI MGR_MissionUI loadFE", "frames 2", "set SaveGame persistantSave admiralReachedUSF[0] true");
        StartBattle();
        Assert.DoesNotContain("First Mission", output);
    }

    [Fact]
    public void NanobotRepairGrowsEnginesAsItGrowsHullAndWeapons()
    {
        var ship = StartBattle().GetComponent<shipStats>();
        ship.hull = 50;
        ship.weapons = 10;
        ship.engines = 10;
        ship.underNanobotRepair = true;

        // One heartbeat adds a tenth of each starting value: 50 becomes 55, and 10 becomes 11 for
        // both weapons and engines.
        ship.moveHeartbeat(true);

        Assert.Equal(new[] { 55f, 11f, 11f }, new[] { ship.hull, ship.weapons, ship.engines });
    }

    [Fact]
    public void TimersCountWholeDays()
    {
        var ship = StartBattle().GetComponent<shipStats>();
        // Twenty-five hours ago, so the elapsed time runs past a whole day; both timers share this
        // start.
        long dayAndAnHourAgo = DateTime.Now.AddHours(-25).ToBinary();
        ship.purchasedAwaitingDelivery = true;
        ship.deliveryTime = 2 * 3600;
        ship.timeOrdered = dayAndAnHourAgo;
        ship.startTimeCountdown = true;
        Run("set MGR_Game_Test MGR_GameS waitTime 1");
        ship.underRepair = true;
        ship.timeRepairStarted = dayAndAnHourAgo;

        Run("frames 1");
        ship.calculateAdditionalRepairs();

        Assert.False(ship.purchasedAwaitingDelivery);
        Assert.True(Get<persistantSave>("SaveGame").PshipOwned[1]);
        // 25 h × 3600 s = 90000 s, and at one point per 120 s that is 750 additional repairs.
        Assert.Equal(25 * 3600 / 120f, ship.additionalRepairs, 0);
    }
}
