/*
 * Checks the global settings object on "MGR_Game_Test" and the ship tables kept beside it. It
 * covers the revision text, the single settings object and save surviving a scene load, how
 * writeShiptoArray and writeVars fill the fleets and counts, and how the skirmish table's two
 * resets clear upgrades alone or all data.
 */
using UnityEngine;
using Xunit;

// Job: the game's global settings on "MGR_Game_Test", and the skirmish and campaign-enemy tables.
public class GameSettingsTests : Game
{
    MGR_GameS Settings => Get<MGR_GameS>("MGR_Game_Test");

    [Fact]
    public void RevisionTextShowsOnTheFrontEnd()
    {
        Assert.Contains("textRev: Rev 1.00", Run("show MGR_Game_Test"));
    }

    [Fact]
    public void OneCopyOfTheSettingsAndTheSaveLastsAcrossScenes()
    {
        // Values set before reloading the front-end scene are still there a frame later, and only
        // one instance of each type exists. So the reload kept the objects that already held the
        // values.
        Run("set MGR_Game_Test MGR_GameS commandPts 500",
            "set SaveGame persistantSave roundsFired 9",
            "scene starlightFE",
            "frames 1");

        Assert.Single(Object.FindObjectsOfType(typeof(MGR_GameS)));
        Assert.Single(Object.FindObjectsOfType(typeof(persistantSave)));
        Assert.Equal(new[] { "commandPts = 500", "roundsFired = 9" },
            Run("show MGR_Game_Test MGR_GameS commandPts", "show SaveGame persistantSave roundsFired"));
    }

    [Fact]
    public void FleetsAreWrittenCountedAndReset()
    {
        // writeShiptoArray takes a side, slot, type and id. The test expects the counts to be the
        // highest filled slot plus one: slot 2 gives 3 here, and slot 5 later gives 6.
        Run("call MGR_Game_Test MGR_GameS writeShiptoArray USF 2 3 7",
            "call MGR_Game_Test MGR_GameS writeShiptoArray NAN 0 1 201",
            "call MGR_Game_Test MGR_GameS writeVars 0 1 2 false Arena");

        Assert.Equal((eShipType)3, Settings.typeShipRight[2]);
        Assert.Equal((eShipID)7, Settings.shipIDRight[2]);
        Assert.Equal((eShipID)201, Settings.shipIDLeft[0]);
        Assert.Equal(3, Settings.numShipsRight);
        Assert.Equal(1, Settings.numShipsLeft);
        Assert.Equal("Arena", Settings.textArena);
        Assert.Equal(3, Settings.maxSlots);

        // When writeVars runs in campaign mode, textArena keeps "Arena" instead of taking the new
        // text.
        Run("call MGR_Game_Test MGR_GameS writeShiptoArray USF 5 2 9",
            "call MGR_Game_Test MGR_GameS writeVars 0 1 2 true Elsewhere");
        Assert.Equal(6, Settings.maxSlots);
        Assert.Equal(6, Settings.numShipsRight);
        Assert.Equal("Arena", Settings.textArena);
        Assert.True(Settings.campaignMode);

        Run("call MGR_Game_Test MGR_GameS resetValues");
        Assert.All(Settings.typeShipRight, t => Assert.Equal(eShipType.none, t));
        Assert.All(Settings.shipIDLeft, id => Assert.Equal(eShipID.none, id));
    }

    [Fact]
    public void ShipTablesAreSetAndCleared()
    {
        string table = "skirmishS", upgradesReset = "Skirmish Upgrades Reset", dataReset = "Skirmish Data Reset";
        // setShipInfo 205 80 40 60 makes ship 205 owned with hull 80 and weapons 60. resetUpgrades
        // clears its shields flag but keeps the missiles, and resetData also clears the ownership
        // and the missiles.
        Run($"call MGR_Game_Test {table} setShipInfo 205 80 40 60",
            $"set MGR_Game_Test {table} PshieldsPresent[205] true",
            $"set MGR_Game_Test {table} titanMissiles[205] 2");

        Assert.Contains(upgradesReset, Run($"call MGR_Game_Test {table} resetUpgrades"));
        Assert.Equal(new[] { "PshipOwned[205] = True", "Phull[205] = 80", "Pweapons[205] = 60",
            "PshieldsPresent[205] = False", "titanMissiles[205] = 2" },
            Run($"show MGR_Game_Test {table} PshipOwned[205]", $"show MGR_Game_Test {table} Phull[205]",
                $"show MGR_Game_Test {table} Pweapons[205]", $"show MGR_Game_Test {table} PshieldsPresent[205]",
                $"show MGR_Game_Test {table} titanMissiles[205]"));

        Assert.Contains(dataReset, Run($"call MGR_Game_Test {table} resetData"));
        Assert.Equal(new[] { "PshipOwned[205] = False", "titanMissiles[205] = 0" },
            Run($"show MGR_Game_Test {table} PshipOwned[205]", $"show MGR_Game_Test {table} titanMissiles[205]"));
        // An id past the array's end comes back as the exception text in the output instead of
        // stopping the test.
        Assert.Contains("error: IndexOutOfRangeException: Index was outside the bounds of the array.",
            Run($"call MGR_Game_Test {table} setShipInfo 400 1 1 1"));
    }
}
