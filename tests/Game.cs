using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game's singletons are global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the start does, with a save folder of its own, and types commands.
public abstract class Game : IDisposable
{
    protected readonly List<string> output = new List<string>();
    readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected Game()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveFolder);
        Engine.Reset();
        Host.output = output.Add;
        Host.Start();
    }

    // Runs the commands and gives back what they printed.
    protected List<string> Run(params string[] commands)
    {
        output.Clear();
        foreach (var command in commands) Host.Execute(command);
        return new List<string>(output);
    }

    // A restart of the game on the same save.
    protected void Restart()
    {
        Engine.Reset();
        Host.Start();
    }

    // The skirmish screen's slots as a player picks them, on the planet of index 2, then Start and
    // the battle's intro.
    protected void StartSkirmish(int[] usfIds, int[] nanIds, int introFrames = 200)
    {
        Run("set MGR_Game_Test MGR_GameS typePlanet 2");
        for (int i = 0; i < usfIds.Length; i++) Run($"set Canvas_SingleMission cSingleMission rightShip[{i}] {usfIds[i]}");
        for (int i = 0; i < nanIds.Length; i++) Run($"set Canvas_SingleMission cSingleMission leftShip[{i}] {nanIds[i]}");
        Run("call Canvas_SingleMission cSingleMission startMission", $"frames {introFrames}");
    }

    // A USF campaign mission as the campaign screen briefs it, flown by the default ship, then
    // Start and the battle's intro.
    protected void StartCampaign(int mission, int difficultyButton = 1, int introFrames = 200)
    {
        Run("set MGR_UI MGR_UI campaignMode true", "call Canvas_SingleMission cSingleMission setInitial",
            $"call MGR_CampaignUSF MGR_CampaignS displayCampaignInfo {mission}",
            $"call MGR_CampaignUSF MGR_CampaignS setDifficultyLevel {difficultyButton}",
            "call Canvas_SingleMission cSingleMission startMission", $"frames {introFrames}");
    }

    protected static T Get<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();

    public void Dispose()
    {
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }
}
