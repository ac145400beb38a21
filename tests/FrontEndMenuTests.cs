/*
 * Drives the front end through the test host's text commands and checks what its menus show and
 * store. It covers the skirmish screen's ship slots, the campaign setup's owned-ship rule and its
 * route to the dock, the gear button into upgrades, the campaign briefing and map, upgrade
 * purchases in both modes, and which store achievements reach on each platform. Each test types
 * commands with Run, which returns only the lines printed by that call, then reads components
 * found by object name through Get. Setup and Menu call Get on every access, so they look up
 * whatever object holds the name after a scene load or restart.
 */
using Steamworks;
using UnityEngine;
using Xunit;

// Jobs: the front end's menus, skirmish setup, the campaign screen, upgrades and achievements.
public class FrontEndMenuTests : Game
{
    cSingleMission Setup => Get<cSingleMission>("Canvas_SingleMission");
    MGR_UI Menu => Get<MGR_UI>("MGR_UI");

    [Fact]
    public void SkirmishSlotsStepThroughTheWholeFleetSkippingPickedOnes()
    {
        // setInitial fills the slots with their starting ships and Visibility lays out the screen
        // before any stepping. Slot 0 is the first right-hand (USF) slot and slot 6 the first
        // left-hand (NAN) one, as the asserts on rightShip[0] and leftShip[0] show.
        Run("call Canvas_SingleMission cSingleMission setInitial", "call Canvas_SingleMission cSingleMission Visibility");

        // One forward step from the starting picks moves slot 0 to ddAlamo and slot 6 to ffAres.
        // The name text, the hull-number text and the right arrow's sprite all follow the step.
        var shown = Run("call Canvas_SingleMission cSingleMission buttonNextShip 0",
            "call Canvas_SingleMission cSingleMission buttonNextShip 6", "show Canvas_SingleMission");
        Assert.Contains("USFShipText0: USF ddAlamo", shown);
        Assert.Contains("USFShipNumber0: SDD-02", shown);
        Assert.Contains("NANShipText0: NAN ffAres", shown);
        Assert.Contains("NANShipNumber0: SFF-02", shown);
        Assert.Equal("spriteShip1", Get<UnityEngine.UI.Image>("ButtonRightShip0").sprite.name);

        // selectUSFShip 1 opens a second right-hand slot. The test expects stepping it to land on
        // ddSunTzu while slot 0 holds ddAlamo, which is the name's claim that picked ships are
        // skipped.
        Run("call Canvas_SingleMission cSingleMission selectUSFShip 1", "call Canvas_SingleMission cSingleMission buttonNextShip 1");
        Assert.Equal(new[] { eShipID.ddAlamo, eShipID.ddSunTzu }, new[] { Setup.rightShip[0], Setup.rightShip[1] });
        // A step back from ddAlamo returns slot 0 to ddColinPowell.
        Run("call Canvas_SingleMission cSingleMission buttonPreviousShip 0");
        Assert.Equal(eShipID.ddColinPowell, Setup.rightShip[0]);
        // Slot 6 started on ffAthena, since one forward step gave ffAres and one back step returns
        // to ffAthena. The second back step from there is expected to reach tTanker5, so the left
        // list runs past its frigates to the tankers.
        Run("call Canvas_SingleMission cSingleMission buttonPreviousShip 6");
        Assert.Equal(eShipID.ffAthena, Setup.leftShip[0]);
        Run("call Canvas_SingleMission cSingleMission buttonPreviousShip 6");
        Assert.Equal(eShipID.tTanker5, Setup.leftShip[0]);
    }

    [Fact]
    public void TheSkirmishScreenOpensShowingItsPlayersAndThePlanetStartWillUse()
    {
        // Two intro frames are enough to be in battle with ship 1 against ship 201. loadFE returns
        // to the front end, and the three frames let that scene come up before setInitial
        // refreshes the skirmish screen.
        StartSkirmish(new[] { 1 }, new[] { 201 }, introFrames: 2);
        Run("call MGR_Mission_UI MGR_MissionUI loadFE", "frames 3", "call Canvas_SingleMission cSingleMission setInitial");

        var shown = Run("show Button_RightPlayer", "show Button_LeftPlayer", "show Button_Planet");
        // FindAll keeps only the Button_ lines, in the order the three show commands ran.
        Assert.Equal(new[] { "Button_RightPlayer: human1", "Button_LeftPlayer: CPU", "Button_Planet: Earth" }, shown.FindAll(line => line.StartsWith("Button_")));
    }

