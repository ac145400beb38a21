/*
 * Checks the options held on audioControl, the tutorial and hint screens, the news reports and the
 * unlock notices across the front-end, battle and dock scenes. Option handlers apply at once to
 * audio, lights and the camera, and the restarts show the values saved once dismissOptions closes
 * the options canvas. Tutorial progress is kept per screen in tutorialProgress, so a screen
 * already shown does not return after a restart, and resetTutorial clears it. Winning a campaign
 * mission unlocks a ship, either when its exit report is dismissed or on the way to the dock.
 */
using UnityEngine;
using Xunit;

// Jobs: the options, the tutorial, the news reports and the notices, in the front end, battle and dock.
public class OptionsNewsTutorialTests : Game
{
    audioControl Audio => Get<audioControl>("MGR_Game_Test");

    [Fact]
    public void OptionsClosedInTheFrontEndComeBackAfterARestartInEveryScene()
    {
        // Each control is set before its handler runs, since the handler reads it. changeVolume 0
        // is the music and 1 the sound effects, which set AudioListener.volume. changeTurnMethod
        // moves the turn order from the default alternateUnit to alternateSide.
        Run("set sliderMusic Scrollbar value 0.3", "call MGR_Game_Test audioControl changeVolume 0",
            "set sliderSoFX Scrollbar value 0.6", "call MGR_Game_Test audioControl changeVolume 1",
            "set sliderBrightness Scrollbar value 0.25", "call MGR_Game_Test audioControl changeBrightness",
            "call MGR_Game_Test audioControl changeTurnMethod",
            "set Button_ToggleNormals Toggle isOn false", "call MGR_Game_Test audioControl toggleNormals",
            "set Button_ToggleHelper Toggle isOn false", "call MGR_Game_Test audioControl toggleHelp");
        Assert.Equal(0.3f, Audio.audioMusic.volume);
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.Contains("textTurnMethod: Turn Progression: Side", Run("show MGR_Game_Test"));

        Run("call Canvas_Options GameObject SetActive true", "call MGR_Game_Test audioControl dismissOptions", "frames 2");
        Assert.False(Audio.Canvas_Options.activeSelf);
        // Brightness 0.25 gives sceneLights0 an intensity of 0.5, while sceneLights1 stays at 1.
        Assert.Equal(new[] { 0.5f, 1f }, new[] { GameObject.Find("sceneLights0").light.intensity, GameObject.Find("sceneLights1").light.intensity });

        Restart();
        Assert.Equal(0.3f, Audio.volumeMusic);
        Assert.Equal(0.3f, GameObject.Find("sliderMusic").GetComponent<UnityEngine.UI.Scrollbar>().value);
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.Equal(eTurnMethod.alternateSide, Get<MGR_GameS>("MGR_Game_Test").turnMethod);
        Assert.False(Audio.helperActive);
        // After the restart the saved display options give a shader LOD limit of 100 and no
        // shadows on sceneLights1. The battle scene then gets the same.
        Assert.Equal(100, Shader.globalMaximumLOD);
        Assert.Equal(0.5f, GameObject.Find("sceneLights0").light.intensity);
        Assert.Equal(LightShadows.None, GameObject.Find("sceneLights1").light.shadows);

        StartSkirmish(new[] { 1 }, new[] { 201 }, introFrames: 2);
        Assert.Equal(0.5f, GameObject.Find("sceneLights0").light.intensity);
        Assert.Equal(LightShadows.None, GameObject.Find("sceneLights1").light.shadows);

        // Above the middle the brightness rises from the default intensity.
        Run("set sliderBrightness Scrollbar value 0.75", "call MGR_Game_Test audioControl changeBrightness");
        // Brightness 0.75 gives 3.5, against 1 at the default 0.5 and 0.5 at 0.25.
        Assert.Equal(3.5f, GameObject.Find("sceneLights0").light.intensity, 3);
    }

