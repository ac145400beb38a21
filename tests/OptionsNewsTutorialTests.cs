using UnityEngine;
using Xunit;

// Jobs: the options, the tutorial, the news reports and the notices, in the front end, battle and dock.
public class OptionsNewsTutorialTests : Game
{
    audioControl Audio => Get<audioControl>("MGR_Game_Test");

    [Fact]
    public void OptionsChangeTheGameAndComeBackFromTheSave()
    {
        Run("set sliderMusic Scrollbar value 0.3", "call MGR_Game_Test audioControl changeVolume 0",
            "set sliderSoFX Scrollbar value 0.6", "call MGR_Game_Test audioControl changeVolume 1",
            "set sliderBrightness Scrollbar value 0.25", "call MGR_Game_Test audioControl changeBrightness",
            "call MGR_Game_Test audioControl changeTurnMethod", "call MGR_Game_Test audioControl saveVolumeLevels",
            "set Button_ToggleNormals Toggle isOn false", "call MGR_Game_Test audioControl toggleNormals",
            "set Button_ToggleHelper Toggle isOn false", "call MGR_Game_Test audioControl toggleHelp",
            "set Button_ToggleTutorial Toggle isOn true", "call MGR_Game_Test audioControl toggleTutorial");

        Assert.Equal(0.3f, Audio.audioMusic.volume);
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.Equal(new[] { 0.5f, 1f }, new[] { GameObject.Find("sceneLights0").light.intensity, GameObject.Find("sceneLights1").light.intensity });
        Assert.Contains("textTurnMethod: Turn Progression: Unit", Run("show MGR_Game_Test"));
        Assert.Equal(100, Shader.globalMaximumLOD);
        Assert.Equal(LightShadows.None, GameObject.Find("sceneLights1").light.shadows);
        Assert.True(ES2.Load<bool>("starlighttactics.dat?tag=tutorialActive"));

        Run("call MGR_Game_Test audioControl defaultSettings", "set MGR_Game_Test audioControl volumeMusic 1",
            "call MGR_Game_Test audioControl setInitialValues");
        Assert.Equal(0.3f, Audio.volumeMusic);
        Assert.Equal(0.3f, GameObject.Find("sliderMusic").GetComponent<UnityEngine.UI.Scrollbar>().value);
        Assert.Equal(eTurnMethod.alternateUnit, Get<MGR_GameS>("MGR_Game_Test").turnMethod);
        Assert.False(Audio.helperActive);

        Run("call Canvas_Options GameObject SetActive true", "call MGR_Game_Test audioControl dismissOptions", "frames 2");
        Assert.False(Audio.Canvas_Options.activeSelf);
        Assert.NotNull(GameObject.Find("MGR_UI"));
    }

    [Fact]
    public void OptionsReachTheBattleCameraAndCloseThere()
    {
        StartCampaign(3);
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
    public void TutorialScreensAndHintsShowAndAreSaved()
    {
        Run("call Canvas_Tutorial tutorialS showScreen introSkirmish USF Petrovich false");
        var shown = Run("show Canvas_Tutorial");
        Assert.Contains("buttonRightText: CONTINUE", shown);
        Assert.Contains(Audio.tutStringUSF[1].Split('\n')[0], string.Join("\n", shown));
        Assert.True(Audio.tutorialProgress[0] && Audio.tutorialProgress[1]);
        Assert.Equal("characterImage2", Get<tutorialS>("Canvas_Tutorial").characterDisplay.GetComponent<UnityEngine.UI.Image>().sprite.name);

        Run("call MGR_Game_Test audioControl dismissTutorialCanvas false");
        Assert.False(Audio.Canvas_Tutorial.activeSelf);
        Assert.False(Audio.tutorialActive);
        Assert.True(ES2.LoadArray<bool>("starlighttactics.dat?tag=tutorialProgress")[1]);

        Run("call Canvas_Tutorial tutorialS nextHint", "call Canvas_Tutorial tutorialS nextHint");
        Assert.Contains("hintCounter: 2 of 8", Run("show Canvas_Tutorial"));
        Run("call Canvas_Tutorial tutorialS dismissHints", "call Canvas_Tutorial tutorialS dismissHints");
        Assert.False(Audio.Canvas_Tutorial.activeSelf);

        Run("call MGR_Game_Test audioControl resetTutorial");
        Assert.True(Audio.tutorialActive);
        Assert.DoesNotContain(true, ES2.LoadArray<bool>("starlighttactics.dat?tag=tutorialProgress"));
    }

    [Fact]
    public void IntroReportOpensTheCampaignScreen()
    {
        Run("call MGR_Game_Test audioControl playNewsReport 1 fe");
        Assert.True(Audio.Canvas_News.activeSelf);
        Assert.Contains("textNewsTitle: FIFTY MILLION PEOPLE DEAD WORLDWIDE", Run("show MGR_Game_Test"));
        Assert.True(Audio.introReportUSFPlayed[1]);
        Assert.NotNull(GameObject.Find("newsThemeSound(Clone)"));

        Run("call MGR_Game_Test audioControl dismissNewsReport");
        Assert.False(Audio.Canvas_News.activeSelf);
        Assert.True(Get<MGR_UI>("MGR_UI").Canvas_CampaignScreen.activeSelf);
    }

    [Fact]
    public void ExitReportUnlocksTheNextShipsAndReturnsToTheFrontEnd()
    {
        StartCampaign(3);
        Run("set MGR_Game_Test MGR_GameS curCampaignMission 5", "call MGR_Game_Test audioControl playNewsReport 2 inGame",
            "call MGR_Game_Test audioControl dismissNewsReport");

        Assert.True(Get<shipNames>("MGR_shipInformation").unlocked[11]);
        Assert.Contains("textNotify: USF STEALTH SHIP is now available for requisition at SpaceDock", Run("show MGR_Game_Test"));
        Run("call MGR_Game_Test audioControl dismissNotify", "frames 1");
        Assert.Equal("starlightFE", Engine.currentScene);
    }

    [Fact]
    public void DisplaySettingsSwitchAssetsAndResolution()
    {
        Run("call MGR_Game_Test audioControl setHDResolution true", "call MGR_Game_Test audioControl setReferenceResolution Canvas_SingleMission 2048 1536");

        Assert.True(GameObject.Find("dispHDAssets0").activeSelf);
        Assert.Null(GameObject.Find("dispSDAssets0"));
        var scaler = Get<UnityEngine.UI.CanvasScaler>("Canvas_SingleMission");
        Assert.Equal(new[] { 2048f, 1536f }, new[] { scaler.referenceResolution.x, scaler.referenceResolution.y });
    }
}