    [Fact]
    public void NewPlayersCampaignSlotStaysOnTheDefaultShipAndMoreNeedTheDock()
    {
        // In campaign mode, the test expects the next button to leave slot 0 on ddColinPowell, the
        // one ship a fresh save owns.
        Run("set MGR_UI MGR_UI campaignMode true", "call Canvas_SingleMission cSingleMission setInitial",
            "call Canvas_SingleMission cSingleMission buttonNextShip 0");
        Assert.Equal(eShipID.ddColinPowell, Setup.rightShip[0]);

        Run("call Canvas_SingleMission cSingleMission selectUSFShip 1");
        // Opening a second campaign slot with one ship owned raises a two-button popup. Button 0,
        // SPACEDOCK, makes the dock scene current one frame later.
        Assert.Equal(new[] { "dispPopupText: You need to requisition another ship", "Button_Popup0: SPACEDOCK", "Button_Popup1: OK" },
            Run("show MGR_UI"));
        Run("call MGR_UI MGR_UI buttonPopup 0", "frames 1");
        Assert.Equal("starlightSpaceDock", Engine.currentScene);
    }

    [Fact]
    public void CampaignSetupStartsFromTheFirstOwnedShip()
    {
        // Ownership of index 1 is cleared and index 4 set, and setupFirstShip is expected to put
        // ddMoscow in slot 0. The twenty frames let the screen settle before its texts and objects
        // are read.
        Run("set MGR_UI MGR_UI campaignMode true", "set SaveGame persistantSave PshipOwned[1] false",
            "set SaveGame persistantSave PshipOwned[4] true",
            "call Canvas_SingleMission cSingleMission setInitial", "call Canvas_SingleMission cSingleMission setupFirstShip",
            "call Canvas_SingleMission cSingleMission Visibility", "frames 20");

        Assert.Equal(eShipID.ddMoscow, Setup.rightShip[0]);
        Assert.Contains("USFShipText0: USF ddMoscow", Run("show Canvas_SingleMission"));
        Assert.True(Setup.Background.activeSelf);
        // The campaign setup shows its background but hides the left-hand ship buttons.
        Assert.False(Setup.Button_LeftShips.activeSelf);
    }

    [Fact]
    public void GearButtonOpensTheUpgradesOnTheSlotsShip()
    {
        // The upgrades canvas is switched off first, so the assert proves that configShip opens
        // it. Slot 6 holds ffAthena after setInitial, and the canvas shows that ship's number and
        // name.
        Run("call Canvas_SingleMission cSingleMission setInitial", "call Canvas_Upgrades GameObject SetActive false",
            "call Canvas_SingleMission cSingleMission configShip 6");

        Assert.True(Get<MGR_UI>("MGR_UI").Canvas_Upgrades.activeSelf);
        Assert.Contains("dispFocusedShipName: SFF-01 NAN ffAthena", Run("show Canvas_Upgrades"));
    }

    [Fact]
    public void CampaignScreenShowsAMissionAndItsAwards()
    {
        // Mission 12 is marked reached at lieutenant level. displayCampaignInfo 12 then fills the
        // date, the arena and the CP reward for each difficulty.
        Run("set SaveGame persistantSave lieutenantReachedUSF[12] true");

        var shown = Run("call MGR_CampaignUSF MGR_CampaignS displayCampaignInfo 12", "show MGR_CampaignUSF");

        Assert.Contains("dispTextDate: 19 MARCH 2112", shown);
        Assert.Contains("dispTextArena: SATURN PROXIMITY", shown);
        // The expected strings keep each text's exact spacing, which differs between the three
        // rewards.
        Assert.Contains("text_EasyCPs: + 0 CPs", shown);
        Assert.Contains("text_MediumCPs:  +2500 CPs", shown);
        Assert.Contains("text_HardCPs: + 3750 CPs", shown);
        Assert.True(GameObject.Find("dispVictory0").activeSelf);
        Assert.True(Get<MGR_CampaignS>("MGR_CampaignUSF").enemyShipImage[2].activeSelf);
        // The mission's date also lands in MGR_GameS.textDate, after a comma and a space.
        Assert.Equal("19 MARCH 2112", Get<MGR_GameS>("MGR_Game_Test").textDate.Split(", ")[1]);
        // Briefing mission 12 also renames ship 209 in the name table.
        Assert.Equal("SFF-02 NAN Hera", Get<shipNames>("MGR_shipInformation").shipName[209]);

        // setDifficultyLevel 3 is read back as eDifficulty 3. setShip 12 4 205 is expected to put
        // ffHermes in mission 12's fourth enemy slot. changeShipName sets ship 205's decal name,
        // and acquireUpgrade 205 9 sets its shields flag in the campaign-enemy table.
        Run("call MGR_CampaignUSF MGR_CampaignS setDifficultyLevel 3",
            "call MGR_CampaignUSF MGR_CampaignS setShip 12 4 205",
            "call MGR_CampaignUSF MGR_CampaignS changeShipName 205 Vesta 31 SFF",
            "call MGR_CampaignUSF MGR_CampaignS acquireUpgrade 205 9 false");
        var campaign = Get<MGR_CampaignS>("MGR_CampaignUSF");
        Assert.Equal((eDifficulty)3, campaign.difficultyLevel);
        Assert.Equal(eShipID.ffHermes, campaign.enemyShip_04[12]);
        Assert.Equal("Vesta", Get<shipNames>("MGR_shipInformation").decalShipName[205]);
        Assert.True(Get<campaignEnemyS>("MGR_Game_Test").PshieldsPresent[205]);

        // Each mission names its ships itself; one that renames none leaves the class's names.
        var names = Get<shipNames>("MGR_shipInformation");
        Run("call MGR_CampaignUSF MGR_CampaignS displayCampaignInfo 13");
        Assert.Equal("SFF-03 NAN Demeter", names.shipName[210]);
        Run("call MGR_CampaignUSF MGR_CampaignS displayCampaignInfo 10");
        // The expected name is built from the enum's own name for 209, so the assert does not
        // hard-code the class name.
        Assert.Equal("SFF-09 NAN " + (eShipID)209, names.shipName[209]);
    }