    [Fact]
    public void AFirstStartWritesTheDefaultsAndARestartKeepsOneChange()
    {
        // A first start stores the defaults: music and effects at 1, brightness 0.5, turns by
        // unit, and the helper on in the save file.
        Assert.Equal(new[] { 1f, 1f, 0.5f }, new[] { Audio.volumeMusic, Audio.volumeSoFX, Audio.brightness });
        Assert.Equal(eTurnMethod.alternateUnit, Get<MGR_GameS>("MGR_Game_Test").turnMethod);
        Assert.True(ES2.Load<bool>("starlighttactics.dat?tag=helperActive"));

        StartSkirmish(new[] { 1 }, new[] { 201 }, introFrames: 2);
        // Only the music slider changes, and it changes in battle. After the restart, the default
        // brightness of 0.5 gives sceneLights0 an intensity of 1.
        Run("set sliderMusic Scrollbar value 0.4", "call MGR_Game_Test audioControl changeVolume 0",
            "call Canvas_Options GameObject SetActive true", "call MGR_Game_Test audioControl dismissOptions");
        Restart();

        Assert.Equal(new[] { 0.4f, 1f, 0.5f }, new[] { Audio.volumeMusic, Audio.volumeSoFX, Audio.brightness });
        Assert.Equal(1f, GameObject.Find("sceneLights0").light.intensity);
    }

    [Fact]
    public void OptionsReachTheBattleCameraAndCloseThere()
    {
        StartCampaign(3);
        // A scroll slider of 0.75 gives scrollSpeed 3. notOKtoOrbit false stops the orbit, and
        // closing the options in battle turns it back on without leaving the battle scene.
        Run("set sliderScrollSpeed Scrollbar value 0.75", "call MGR_Game_Test audioControl changeScrollSpeed",
            "call MGR_Game_Test audioControl notOKtoOrbit false");
        var orbit = Get<mouseOrbitS>("Main Camera");
        Assert.Equal(3, orbit.scrollSpeed);
        Assert.False(orbit.oktoOrbit);

        Run("call Canvas_Options GameObject SetActive true", "call MGR_Game_Test audioControl dismissOptions");
        Assert.False(Audio.Canvas_Options.activeSelf);
        Assert.True(orbit.oktoOrbit);
        Assert.Equal("starlightBattle", Engine.currentScene);
    }

    [Fact]
    public void ATutorialScreenComesUpOnceAtItsMomentAndNotAfterARestart()
    {
        // Turning the tutorial on and closing the options brings up the first USF tutorial text
        // and the skip button two frames later.
        Run("set Button_ToggleTutorial Toggle isOn true", "call MGR_Game_Test audioControl toggleTutorial",
            "call Canvas_Options GameObject SetActive true", "call MGR_Game_Test audioControl dismissOptions", "frames 2");
        Assert.True(Audio.Canvas_Tutorial.activeSelf);
        var shown = string.Join("\n", Run("show Canvas_Tutorial"));
        Assert.Contains(Audio.tutStringUSF[0].Split('\n')[0], shown);
        Assert.Contains("buttonLeftText: SKIP TRAINING", shown);
        Assert.Equal("characterImage0", Get<tutorialS>("Canvas_Tutorial").characterDisplay.GetComponent<UnityEngine.UI.Image>().sprite.name);

        // The side choice follows the intro.
        Run("call MGR_Game_Test audioControl dismissTutorialCanvas true");
        Assert.True(Audio.Canvas_Tutorial.activeSelf);
        Assert.Contains(Audio.tutStringUSF[2].Split('\n')[0], string.Join("\n", Run("show Canvas_Tutorial")));
        Run("call MGR_Game_Test audioControl dismissTutorialCanvas true");
        Assert.False(Audio.Canvas_Tutorial.activeSelf);

        // After the restart the tutorial is still on, but the screens already seen stay shut, and
        // configShip 0 brings up text 7.
        Restart();
        Assert.True(Audio.tutorialActive);
        Assert.False(Audio.Canvas_Tutorial.activeSelf);
        Run("call Canvas_SingleMission cSingleMission configShip 0");
        Assert.Contains(Audio.tutStringUSF[7].Split('\n')[0], string.Join("\n", Run("show Canvas_Tutorial")));

        // A false dismissal turns the tutorial off, but the hints still work. Two nextHint calls
        // give a counter of 2 of 8, and two dismissHints calls close the canvas.
        Run("call MGR_Game_Test audioControl dismissTutorialCanvas false");
        Assert.False(Audio.tutorialActive);
        Run("call Canvas_Tutorial tutorialS nextHint", "call Canvas_Tutorial tutorialS nextHint");
        Assert.Contains("hintCounter: 2 of 8", Run("show Canvas_Tutorial"));
        Run("call Canvas_Tutorial tutorialS dismissHints", "call Canvas_Tutorial tutorialS dismissHints");
        Assert.False(Audio.Canvas_Tutorial.activeSelf);

        // resetTutorial turns the tutorial back on and leaves no saved progress flag set.
        Run("call MGR_Game_Test audioControl resetTutorial");
        Assert.True(Audio.tutorialActive);
        Assert.DoesNotContain(true, ES2.LoadArray<bool>("starlighttactics.dat?tag=tutorialProgress"));
    }

