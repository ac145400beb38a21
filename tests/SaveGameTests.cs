/*
 * Checks that progress held in the persistantSave component on the "SaveGame" object comes back
 * from the save file, survives a restart, and is cleared by the reset calls. Tests drive the game
 * through command strings passed to Run, which returns the lines those commands show. They then
 * read fields back directly through the Save property, or read the file itself through ES2 tags.
 * The usual pattern is to set values, call SetSaveInfo to write them, change memory, and then load
 * or inspect the file.
 */
using UnityEngine;
using Xunit;

// Job: save, load and reset progress through persistantSave on "SaveGame".
public class SaveGameTests : Game
{
    /// <summary>
    /// Calls Get on every access and keeps no reference, so reads made after Restart go through Get
    /// again.
    /// </summary>
    persistantSave Save => Get<persistantSave>("SaveGame");

    [Fact]
    public void SavedValuesComeBackOnLoad()
    {
        // Values are written with SetSaveInfo and then overwritten in memory, so only a load from
        // the file can bring back true, true and 12.
        Run("set SaveGame persistantSave PshipOwned[1] true",
            "set SaveGame persistantSave captainReachedUSF[3] true",
            "set SaveGame persistantSave roundsFired 12",
            "call SaveGame persistantSave SetSaveInfo",
            "set SaveGame persistantSave PshipOwned[1] false",
            "set SaveGame persistantSave captainReachedUSF[3] false",
            "set SaveGame persistantSave roundsFired 0");

        var shown = Run("call SaveGame persistantSave GetSaveInfo",
            "show SaveGame persistantSave PshipOwned[1]",
            "show SaveGame persistantSave captainReachedUSF[3]",
            "show SaveGame persistantSave roundsFired");

        // The first two lines are shown by GetSaveInfo itself; the rest come from the three show
        // commands, in order.
        Assert.Equal(new[] { "Persistant Data Loaded", "Status 1 : True", "PshipOwned[1] = True",
            "captainReachedUSF[3] = True", "roundsFired = 12" }, shown);
    }

    [Fact]
    public void ANewPlayerOwnsTheDefaultShipWhole()
    {
        // Nothing is saved beforehand, yet GetSaveInfo shows the same status line as after a save.
        // Ship 1 is at 100 on all three stats and ship 2 is not owned.
        var shown = Run("call SaveGame persistantSave GetSaveInfo");

        Assert.Equal(new[] { "Status 1 : True" }, shown);
        Assert.Equal(new[] { 100f, 100f, 100f }, new[] { Save.Phull[1], Save.Pweapons[1], Save.Pengines[1] });
        Assert.False(Save.PshipOwned[2]);
    }

    [Fact]
    public void ARestartKeepsCommandPointsShipsAndUpgrades()
    {
        // Command points are written through MGR_UI saveGameData, while the ship and upgrade flags
        // are written by SetSaveInfo. Both writes happen before Restart, so all three asserts read
        // values that came from the file.
        Run("set MGR_Game_Test MGR_GameS commandPts 1000", "call MGR_UI MGR_UI saveGameData",
            "set SaveGame persistantSave PshipOwned[4] true", "set SaveGame persistantSave PplasmaAPPresent[4] true",
            "call SaveGame persistantSave SetSaveInfo");
        Restart();

        Assert.Equal(1000, Get<MGR_GameS>("MGR_Game_Test").commandPts);
        Assert.True(Save.PshipOwned[4]);
        Assert.True(Save.PplasmaAPPresent[4]);
    }

    [Fact]
    public void SavingAchievementsWritesThemAndTheCounters()
    {
        Run("set SaveGame persistantSave achievementCompleted[4] true",
            "set SaveGame persistantSave targetsNeutralized 3",
            "call SaveGame persistantSave saveAchievements");

        // Reads the file through ES2 tags rather than the component, so it checks what
        // saveAchievements wrote.
        Assert.True(ES2.LoadArray<bool>("starlighttactics.dat?tag=achievementCompleted")[4]);
        Assert.Equal(3, ES2.Load<int>("starlighttactics.dat?tag=targetsNeutralized"));
    }

    [Fact]
    public void DeletingTheSaveRemovesTheFileButNotWhatIsInMemory()
    {
        Run("set SaveGame persistantSave PshipOwned[1] true",
            "call SaveGame persistantSave SetSaveInfo",
            "call SaveGame persistantSave DeleteSaveInfo");

        Assert.False(ES2.Exists("starlighttactics.dat"));
        // After the file is gone, GetSaveInfo still shows only the status line.
        Assert.Equal(new[] { "Status 1 : True" }, Run("call SaveGame persistantSave GetSaveInfo"));
    }

    [Fact]
    public void ResetsClearWhatTheySay()
    {
        // resetUSFCampaignProgress clears the USF rank flags and the Independence mission count,
        // but leaves the NAN flag and the Xerxes count alone. resetNANCampaignProgress then clears
        // that other half.
        Run("set SaveGame persistantSave admiralReachedUSF[50] true",
            "set SaveGame persistantSave lieutenantReachedNAN[2] true",
            "set SaveGame persistantSave missionsCompleteIndependence 4",
            "set SaveGame persistantSave missionsCompleteXerxes 2",
            "call SaveGame persistantSave resetUSFCampaignProgress");

        Assert.False(Save.admiralReachedUSF[50]);
        Assert.Equal(0, Save.missionsCompleteIndependence);
        Assert.True(Save.lieutenantReachedNAN[2]);
        Assert.Equal(2, Save.missionsCompleteXerxes);

        Run("call SaveGame persistantSave resetNANCampaignProgress");
        Assert.False(Save.lieutenantReachedNAN[2]);
        Assert.Equal(0, Save.missionsCompleteXerxes);

        // resetData is checked at indexes far into its arrays (399, 50, 58, 7) and on a plain
        // flag, not just on the first entries.
        Run("set SaveGame persistantSave PshipOwned[399] true",
            "set SaveGame persistantSave captainReachedNAN[50] true",
            "set SaveGame persistantSave achievementCompleted[58] true",
            "set SaveGame persistantSave timeOrdered[7] 1234",
            "set SaveGame persistantSave shipsLostUSF true",
            "call SaveGame persistantSave resetData");

        Assert.False(Save.PshipOwned[399]);
        Assert.False(Save.captainReachedNAN[50]);
        Assert.False(Save.achievementCompleted[58]);
        Assert.Equal(0, Save.timeOrdered[7]);
        Assert.False(Save.shipsLostUSF);
    }
}