    [Fact]
    public void CampaignMapCentresOnTheLastMissionAndFollowsTheMouse()
    {
        // With mission 12 as the last one reached, reloading the front-end scene centres the map
        // at (-100, -40). The drag from (500, 300) to (560, 250) moves by (+60, -50), and three
        // frames later the map has moved the same amount, to (-40, -90).
        Run("set MGR_Game_Test MGR_GameS lastMissionReachedUSF 12", "scene starlightFE");
        Transform map = GameObject.Find("Canvas_CampaignUSF").transform;
        Assert.Equal(new[] { -100f, -40f }, new[] { map.position.x, map.position.y });

        Run("drag 500 300 560 250", "frames 3");

        Assert.Equal(new[] { -40f, -90f }, new[] { map.position.x, map.position.y });
    }

    [Fact]
    public void TheMapAndTheIntroReportFollowAWonMissionOverARestart()
    {
        // Captain rank in mission 4 is saved, and the game restarts on the same save folder. The
        // map's x then sits at -250, and entering the campaign marks index 5 of the USF intro
        // reports as played.
        Run("set SaveGame persistantSave captainReachedUSF[4] true", "call SaveGame persistantSave SetSaveInfo");
        Restart();
        Assert.Equal(-250f, GameObject.Find("Canvas_CampaignUSF").transform.position.x);

        Run("call MGR_UI MGR_UI loadGameScreenCampaign");
        Assert.True(Get<audioControl>("MGR_Game_Test").introReportUSFPlayed[5]);
    }

    [Fact]
    public void GearShowsTheBalanceOfTheModeInHand()
    {
        // In campaign mode the upgrades screen shows commandPts, 500 here, as its balance.
        Run("set MGR_Game_Test MGR_GameS commandPts 500", "set MGR_UI MGR_UI campaignMode true", "call Canvas_SingleMission cSingleMission setInitial",
            "call Canvas_SingleMission cSingleMission configShip 0");
        Assert.Contains("dispAmountCPs: 500", Run("show Canvas_Upgrades"));
    }

    [Fact]
    public void AfterAResetTheCampaignSetupHasTheDefaultShip()
    {
        // resetData restores the starting ownership, with index 1 owned, whatever was set just
        // before it.
        Run("set SaveGame persistantSave PshipOwned[2] true", "call SaveGame persistantSave resetData");
        Assert.True(Get<persistantSave>("SaveGame").PshipOwned[1]);

        Run("set MGR_UI MGR_UI campaignMode true", "call Canvas_SingleMission cSingleMission setInitial", "frames 20");
        Assert.Equal(eShipID.ddColinPowell, Get<cSingleMission>("Canvas_SingleMission").rightShip[0]);
    }