    [Fact]
    public void AfterSkipTrainingTheTutorialToggleShowsOffAndItsNextTapTurnsItOn()
    {
        // Skip training also sets the toggle off. Setting it on and calling toggleTutorial once is
        // then enough to turn the tutorial back on.
        Run("set Button_ToggleTutorial Toggle isOn true", "call MGR_Game_Test audioControl toggleTutorial",
            "call Canvas_Options GameObject SetActive true", "call MGR_Game_Test audioControl dismissOptions", "frames 2",
            "call MGR_Game_Test audioControl dismissTutorialCanvas false");
        Assert.False(Get<UnityEngine.UI.Toggle>("Button_ToggleTutorial").isOn);

        Run("set Button_ToggleTutorial Toggle isOn true", "call MGR_Game_Test audioControl toggleTutorial");
        Assert.True(Audio.tutorialActive);
    }

    [Fact]
    public void ARestartBringsTheSavedScrollSpeedToTheBattleCameraAndTheBattlePlaysItsPlanetsTrack()
    {
        // Scroll speed saved when the options close reaches the battle camera after a restart. The
        // test expects BGM2 for the planet that StartSkirmish sets.
        Run("set sliderScrollSpeed Scrollbar value 0.75", "call MGR_Game_Test audioControl changeScrollSpeed",
            "call Canvas_Options GameObject SetActive true", "call MGR_Game_Test audioControl dismissOptions");
        Restart();
        StartSkirmish(new[] { 1 }, new[] { 201 }, introFrames: 2);

        Assert.Equal(3, Get<mouseOrbitS>("Main Camera").scrollSpeed);
        Assert.Equal("BGM2", Audio.audioMusic.clip.name);
    }

    [Fact]
    public void ARestoredToggleActsOnItsFirstTap()
    {
        // A restart restores the helper toggle as on, so setting it off and calling toggleHelp
        // once turns the helper off.
        Restart();
        Run("set Button_ToggleHelper Toggle isOn false", "call MGR_Game_Test audioControl toggleHelp");
        Assert.False(Audio.helperActive);
    }

    [Fact]
    public void TheBattlesTrainingScreensComeUpInOrderAndNotAfterSkipTraining()
    {
        // With the tutorial on, a skirmish shows the battle's character image and then
        // combatIntro, move1 and move2, one per dismissal. setNextPhase 1 then runs fire1 through
        // finish.
        Run("set Button_ToggleTutorial Toggle isOn true", "call MGR_Game_Test audioControl toggleTutorial");
        StartSkirmish(new[] { 1 }, new[] { 201 });
        Assert.Equal("characterImage2", Get<tutorialS>("Canvas_Tutorial").characterDisplay.GetComponent<UnityEngine.UI.Image>().sprite.name);
        foreach (var screen in new[] { eTutorialProgress.combatIntro, eTutorialProgress.move1, eTutorialProgress.move2 })
        {
            Assert.Equal(screen, Get<tutorialS>("Canvas_Tutorial").calledFrom);
            Run("call MGR_Game_Test audioControl dismissTutorialCanvas true");
        }
        Assert.False(Audio.Canvas_Tutorial.activeSelf);
        Run("call MGR_Mission_UI MGR_MissionUI setNextPhase 1");
        foreach (var screen in new[] { eTutorialProgress.fire1, eTutorialProgress.fire2, eTutorialProgress.fire3, eTutorialProgress.finish })
        {
            Assert.Equal(screen, Get<tutorialS>("Canvas_Tutorial").calledFrom);
            Run("call MGR_Game_Test audioControl dismissTutorialCanvas true");
        }
        Assert.False(Audio.Canvas_Tutorial.activeSelf);

        // After the reset, a false dismissal in the front end skips training, so the next skirmish
        // shows no screen and leaves chooseSide unmarked.
        Run("call MGR_Game_Test audioControl resetTutorial", "scene starlightFE", "call MGR_Game_Test audioControl dismissTutorialCanvas false");
        StartSkirmish(new[] { 1 }, new[] { 201 });
        Assert.False(Audio.Canvas_Tutorial.activeSelf);
        Assert.False(Audio.tutorialProgress[(int)eTutorialProgress.chooseSide]);
    }