    [Fact]
    public void SkirmishUpgradeIsBoughtAfterAddingCPs()
    {
        // In skirmish mode the purchase popup offers OK or ADD 10000 CPs when the balance is
        // short. Button 1 adds them and button 0 confirms the 500 CP upgrade, so the balance goes
        // 0 + 10000 − 500 = 9500.
        Run("call Canvas_Upgrades cUpgradeS setFocusedShip ddAlamo", "call Canvas_Upgrades cUpgradeS purchaseAreYouSure");
        Assert.Equal(new[] { "dispPopupText: INADEQUATE CPS FOR THIS PURCHASE", "Button_Popup0: OK", "Button_Popup1: ADD 10000 CPs" },
            Run("show MGR_UI"));

        Run("call MGR_UI MGR_UI buttonPopup 1", "call Canvas_Upgrades cUpgradeS purchaseAreYouSure");
        Assert.Equal(new[] { "dispPopupText: PURCHASE THIS UPGRADE FOR 500 CPS?", "Button_Popup0: YES", "Button_Popup1: NO" },
            Run("show MGR_UI"));
        Run("call MGR_UI MGR_UI buttonPopup 0");

        Assert.Equal(9500, Menu.skirmishCPs);
        // skirmishS sits on the same object as MGR_GameS. The focused ship ddAlamo is index 2 in
        // its tables.
        Assert.True(Get<MGR_GameS>("MGR_Game_Test").GetComponent<skirmishS>().PplasmaAPPresent[2]);
        Assert.Contains("dispAmountCPs: 9500", Run("show Canvas_Upgrades"));
        Assert.Contains("dispInstallStatus: Installed", Run("show Canvas_Upgrades"));
        Run("call Canvas_Upgrades cUpgradeS purchaseAreYouSure");
        Assert.Equal(new[] { "dispPopupText: UPGRADE ALREADY PRESENT", "Button_Popup0: OK" }, Run("show MGR_UI"));
        // A second purchase of an installed upgrade only warns. focusNextUpgrade false then moves
        // from the PplasmaAPPresent upgrade to plasmaHEASPresent.
        Run("call Canvas_Upgrades cUpgradeS focusNextUpgrade false");
        Assert.Equal(eUpgrade.plasmaHEASPresent, Get<cUpgradeS>("Canvas_Upgrades").focusedUpgrade);
    }

    [Fact]
    public void CampaignUpgradeSpendsCommandPointsAndIsSaved()
    {
        // Campaign CPs go 600 − 500 = 100. Both the balance and the upgrade flag are read back
        // from the save file through ES2 tags.
        Run("set MGR_UI MGR_UI campaignMode true", "set MGR_Game_Test MGR_GameS commandPts 600",
            "call Canvas_Upgrades cUpgradeS setFocusedShip ddAlamo", "call Canvas_Upgrades cUpgradeS purchaseAreYouSure",
            "call MGR_UI MGR_UI buttonPopup 0");

        Assert.Equal(100, ES2.Load<int>("starlighttactics.dat?tag=commandPts"));
        Assert.True(ES2.LoadArray<bool>("starlighttactics.dat?tag=PplasmaAPPresent")[2]);
        Assert.Contains("dispAmountCPs: 100", Run("show Canvas_Upgrades"));

        // The next upgrade costs more than the 100 left. With in-app purchase off, the popup
        // offers only OK. Once allowInAppPurchase is on, button 1 opens the purchase canvas and
        // leaves commandPts at 100.
        Run("call Canvas_Upgrades cUpgradeS focusNextUpgrade false", "call Canvas_Upgrades cUpgradeS purchaseAreYouSure");
        Assert.Equal(new[] { "dispPopupText: INADEQUATE CPS FOR THIS PURCHASE", "Button_Popup0: OK" }, Run("show MGR_UI"));

        Run("set MGR_Game_Test MGR_GameS allowInAppPurchase true", "call Canvas_Upgrades cUpgradeS purchaseAreYouSure",
            "call MGR_UI MGR_UI buttonPopup 1");
        Assert.True(Menu.Canvas_PurchaseCPs.activeSelf);
        Assert.Equal(100, Get<MGR_GameS>("MGR_Game_Test").commandPts);
    }

    [Fact]
    public void AchievementsGoToTheStoreOfThePlatform()
    {
        // Both fakes keep their records on static members, which outlive a single test, so they
        // are cleared first.
        Social.reported.Clear();
        SteamUserStats.achievementsSet.Clear();

        // Before any platform command, only the award line is logged. The Windows player also sets
        // the Steam achievement ach_04. The iPhone player reports ach_05 at 100 through Social
        // while the log shows its failure line, and the reset logs both its start and its failure.
        var logged = Run("call MGR_Game_Test achievements ReportAchievement 3",
            "platform WindowsPlayer", "call MGR_Game_Test achievements ReportAchievement 4",
            "platform IPhonePlayer", "call MGR_Game_Test achievements ReportAchievement 5",
            "call MGR_Game_Test achievements ResetAllAchievements");

        Assert.Equal(new[] { "Awarded Achievement: 3", "Awarded Achievement: 4", "Steam achievement: ach_04",
            "Awarded Achievement: 5", "Failed to report achievement", "Reset Achievements", "Reset failed." }, logged);
        Assert.Equal(new[] { "ach_04" }, SteamUserStats.achievementsSet);
        Assert.Equal(new[] { ("ach_05", 100.0) }, Social.reported);
    }
}