    [Fact]
    public void EnteringTheCampaignPlaysItsIntroReportBeforeTheCampaignScreen()
    {
        // On entering the campaign, the news canvas comes up in place of the campaign screen, the
        // music volume drops to 0 and the news theme is spawned. Dismissing the report sets the
        // music volume back to 1 and opens the campaign screen.
        Run("call MGR_UI MGR_UI loadGameScreenCampaign");
        Assert.True(Audio.Canvas_News.activeSelf);
        Assert.False(Get<MGR_UI>("MGR_UI").Canvas_CampaignScreen.activeSelf);
        Assert.Contains("textNewsTitle: FIFTY MILLION PEOPLE DEAD WORLDWIDE", Run("show MGR_Game_Test"));
        Assert.Equal(0, Audio.audioMusic.volume);
        Assert.NotNull(GameObject.Find("newsThemeSound(Clone)"));

        Run("call MGR_Game_Test audioControl dismissNewsReport");
        Assert.False(Audio.Canvas_News.activeSelf);
        Assert.True(Get<MGR_UI>("MGR_UI").Canvas_CampaignScreen.activeSelf);
        Assert.Equal(1, Audio.audioMusic.volume);
    }

    // The mission's enemies destroyed, up to its outcome.
    void WinCampaignMission(int mission)
    {
        // Each enemy still in the level's left-hand list takes 500 plasma damage, null entries are
        // skipped, and 150 frames then pass for the outcome to follow.
        StartCampaign(mission);
        foreach (var enemy in Get<MGR_LevelS>("MGR_Level").levelShipsLeft)
            if (enemy != null) enemy.GetComponent<shipStats>().damageShip(500, 0, eProjectileType.plasma, false);
        Run("frames 150");
    }

    [Fact]
    public void AWonCampaignMissionsExitReportUnlocksItsShip()
    {
        // Mission 15 ends with an exit report on the way back to the front end. Dismissing it
        // unlocks ship 31 and raises the notice, and dismissing that leaves the front-end scene
        // current.
        WinCampaignMission(15);
        Run("call MGR_Mission_UI MGR_MissionUI loadFE");
        Assert.True(Audio.Canvas_News.activeSelf);

        Run("call MGR_Game_Test audioControl dismissNewsReport");
        Assert.True(Get<shipNames>("MGR_shipInformation").unlocked[31]);
        Assert.Contains("textNotify: USF LITTORAL COMBAT SHIP is now available for requisition at SpaceDock", Run("show MGR_Game_Test"));
        Run("call MGR_Game_Test audioControl dismissNotify", "frames 1");
        Assert.Equal("starlightFE", Engine.currentScene);
    }

    [Fact]
    public void AWonCampaignMissionWithoutAReportUnlocksItsShipOnTheWayToTheDock()
    {
        // Going to the dock after mission 5 shows no report, yet it unlocks ship 11 with the
        // notice. The ship can then be ordered and is marked purchased in the save.
        WinCampaignMission(5);
        Run("call MGR_Mission_UI MGR_MissionUI loadSpaceDock");
        Assert.False(Audio.Canvas_News.activeSelf);
        Assert.True(Get<shipNames>("MGR_shipInformation").unlocked[11]);
        Assert.Contains("textNotify: USF STEALTH SHIP is now available for requisition at SpaceDock", Run("show MGR_Game_Test"));

        Run("call MGR_Game_Test audioControl dismissNotify", "frames 3", "call MGR_SpaceDock MGR_SpaceDockS orderShip 11");
        Assert.True(Get<persistantSave>("SaveGame").PshipPurchased[11]);
    }

    [Fact]
    public void DisplaySettingsSwitchAssetsAndResolution()
    {
        // With HD assets on, the HD object is active and Find no longer returns the SD one. The
        // canvas scaler takes the given reference resolution.
        Run("call MGR_Game_Test audioControl setHDResolution true", "call MGR_Game_Test audioControl setReferenceResolution Canvas_SingleMission 2048 1536");

        Assert.True(GameObject.Find("dispHDAssets0").activeSelf);
        Assert.Null(GameObject.Find("dispSDAssets0"));
        var scaler = Get<UnityEngine.UI.CanvasScaler>("Canvas_SingleMission");
        Assert.Equal(new[] { 2048f, 1536f }, new[] { scaler.referenceResolution.x, scaler.referenceResolution.y });
    }
}
