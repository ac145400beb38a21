/*
 * Holds the player's settings and front-end presentation for whichever scene is loaded: music and
 * effect volume, light brightness, camera scroll speed, turn method, shader detail, shadows, the
 * move helper, the tutorial and the campaign news reports. gameAwareness finds the scene's manager
 * object by name and sets gameMode, and several setters call it first so they act on the lights,
 * camera or ship of the current scene. Start builds the tutorial and news text, writes defaults
 * when no settings are saved and loads the tutorial state. setInitialValues loads the saved
 * settings into the sliders and toggles and finds the music source. Each setting is stored under
 * its own tag in one save file, and Update runs the music cross-fade that outcomeMusic arms.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class audioControl : MonoBehaviour {

    /// <summary>
    /// Scene manager objects set by gameAwareness: MGR_UIO in the front end, MGR_Mission_UI and
    /// MGR_Music during a mission, MGR_SpaceDock in the SpaceDock. Null checks on these fields
    /// decide which scene's camera or ship a setter reaches.
    /// </summary>
    public GameObject                MGR_UIO;
    public GameObject                MGR_Mission_UI;
    public GameObject                MGR_SpaceDock;
    public GameObject                MGR_Music;

    /// <summary>
    /// Chosen by gameAwareness and overwritten by playNewsReport. It picks the branch in
    /// changeBrightness, setShadows, dismissOptions and dismissNewsReport, so a stale value sends
    /// those calls to the wrong manager.
    /// </summary>
    public eGameMode                 gameMode;
    public int                       specGameMode;

    public GameObject                Canvas_Options;
    public GameObject                Canvas_Tutorial;
    public GameObject                Canvas_News;
    public GameObject                Canvas_Notify;

    /// <summary>
    /// Each toggle's isOn is compared with its flag in toggleTutorial, toggleNormals and
    /// toggleHelp, and those methods act only when the two differ.
    /// </summary>
    public GameObject                Button_ToggleTutorial;
    public GameObject                Button_ToggleNormals;
    public GameObject                Button_ToggleHelper;
    public GameObject                textTurnMethod;

    // NEWS VARS
    public int                       newsReportsUSF;
    public int                       newsReportsNAN;
    public GameObject                imageNews;
    public GameObject                textNewsTime;
    public GameObject                textNewsShow;
    public GameObject                textNewsSubject;
    public GameObject                textNewsTitle;
    public GameObject                textNewsOtherHeadline;
    public GameObject                textNewsSubTitle;
    /// <summary>
    /// Every per-report array here shares one index, the report number. Start sizes all of them
    /// except imageNewsUSF to newsReportsUSF, so imageNewsUSF takes its length from the scene and
    /// must reach any report number passed to playNewsReport.
    /// </summary>
    public Sprite[]                  imageNewsUSF;
    public string[]                  textNewsTimeUSF;
    public string[]                  textNewsShowUSF;
    public string[]                  textNewsSubjectUSF;
    public string[]                  textNewsTitleUSF;
    public string[]                  textNewsOtherHeadlineUSF;
    public int[]                     numScreens;
    public string[]                  textNewsSubTitleUSF;
    public string[]                  textNewsSubTitleUSF2;
    public string[]                  textNewsSubTitleUSF3;
    /// <summary>
    /// A report marked in introReportUSF is one shown from the front end, and one in exitReportUSF
    /// is shown after a mission. The Played arrays record which ones playNewsReport has already
    /// shown.
    /// </summary>
    public  bool[]                   introReportUSF;
    public  bool[]                   introReportUSFPlayed;
    public  bool[]                   exitReportUSF;
    public  bool[]                   exitReportUSFPlayed;

    public Sprite[]                  imageNewsNAN;
    public string[]                  textNewsTimeNAN;
    public string[]                  textNewsShowNAN;
    public string[]                  textNewsSubjectNAN;
    public string[]                  textNewsTitleNAN;
    public string[]                  textNewsOtherHeadlineNAN;
    public string[]                  textNewsSubTitleNAN;
    public  bool[]                   introReportNAN;
    public  bool[]                   exitReportNAN;

    /// <summary>
    /// Template object that playNewsTheme copies for each news report.
    /// </summary>
    public GameObject                newsThemeSound;

    //MESSAGE VARS
    public GameObject                textNotify;

    //AUDIO VARS
    public AudioSource               audioMusic;
    /// <summary>
    /// The clip that Update puts on the music source once the fade-out reaches zero.
    /// </summary>
    public AudioClip                 fadeAudioClip;
    public GameObject                sliderMusic;
    public GameObject                sliderSoFX;
    /// <summary>
    /// Both volumes are scrollbar values from 0 to 1. volumeMusic is applied to the music source
    /// alone, and volumeSoFX goes to AudioListener.volume.
    /// </summary>
    public float                     volumeMusic;
    public float                     volumeSoFX;
    public float                     holdVol;
    /// <summary>
    /// Cross-fade state set by outcomeMusic and used by Update. fadeOut and fadeIn are the current
    /// ramp volumes, changeMusic allows a single clip swap, and crossFade keeps the ramp running.
    /// </summary>
    public float                     fadeOut;
    public float                     fadeIn;
    public bool                      changeMusic;
    public bool                      crossFade;

    //DISPLAY VARS
    public GameObject                sliderBrightness;
    /// <summary>
    /// Raw scrollbar positions. changeBrightness turns brightness into a light multiplier, and
    /// changeScrollSpeed scales scrollSpeed for the platform.
    /// </summary>
    public float                     brightness;
    public GameObject                sliderScrollSpeed;
    public float                     scrollSpeed;
    /// <summary>
    /// These start true, but setInitialValues overwrites both with saved values.
    /// </summary>
    public bool                      helperActive = true;
    public bool                      normalsActive = true;
    /// <summary>
    /// Two alternative sets of objects; setHDResolution turns one set on and the other off.
    /// </summary>
    public GameObject[]              dispSDAssets;
    public GameObject[]              dispHDAssets;

    //TUTORIAL VARS
    public bool                      tutorialActive;
    /// <summary>
    /// Saved as an int and loaded back by casting, so eTutorialScreen's member values must not
    /// change between saves.
    /// </summary>
    public eTutorialScreen           tutorialScreen;
    public bool                      tutorialCompleted;
    /// <summary>
    /// Sized to the tutorial strings in Start with one flag per string, then replaced by the saved
    /// array whenever one exists.
    /// </summary>
    public bool[]                    tutorialProgress;
    public string[]                  tutStringUSF;

    /// <summary>
    /// Runs in order: tutorial text, scene detection, news arrays and text, turn-method label,
    /// first-run defaults, then the saved tutorial state. setupNews and displayTurnMethod depend on
    /// the arrays and references set up before them.
    /// </summary>
    public virtual void Start() {
        Canvas_News.SetActive( false );

        tutStringUSF = new string[System.Enum.GetValues( typeof( eTutorialProgress ) ).Length];
        // This literal holds 25 entries and replaces the array allocated on the line above; the
        // first two entries are the same text. Entries 4 and 8 to 10 may be replaced just below,
        // depending on the game manager's settings.
        tutStringUSF = new string[] {"Welcome to the United Star Force. I'm Fleet Admiral Jack Heyerdahl, and I'll be introducing you to the inner workings of Fleet Command." + "\n\n" +
            "If you choose to skip Fleet Officer training, you can always reenable it via the Options Menu.",
            "Welcome to the United Star Force. I'm Fleet Admiral Jack Heyerdahl, and I'll be introducing you to the inner workings of Fleet Command." + "\n\n" +
            "If you choose to skip Fleet Officer training, you can always reenable it via the Options Menu.",
            "This is where you choose to command a fleet in the United Star Force." + "\n\n" +
            "Just click the USF symbol to get started...",
            "You'll be able to choose the next mission here, as well as configuring your fleet." + "\n\n" +
            "At the top left of the screen is access to the SpaceDock, where the fleet is berthed between deployments.",
            "And pay attention to your Command Points (or CPs). They measure your influence within the fleet and are what you will use for purchases from the USF Shipyards." + "\n\n" +
            "CPs are awarded for victories but can also be acquired by tapping the Command Points button.",
            "To manage which ships you take into combat, you click on the right and left arrows to step through your fleet one by one or the center icon to step through by class of ship." + "\n\n" +
            "The gear on the side provides you access to the upgrades for each ship.",
            "Here you'll be able to access intel on the suspected enemy ships in this engagement." + "\n\n" +
            "Just choose your level of difficulty and hit the Start Mission button. Once you launch, Captain Petrovich of the USF Independence will continue your training.",
            "It is here that you can upgrade the currently selected ship." + "\n\n" +
            "Choose your upgrades carefully - they are not removable and are not transferable between ships.",
            "Sergeant Rand Johnson here - I run this operation and have been ordered to familiarize you with the workings of the SpaceDock." + "\n\n" +
            "From here, you can access the screens to order new ships, check their delivery status, initiate repairs and decommission ships.",
            "To order a new ship from the USF Shipyards, just select the ship you want on the left and hit the order button on the right." + "\n\n" +
            "If you want to monitor the delivery, visit the Delivery Status screen by backing to the main SpaceDock menu then selecting Delivery Status.",
            "While we're at a state of war with the NAN, deliveries can take a while. You can however use some of your Command Points to rush delivery.",
            "You can inspect your fleet and order repairs to those ships that were damaged." + "\n\n" +
            "To start repairs, just click through the ships until you find a damaged vessel and click on the repair icon to the right. An MCV (or MultiPurpose Construction Vehicle) will get started right away.",
            "My crews are also prepared to install upgrades to the fleet, including better weapons, defenses and even dedicated repair crews if that's what you want. Just choose a ship and upgrade." + "\n\n" +
            "But remember, upgrades are permanent and can't be transferred from ship to ship.",
            "If you feel like it would be better to scrap a ship rather than repair it, or you just decide you don't want one any more, you can send it back to the shipyard." + "\n\n" +
            "Just select the ship to return and click on the right icon - you'll receive some CPs for doing so.",
            "Skirmish Mode is a great place to experiment with new ships, upgrades and strategies and test your skills against AI enemies and other humans." + "\n\n" +
            "You can set the starting CPs and use them as you wish - they don't count in the campaign.",
            "To manage which ships you take into combat, you click on the right and left arrows to step through your fleet one by one or the center icon to step through by class of ship." + "\n\n" +
            "The gear on the side provides you access to the upgrades for each ship.",
            "Set up the players, set your region in space, and then start the mission.  Captain Petrovich of the USF Independence will take over your training once you deploy in your combat zone.",
            "It is here that you can upgrade the currently selected ship." + "\n\n" +
            "Remember, this is skirmish mode, so the upgrades are only valid for the current combat mission, and they do not carry over to your permanent fleet.",
            "Privet! Captain Genna Petrovich of the USF Independence here. Welcome to the battleground." + "\n\n" +
            "Combat is done in phases - move first, then weapons and defense.",
            "When moving your ship, you must remember that you are traversing three dimensions - controlling heading, pitch and roll." + "\n\n" +
            "Use the three sliders to adjust your course, and the speed control in the lower right to adjust velocity.",
            "To help you to visualize your course, there is a holographic beacon that gives you an idea of where your maneuvers will take you. You can see it adjust as you change parameters." + "\n\n" +
            "The three displays in the middle can be selected to reset your course.",
            "You must choose between weapons and defenses - if you choose to fire a plasma weapon, you will be able to use your heading and pitch sliders in conjunction with laser sights to lock onto your enemy.",
            "The trick to accurate aiming is to get the laser targets close to the enemy, then tap on the enemy target - this will center the camera on it." + "\n\n" +
            "Then use the green fine adjustment button, located near the heading and pitch sliders, to seal the deal.",
            "You can also choose to retreat by creating an Einstein-Rosen (or E-R) bridge, or deploy other upgrades." + "\n\n" +
            "Finally, you can elect to do nothing, and give control over to your enemy.",
            "This completes your Combat Fleet training. Feel free to restart the Fleet Officer Training through Options if you need a refresher course." + "\n\n" +
            "Best of luck, Commander! Do Svidaniya!"};

        // Making tutorialProgress the same length as the strings gives each tutorial screen its
        // own done flag.
        int length = tutStringUSF.Length;
        tutorialProgress = new bool[length];
        // Called here so gameMode and the manager references are set before defaults are written
        // or brightness and scroll speed are applied below.
        gameAwareness();

        // 51 reports, numbered 0 to 50. Each text array gets this length, so no report number may
        // go past 50.
        newsReportsUSF = 51;
        textNewsTimeUSF = new string[newsReportsUSF];
        textNewsShowUSF = new string[newsReportsUSF];
        textNewsSubjectUSF = new string[newsReportsUSF];
        textNewsTitleUSF = new string[newsReportsUSF];
        textNewsOtherHeadlineUSF = new string[newsReportsUSF];
        numScreens = new int[newsReportsUSF];
        textNewsSubTitleUSF = new string[newsReportsUSF];
        textNewsSubTitleUSF2 = new string[newsReportsUSF];
        textNewsSubTitleUSF3 = new string[newsReportsUSF];
        introReportUSF = new bool[newsReportsUSF];
        introReportUSFPlayed = new bool[newsReportsUSF];
        exitReportUSF = new bool[newsReportsUSF];
        exitReportUSFPlayed = new bool[newsReportsUSF];

        // MGR_GameS must be on the same GameObject. Without in-app purchase, entry 4 keeps the
        // Command Points text but leaves out buying them.
        if ( !( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).allowInAppPurchase )
            tutStringUSF[4] = "And pay attention to your Command Points (or CPs). They measure your influence within the fleet and are what you will use for purchases from the USF Shipyards." + "\n\n" +
              "CPs are awarded for victories in both Campaign and Skirmish missions.";
        // A waitTime of zero or less means ships arrive at once, so the SpaceDock lines that
        // mention delivery status and rushing delivery are replaced.
        if ( ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).waitTime <= 0 ) {
            tutStringUSF[8] = "Sergeant Rand Johnson here - I run this operation and have been ordered to familiarize you with the workings of the SpaceDock." + "\n\n" +
                "From here, you can access the screens to order new ships, initiate repairs and decommission ships.";
            tutStringUSF[9] = "To order a new ship from the USF Shipyards, just select the ship you want on the left and hit the order button on the right.  It'll be here in the blink of an eye.";
            tutStringUSF[10] = "Remember to use your Command Points wisely - they don't grow on trees.";
        }

        // Every report shares one show name; setupNews fills the other fields only for the reports
        // it defines.
        for ( int i = 0; i < newsReportsUSF; i++ )
            textNewsShowUSF[i] = "POLITICAL VIEW";

        // This must run after the arrays above are allocated, since setupNews writes into them by
        // index.
        setupNews();

        // Shows the turn method the game manager already holds; setInitialValues refreshes the
        // label later if a saved value exists.
        displayTurnMethod( ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod );

        // The saved settings come back. With none saved, the defaults apply and are written, so
        // every tag setInitialValues reads exists.
        if ( !ES2.Exists( "starlighttactics.dat?tag=volumeMusic" ) ) {
            defaultSettings();
            // Order matters: defaultSettings moves the sliders, these calls copy the slider values
            // into the fields and apply them, and only then does saveVolumeLevels write those
            // fields. Saving first would store whatever the fields held before.
            changeVolume( 0 );
            changeVolume( 1 );
            changeBrightness();
            changeScrollSpeed();
            saveVolumeLevels();
        }
        // The tutorial state comes back as saveTutorialValues and toggleTutorial wrote it.
        if ( ES2.Exists( "starlighttactics.dat?tag=tutorialActive" ) )
            tutorialActive = ES2.Load<bool>( "starlighttactics.dat?tag=tutorialActive" );
        // saveTutorialValues writes the screen, completed and progress tags together, so the
        // presence of the progress tag is taken to mean the other two exist as well.
        if ( ES2.Exists( "starlighttactics.dat?tag=tutorialProgress" ) ) {
            tutorialScreen = (eTutorialScreen)ES2.Load<int>( "starlighttactics.dat?tag=tutorialScreen" );
            tutorialCompleted = ES2.Load<bool>( "starlighttactics.dat?tag=tutorialCompleted" );
            tutorialProgress = ES2.LoadArray<bool>( "starlighttactics.dat?tag=tutorialProgress" );
        }
    }

    /// <summary>
    /// While the tutorial is on, brings up the screen for this moment, once, spoken by Sergeant
    /// Johnson in the SpaceDock, Captain Petrovich in combat and Fleet Admiral Heyerdahl elsewhere.
    /// </summary>
    public virtual void showTutorial( eTutorialProgress which ) {
        // The speaker depends on where `which` falls in the declared order of eTutorialProgress:
        // from combatIntro onward it is Petrovich, from introSpaceDock through decommission it is
        // Johnson, and Heyerdahl otherwise. Reordering the enum changes who speaks.
        eCharacter speaker = eCharacter.Heyerdahl;
        if ( which >= eTutorialProgress.combatIntro )
            speaker = eCharacter.Petrovich;
        else if ( which >= eTutorialProgress.introSpaceDock && which <= eTutorialProgress.decommission )
            speaker = eCharacter.Johnson;
        // The speaker is worked out every time, but nothing is shown while the tutorial is off.
        if ( tutorialActive )
            ( (tutorialS)Canvas_Tutorial.GetComponent( typeof( tutorialS ) ) ).showScreen( which, eAffiliation.USF, speaker, true );
    }

    public virtual void gameAwareness() {
        // Detection goes by which manager object exists: MGR_UI means the front end, then
        // MGR_Mission_UI means a mission, and neither means the SpaceDock. Each call searches the
        // scene again, so it follows scene changes.
        MGR_UIO = GameObject.Find( "MGR_UI" );
        if ( MGR_UIO == null ) {
            MGR_Mission_UI = GameObject.Find( "MGR_Mission_UI" );
            // The SpaceDock is assumed whenever neither of the other two managers is found.
            if ( MGR_Mission_UI == null ) {
                //we are in spacedock
                MGR_SpaceDock = GameObject.Find( "MGR_SpaceDock" );
                gameMode = eGameMode.spacedock;
                specGameMode = 2;//no SoFX factor here
            } else {
                //we are in game
                gameMode = eGameMode.inGame;
                MGR_Music = GameObject.Find( "MGR_Music" );
            }
        } else {
            //we are in Core menus.
            gameMode = eGameMode.fe;
            specGameMode = 1;//provides extra factor for SoFX
        }
    }

    /// <summary>
    /// Vector2 is a struct, so the reference resolution is copied, both axes are changed and the
    /// copy is written back. Assigning to referenceResolution.x directly would not compile.
    /// </summary>
    public virtual void setReferenceResolution( GameObject currentUI, int width, int height ) {
        CanvasScaler canvasScaler = (CanvasScaler)currentUI.GetComponent( typeof( CanvasScaler ) );
        Vector2 referenceResolution = canvasScaler.referenceResolution;
        referenceResolution.x = width;
        referenceResolution.y = height;
        canvasScaler.referenceResolution = referenceResolution;
    }

    public virtual void setHDResolution( bool HD ) {
        // One set is enabled and the other disabled, so with HD true only dispHDAssets show and
        // with false only dispSDAssets show.
        for ( int i = 0; i < dispHDAssets.Length; i++ )
            dispHDAssets[i].SetActive( HD );

        for ( int i = 0; i < dispSDAssets.Length; i++ )
            dispSDAssets[i].SetActive( !HD );
    }

    //BGMs
    public virtual void playMainTheme() {
    }

    public virtual void playNewsTheme() {
        // Each report gets a new copy at this object's position. It is destroyed after 20 seconds,
        // so a longer theme is cut off.
        GameObject Themes = (GameObject)Instantiate( newsThemeSound, transform.position, transform.rotation );
        // The copy is activated explicitly, so it runs even if the template object is inactive.
        Themes.SetActive( true );
        Destroy( Themes, 20 );

    }

    public virtual void showNotify( string message ) {
        ( (UnityEngine.UI.Text)textNotify.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = message;
        Canvas_Notify.SetActive( true );
    }

    public virtual void notOKtoOrbit( bool ok ) {
        // The two checks are independent, so the camera of whichever manager is known gets the
        // flag.
        if ( MGR_Mission_UI != null )
            ( (mouseOrbitS)( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).mainCamera.GetComponent( typeof( mouseOrbitS ) ) ).oktoOrbit = ok;
        if ( MGR_SpaceDock != null )
            ( (mouseOrbitS)( (MGR_SpaceDockS)MGR_SpaceDock.GetComponent( typeof( MGR_SpaceDockS ) ) ).mainCamera.GetComponent( typeof( mouseOrbitS ) ) ).oktoOrbit = ok;
    }

    public virtual void defaultSettings() {
        ( (UnityEngine.UI.Scrollbar)sliderBrightness.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value = 0.5f;
        ( (UnityEngine.UI.Scrollbar)sliderMusic.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value = 1;
        ( (UnityEngine.UI.Scrollbar)sliderSoFX.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value = 1;
        ( (UnityEngine.UI.Scrollbar)sliderScrollSpeed.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value = 0.5f;
        ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod = eTurnMethod.alternateUnit;
        displayTurnMethod( ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod );
    }

    public virtual void changeTurnMethod() {
        ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod++;
        // Landing on simultaneous jumps to alternateSide instead, so this button never leaves
        // simultaneous selected.
        if ( ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod == eTurnMethod.simultaneous )
            ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod = eTurnMethod.alternateSide;

        displayTurnMethod( ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod );
    }

    public virtual void displayTurnMethod( eTurnMethod method ) {
        // Only the three listed members change the label; any other value leaves the previous
        // text.
        switch ( method ) {
            case eTurnMethod.alternateSide:
                ( (UnityEngine.UI.Text)textTurnMethod.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = "Turn Progression: Side";
                break;
            case eTurnMethod.alternateUnit:
                ( (UnityEngine.UI.Text)textTurnMethod.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = "Turn Progression: Unit";
                break;
            case eTurnMethod.simultaneous:
                ( (UnityEngine.UI.Text)textTurnMethod.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = "Turn Progression: Simultaneous";
                break;
        }
    }

    public virtual void changeScrollSpeed() {
        // Refreshes the manager references so the speed reaches the camera of the current scene.
        gameAwareness();
        scrollSpeed = ( (UnityEngine.UI.Scrollbar)sliderScrollSpeed.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value;
        float newSpeed;
        // The 0 to 1 slider value is doubled on iPhone and multiplied by four elsewhere, so full
        // scale gives 2 or 4 and 0.25 gives 0.5 or 1.
        if ( Application.platform == RuntimePlatform.IPhonePlayer )
            newSpeed = scrollSpeed *2;
        else
            newSpeed = scrollSpeed * 4 ;
        if ( MGR_Mission_UI != null )
            ( (mouseOrbitS)( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).mainCamera.GetComponent( typeof( mouseOrbitS ) ) ).scrollSpeed = newSpeed;
        if ( MGR_SpaceDock != null )
            ( (mouseOrbitS)( (MGR_SpaceDockS)MGR_SpaceDock.GetComponent( typeof( MGR_SpaceDockS ) ) ).mainCamera.GetComponent( typeof( mouseOrbitS ) ) ).scrollSpeed = newSpeed;
    }

    public virtual void changeBrightness() {
        gameAwareness();
        brightness = ( (UnityEngine.UI.Scrollbar)sliderBrightness.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value;
        // Two linear ranges meet at the default. Slider 0.5 gives 1.0, so each light sits at its
        // default intensity; 0.25 gives 0.5, 0.75 gives 3.5 and 1.0 gives 6.0.
        float mod;
        if ( brightness <= 0.5 )
            mod = brightness * 2;
        else
            mod = 1 + ( brightness - 0.5f ) * 10;
        // Only the manager that matches gameMode supplies the light count; with any other mode the
        // count stays 0 and the loop below does nothing.
        int numlights = 0;
        switch ( gameMode ) {
            case eGameMode.fe:
                numlights = ( (MGR_UI)MGR_UIO.GetComponent( typeof( MGR_UI ) ) ).sceneLights.Length;
                break;
            case eGameMode.inGame:
                numlights = ( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).sceneLights.Length;
                break;
            case eGameMode.spacedock:
                numlights = ( (MGR_SpaceDockS)MGR_SpaceDock.GetComponent( typeof( MGR_SpaceDockS ) ) ).sceneLights.Length;
                break;
            default: break;
        }

        // excludedLight, sceneLights and lightIntensityDefault share index j, so the three arrays
        // must have the same length in each manager.
        for ( var j = 0; j < numlights; j++ ) {
            switch ( gameMode ) {
                case eGameMode.fe: {
                        // Each intensity is computed from the stored default, not the current
                        // value, so repeated slider moves never compound. Setting 0.75 and then
                        // 0.5 gives 3.5 times the default and then exactly the default.
                        if ( !( (MGR_UI)MGR_UIO.GetComponent( typeof( MGR_UI ) ) ).excludedLight[j] )
                            ( (Light)( (MGR_UI)MGR_UIO.GetComponent( typeof( MGR_UI ) ) ).sceneLights[j].GetComponent( typeof( Light ) ) ).intensity = ( (MGR_UI)MGR_UIO.GetComponent( typeof( MGR_UI ) ) ).lightIntensityDefault[j] * mod;
                        break;
                    }
                case eGameMode.inGame: {
                        if ( !( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).excludedLight[j] )
                            ( (Light)( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).sceneLights[j].GetComponent( typeof( Light ) ) ).intensity = ( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).lightIntensityDefault[j] * mod;
                        break;
                    }
                case eGameMode.spacedock: {
                        if ( !( (MGR_SpaceDockS)MGR_SpaceDock.GetComponent( typeof( MGR_SpaceDockS ) ) ).excludedLight[j] )
                            ( (Light)( (MGR_SpaceDockS)MGR_SpaceDock.GetComponent( typeof( MGR_SpaceDockS ) ) ).sceneLights[j].GetComponent( typeof( Light ) ) ).intensity = ( (MGR_SpaceDockS)MGR_SpaceDock.GetComponent( typeof( MGR_SpaceDockS ) ) ).lightIntensityDefault[j] * mod;
                        break;
                    }
                default:
                    break;
            }
        }

    }

    public virtual void changeVolume( int source ) {
        float volume;
        // Source 0 is the music slider and 1 the effects slider; any other value changes nothing.
        switch ( source ) {
            case 0://music volume slider
                {
                    volume = ( (UnityEngine.UI.Scrollbar)sliderMusic.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value;
                    // Before setInitialValues has found the music source, only volumeMusic is
                    // updated; the source picks it up when setInitialValues assigns its volume.
                    if ( audioMusic != null ) {
                        // The music source ignores the listener's global volume, so the effects
                        // slider, which sets AudioListener.volume, never scales the music.
                        audioMusic.ignoreListenerVolume = true;
                        audioMusic.volume = volume;
                    }
                    volumeMusic = volume;
                    break;
                }
            case 1://sound volume slider
                {
                    volume = ( (UnityEngine.UI.Scrollbar)sliderSoFX.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value;
                    if ( audioMusic != null )
                        audioMusic.ignoreListenerVolume = true;
                    // AudioListener.volume scales every source that does not ignore it, so this
                    // single value acts as the effects volume.
                    AudioListener.volume = volume;
                    volumeSoFX = volume;
                    break;
                }
            default: break;
        }
    }

    public virtual void setInitialValues() {
        gameAwareness();
        // These three tags are loaded without an existence check. Start writes them on a first
        // run, so this depends on Start having run.
        volumeMusic = ES2.Load<float>( "starlighttactics.dat?tag=volumeMusic" );
        volumeSoFX = ES2.Load<float>( "starlighttactics.dat?tag=volumeSoFX" );
        brightness = ES2.Load<float>( "starlighttactics.dat?tag=brightness" );
        // Scroll speed and turn method are loaded only when present, and otherwise keep their
        // current values.
        if ( ES2.Exists( "starlighttactics.dat?tag=scrollSpeed" ) )
            scrollSpeed = ES2.Load<float>( "starlighttactics.dat?tag=scrollSpeed" );
        if ( ES2.Exists( "starlighttactics.dat?tag=turnMethod" ) ) {
            int turnMethodInt = ES2.Load<int>( "starlighttactics.dat?tag=turnMethod" );
            ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod = (eTurnMethod)turnMethodInt;
            displayTurnMethod( ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod );
        }
        Debug.Log( "Initial Values Loaded" );

        ( (UnityEngine.UI.Scrollbar)sliderMusic.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value = volumeMusic;
        ( (UnityEngine.UI.Scrollbar)sliderSoFX.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value = volumeSoFX;
        ( (UnityEngine.UI.Scrollbar)sliderBrightness.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value = brightness;
        ( (UnityEngine.UI.Scrollbar)sliderScrollSpeed.GetComponent( typeof( UnityEngine.UI.Scrollbar ) ) ).value = scrollSpeed;

        changeBrightness();
        changeScrollSpeed();

        // Takes the first object tagged BGM, so the scene must hold at least one, and with several
        // the pick follows the search order.
        GameObject[] objArray = GameObject.FindGameObjectsWithTag( "BGM" );
        audioMusic = (AudioSource)objArray[0].GetComponent( typeof( AudioSource ) );

        if ( gameMode == eGameMode.inGame ) {
            // In a mission the music clip is picked from the holder's BGM array using the game
            // manager's typePlanet as the index, and starts playing.
            BGM_Holder holder = (BGM_Holder)this.MGR_Music.GetComponent( typeof( BGM_Holder ) );
            audioMusic.audio.clip = holder.BGM[( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).typePlanet];
            audioMusic.audio.Play();
        }

        // Volumes are applied after the source is found: music on the source, effects globally,
        // with the music kept out of the global scale.
        audioMusic.audio.volume = volumeMusic;
        audioMusic.audio.ignoreListenerVolume = true;
        AudioListener.volume = volumeSoFX;
        normalsActive = ES2.Load<bool>( "starlighttactics.dat?tag=normalsActive" );
        helperActive = ES2.Load<bool>( "starlighttactics.dat?tag=helperActive" );
        // The toggles show what was loaded, so their first tap changes it.
        ( (UnityEngine.UI.Toggle)Button_ToggleNormals.GetComponent( typeof( UnityEngine.UI.Toggle ) ) ).isOn = normalsActive;
        ( (UnityEngine.UI.Toggle)Button_ToggleHelper.GetComponent( typeof( UnityEngine.UI.Toggle ) ) ).isOn = helperActive;
        ( (UnityEngine.UI.Toggle)Button_ToggleTutorial.GetComponent( typeof( UnityEngine.UI.Toggle ) ) ).isOn = tutorialActive;
        // Shaders and subshaders whose LOD is above Shader.globalMaximumLOD are skipped, so 400
        // allows the detailed ones and 100 falls back to simpler ones.
        if ( normalsActive )
            Shader.globalMaximumLOD = 400;
        else
            Shader.globalMaximumLOD = 100;
        // Shadows follow the same flag, on together with normals and off without them.
        setShadows();

    }

    /// <summary>
    /// Stores brightness, scroll speed, turn method, normals and the move helper as well as both
    /// volumes. setInitialValues reads all seven back.
    /// </summary>
    public virtual void saveVolumeLevels() {
        ES2.Save<float>( volumeMusic, "starlighttactics.dat?tag=volumeMusic" );
        ES2.Save<float>( volumeSoFX, "starlighttactics.dat?tag=volumeSoFX" );
        ES2.Save<float>( brightness, "starlighttactics.dat?tag=brightness" );
        ES2.Save<float>( scrollSpeed, "starlighttactics.dat?tag=scrollSpeed" );
        // The turn method is stored as its integer value and cast back in setInitialValues.
        int turnMethodInt = (int)( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).turnMethod;
        ES2.Save<int>( turnMethodInt, "starlighttactics.dat?tag=turnMethod" );
        ES2.Save<bool>( normalsActive, "starlighttactics.dat?tag=normalsActive" );
        ES2.Save<bool>( helperActive, "starlighttactics.dat?tag=helperActive" );
        Debug.Log( "Volume Levels Saved" );
    }

    public virtual void toggleNormals() {
        // Acts only when the flag and the toggle disagree, so a call made after code has set isOn
        // to the stored value changes nothing. The flag is flipped rather than copied from the
        // toggle.
        if ( normalsActive != ( (UnityEngine.UI.Toggle)Button_ToggleNormals.GetComponent( typeof( UnityEngine.UI.Toggle ) ) ).isOn ) {
            if ( normalsActive ) {
                Shader.globalMaximumLOD = 100;
                normalsActive = false;
            } else {
                Shader.globalMaximumLOD = 400;
                normalsActive = true;
            }
            Debug.Log( "Shader Max: " + Shader.globalMaximumLOD );

            setShadows();
            // Only this tag is saved here, at once, without waiting for saveVolumeLevels.
            ES2.Save<bool>( normalsActive, "starlighttactics.dat?tag=normalsActive" );
        }
    }

    public virtual void setShadows() {
        gameAwareness();
        // Only the light at index 1 of the current scene manager's sceneLights is changed: hard
        // shadows with normals on, none with normals off. Each manager needs at least two lights.
        if ( normalsActive ) {
            switch ( gameMode ) {
                case eGameMode.fe: {
                        ( (MGR_UI)MGR_UIO.GetComponent( typeof( MGR_UI ) ) ).sceneLights[1].light.shadows
                            = LightShadows.Hard;
                        break;
                    }
                case eGameMode.inGame: ( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).sceneLights[1].light.shadows = LightShadows.Hard; break;
                case eGameMode.spacedock: ( (MGR_SpaceDockS)MGR_SpaceDock.GetComponent( typeof( MGR_SpaceDockS ) ) ).sceneLights[1].light.shadows = LightShadows.Hard; break;
                default:
                    break;
            }
        } else {
            switch ( gameMode ) {
                case eGameMode.fe: {
                        ( (MGR_UI)MGR_UIO.GetComponent( typeof( MGR_UI ) ) ).sceneLights[1].light.shadows
                            = LightShadows.None;
                        break;
                    }
                case eGameMode.inGame: ( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).sceneLights[1].light.shadows = LightShadows.None; break;
                case eGameMode.spacedock: ( (MGR_SpaceDockS)MGR_SpaceDock.GetComponent( typeof( MGR_SpaceDockS ) ) ).sceneLights[1].light.shadows = LightShadows.None; break;
                default:
                    break;
            }
        }
    }

    public virtual void toggleHelp() {
        // Same disagreement check as toggleNormals. In a mission the current ship's move helper is
        // switched as well; elsewhere only the flag and its saved tag change.
        if ( helperActive != ( (UnityEngine.UI.Toggle)Button_ToggleHelper.GetComponent( typeof( UnityEngine.UI.Toggle ) ) ).isOn ) {
            if ( helperActive ) {
                helperActive = false;
                if ( MGR_Mission_UI != null )
                    ( (ShipMove)( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).currentControlledShip.GetComponent( typeof( ShipMove ) ) ).moveHelperActivate( false );
            } else {
                helperActive = true;
                if ( MGR_Mission_UI != null )
                    ( (ShipMove)( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).currentControlledShip.GetComponent( typeof( ShipMove ) ) ).moveHelperActivate( true );
            }
            ES2.Save<bool>( helperActive, "starlighttactics.dat?tag=helperActive" );
        }
    }

    /// <summary>
    /// The tutorial component is told which screen was dismissed. Declining also turns the tutorial
    /// off, and its toggle with it, and the state is saved either way.
    /// </summary>
    public virtual void dismissTutorialCanvas( bool accept ) {
        Canvas_Tutorial.SetActive( false );
        // Declining turns the tutorial off first, so the screen that would follow is not shown.
        if ( accept == false ) {
            tutorialActive = false;
            Canvas_Tutorial.SetActive( false );
            ( (UnityEngine.UI.Toggle)Button_ToggleTutorial.GetComponent( typeof( UnityEngine.UI.Toggle ) ) ).isOn = tutorialActive;
        }
        ( (tutorialS)Canvas_Tutorial.GetComponent( typeof( tutorialS ) ) ).dismissTutorial( tutorialScreen );
        // Saving here keeps a decline and the current screen after a restart.
        saveTutorialValues();
    }

    public virtual void toggleTutorial() {
        if ( tutorialActive != ( (UnityEngine.UI.Toggle)Button_ToggleTutorial.GetComponent( typeof( UnityEngine.UI.Toggle ) ) ).isOn ) {
            // Flips the flag once its toggle disagrees. Only tutorialActive is saved, and the
            // progress tags stay as they were.
            if ( tutorialActive )
                tutorialActive = false;
            else
                tutorialActive = true;

            Debug.Log( "Tutorial Active " + tutorialActive );
            Debug.Log( "Button State " + ( (UnityEngine.UI.Toggle)Button_ToggleTutorial.GetComponent( typeof( UnityEngine.UI.Toggle ) ) ).isOn );
            ES2.Save<bool>( tutorialActive, "starlighttactics.dat?tag=tutorialActive" );
        }
    }

    public virtual void resetTutorial() {
        // Every progress flag is cleared and the screen set to none, so each tutorial screen
        // counts as not yet seen; all four tags are then written.
        tutorialActive = true;
        tutorialCompleted = false;
        tutorialScreen = eTutorialScreen.none;
        for ( int i = 0; i < tutorialProgress.Length; i++ ) {
            tutorialProgress[i] = false;
        }
        ( (UnityEngine.UI.Toggle)Button_ToggleTutorial.GetComponent( typeof( UnityEngine.UI.Toggle ) ) ).isOn = tutorialActive;
        saveTutorialValues();
    }

    public virtual void saveTutorialValues() {
        // The progress array is saved as one entry under its own tag, and Start loads it back with
        // LoadArray.
        int tutScreenInt = (int)tutorialScreen;

        ES2.Save<bool>( tutorialActive, "starlighttactics.dat?tag=tutorialActive" );
        ES2.Save<int>( tutScreenInt, "starlighttactics.dat?tag=tutorialScreen" );
        ES2.Save<bool>( tutorialCompleted, "starlighttactics.dat?tag=tutorialCompleted" );
        ES2.Save<bool>( tutorialProgress, "starlighttactics.dat?tag=tutorialProgress" );
    }

    public virtual void dismissOptions() {
        // Closing the options hands control to the current scene's manager; any other mode does
        // nothing.
        switch ( gameMode ) {
            case eGameMode.fe:
            ( (MGR_UI)MGR_UIO.GetComponent( typeof( MGR_UI ) ) ).reloadFE(); break;
            case eGameMode.inGame: ( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).dismissOptions(); break;
            case eGameMode.spacedock: ( (MGR_SpaceDockS)MGR_SpaceDock.GetComponent( typeof( MGR_SpaceDockS ) ) ).dismissOptions(); break;
            default:
                break;
        }
    }

    public virtual void outcomeMusic( eOutcome outcome ) {
        // Arms the cross-fade in Update. Starting fadeOut at the set volume lets the old music
        // fade from where it is, and fadeIn climbs back to that same volume.
        holdVol = volumeMusic;
        fadeOut = volumeMusic;
        fadeIn = 0;
        changeMusic = true;
        crossFade = true;

        // MGR_Music is found only during a mission, so this holds only there.
        BGM_Holder holder = (BGM_Holder)MGR_Music.GetComponent( typeof( BGM_Holder ) );

        // Any outcome other than victory plays the defeat music.
        if ( outcome == eOutcome.victory )
            fadeAudioClip = holder.victoryMusic;
        else
            fadeAudioClip = holder.defeatMusic;
    }

    //setup news
    public virtual void setupNews() {
        // Only the reports defined below get text, and every one of them is marked either intro or
        // exit, never both. Report 0 and the other numbers skipped here keep null text, which
        // hides the subtitle in playNewsReport.
        introReportUSF[1] = true;
        textNewsTimeUSF[1] = "3.15.2112";
        textNewsSubjectUSF[1] = "PENTAD ATTACKS";
        textNewsTitleUSF[1] = "FIFTY MILLION PEOPLE DEAD WORLDWIDE";
        textNewsOtherHeadlineUSF[1] = "NON-ALIGNED NATIONS CLAIMS RESPONSIBILITY   USF ON HIGH ALERT";
        textNewsSubTitleUSF[1] = "Today at 2:00 PM Eastern Standard Time, devastating attacks were launched on five cities: Chicago, Shanghai, Moscow, Cairo and Tokyo.";
        exitReportUSF[2] = true;

        textNewsTimeUSF[2] = "3.15.2112";
        textNewsSubjectUSF[2] = "RELIEF EFFORT";
        textNewsTitleUSF[2] = "CHICAGO UNDER MARTIAL LAW";
        textNewsOtherHeadlineUSF[2] = "CIVILIANS WARNED TO STAY INSIDE AND STAY ALIVE";
        textNewsSubTitleUSF[2] = "The United Star Force has been deploying Galaxy transports to the five afflicted cities, delivering aid and resources to the survivors of the tragedy. There are widespread reports of dogfights with NAN forces over the cities.";
        exitReportUSF[3] = true;

        textNewsTimeUSF[3] = "3.15.2112";
        textNewsSubjectUSF[3] = "EARTH GOV";
        textNewsTitleUSF[3] = "SHOULD WE GO TO WAR WITH NAN?";
        textNewsOtherHeadlineUSF[3] = "ABU DHABI ESCAPES DISASTER: UNDETONATED NAN NUKES RECOVERED";
        textNewsSubTitleUSF[3] = "The United Earth Government has been in a closed door meeting, discussing the continued aggression from the Non-Aligned Nations. It is a foregone conclusion that our Star System will be at war.";
        exitReportUSF[4] = true;

        textNewsTimeUSF[4] = "3.16.2112";
        textNewsSubjectUSF[4] = "WORLD WAR 4";
        textNewsTitleUSF[4] = "HEYERDAHL: CONSIDER THIS THE FIRST DAY OF WORLD WAR 4";
        textNewsOtherHeadlineUSF[4] = "HEYERDAHL: THOSE RESPONSIBLE WILL BE BROUGHT TO JUSTICE";
        textNewsSubTitleUSF[4] = "The United Star Force Admiralty has vowed that those responsible for the Pentad Attacks - the Non-Aligned Nations, or NAN - would receive a 'swift and appropriate response'.";

        //NAN
        introReportUSF[5] = true;
        textNewsTimeUSF[5] = "3.16.2112";
        textNewsSubjectUSF[5] = "WORLD WAR 4";
        textNewsTitleUSF[5] = "GEN. GULEED SAMAKAB PROMISES TO DESTROY WORLD GOV";
        textNewsOtherHeadlineUSF[5] = "SAMAKAB: WE HAVE ALWAYS POSSESSED INDIVIDUAL NATIONS";
        textNewsSubTitleUSF[5] = "In his speech, General Samakab promised great prosperity and freedom for all peoples once the threat of the United Star Force and United Earth governments is removed.";
        exitReportUSF[6] = true;

        textNewsTimeUSF[6] = "3.17.2112";
        textNewsSubjectUSF[6] = "WORLD WAR 4";
        textNewsTitleUSF[6] = "USF PREPARES FOR MAJOR MARS OFFENSIVE";
        textNewsOtherHeadlineUSF[6] = "HEYERDAHL: MARS IS THE FRONT LINE   NEW SPARTA ON HIGH ALERT";
        textNewsSubTitleUSF[6] = "While medical personnel pick up the pieces on Earth, several USF fleets converge on Mars to launch a major offensive.";
        exitReportUSF[7] = true;

        textNewsTimeUSF[7] = "3.17.2112";
        textNewsSubjectUSF[7] = "WORLD WAR 4";
        textNewsTitleUSF[7] = "USF SAVES SIGMA SEVEN";
        textNewsOtherHeadlineUSF[7] = "SIGMA 7 COMMANDER: THOUSANDS OF SOULS SAVED TODAY";
        textNewsSubTitleUSF[7] = "Engineering crews have been dispatched to repair the Sigma Seven space station. The Olympus Mons Empire, a member of the NAN, has vowed to destroy any forces which approach their cities.";
        exitReportUSF[8] = true;

        textNewsTimeUSF[8] = "3.17.2112";
        textNewsSubjectUSF[8] = "WORLD WAR 4";
        textNewsTitleUSF[8] = "NEW SPARTA AND CHAFFEE CITY ON MARS DESTROYED";
        textNewsOtherHeadlineUSF[8] = "OLYMPUS MONS EMPIRE IN FLAMES    OVER 10000 PEOPLE LOST";
        textNewsSubTitleUSF[8] = "In a horrific display, the NAN has ignited nukes in two Martian cities, ambushing a large amount of USF forces in the process. What is left of the fleet presses forward to secure the planet.";
        exitReportUSF[9] = true;

        textNewsTimeUSF[9] = "3.18.2112";
        textNewsSubjectUSF[9] = "MARS VICTORY";
        textNewsTitleUSF[9] = "MARS IS LIBERATED, HARD ROAD AHEAD";
        textNewsOtherHeadlineUSF[9] = "SAMAKAB DECLARES OLYMPUS MONS SOLDIERS HEROES";
        textNewsSubTitleUSF[9] = "Grissom City has little time to cheer as medical personnel attend to the wounded and USF Marines set up defenses against NAN counterattacks.";

        introReportUSF[10] = true;
        textNewsTimeUSF[10] = "3.18.2112";
        textNewsSubjectUSF[10] = "WORLD WAR 4";
        textNewsTitleUSF[10] = "CAIRO, TOKYO, SHANGHAI RELIEF EFFORT CONTINUES";
        textNewsOtherHeadlineUSF[10] = "ASTRONOMERS SPOT SEVERAL E/R POINTS NEAR SATURN";
        textNewsSubTitleUSF[10] = "Relief organizations continue to shuttle supplies to the five afflicted cities. Local governments are reporting shortages of food, water and medical supplies as the true extent of the devastation is felt.";
        exitReportUSF[12] = true;

        textNewsTimeUSF[12] = "3.19.2112";
        textNewsSubjectUSF[12] = "RHEA RESCUE";
        textNewsTitleUSF[12] = "MARINES RESCUED ON RHEA";
        textNewsOtherHeadlineUSF[12] = "30 SURVIVORS FOUND IN COLLAPSED SUBWAY TUNNEL IN SHANGHAI";
        textNewsSubTitleUSF[12] = "Staff Sergeant Claybourne Williams and his brave squad of Marines have been rescued by Lt. Col. Dalton of the USF Independence on the surface of Saturn's moon, Rhea...";
        exitReportUSF[14] = true;

        textNewsTimeUSF[14] = "3.20.2112";
        textNewsSubjectUSF[14] = "WORLD WAR 4";
        textNewsTitleUSF[14] = "REPORTS OF BATTLE NEAR SATURN'S MOONS";
        textNewsOtherHeadlineUSF[14] = "GARONOV: THE SATURN COLONIES HAVE BEEN RECLAIMED";
        textNewsSubTitleUSF[14] = "From the USF Independence, we're hearing of a significant battle near the Saturnian moons of Titan and Rhea. Pilots are flying missions around the clock to patrol for enemy activity.";
        exitReportUSF[15] = true;

        textNewsTimeUSF[15] = "3.21.2112";
        textNewsSubjectUSF[15] = "EARTHGOV ATTACK";
        textNewsTitleUSF[15] = "EARTHGOV COMPLEX ON FIRE";
        textNewsOtherHeadlineUSF[15] = "BOMB GOES OFF THIS MORNING  AT EARTHGOV COMPLEX";
        textNewsSubTitleUSF[15] = "We're still trying to get numbers on the death toll, but at least twenty people are confirmed dead in an explosion at the EarthGov Complex at around 8:30 this morning.";
        exitReportUSF[16] = true;

        textNewsTimeUSF[16] = "3.21.2112";
        textNewsSubjectUSF[16] = "EARTHGOV ATTACK";
        textNewsTitleUSF[16] = "ASSASSINATION OF WORLD LEADERS";
        textNewsOtherHeadlineUSF[16] = "PRESIDENT AMAKA EKWENSI DIES  HEYERDAHL IN CRITICAL CONDITION";
        textNewsSubTitleUSF[16] = "One of the most popular leaders of our time, President Amaka Ekwensi has been killed in the explosion at the EarthGov Complex. Fleet Admiral Heyerdahl was also gravely wounded in the attack.";
        exitReportUSF[18] = true;

        textNewsTimeUSF[18] = "3.22.2112";
        textNewsSubjectUSF[18] = "EARTHGOV ATTACK";
        textNewsTitleUSF[18] = "NAN CLAIMS RESPONSIBILITY FOR BOMBING";
        textNewsOtherHeadlineUSF[18] = "SAMAKAB: SURRENDER NOW OR FACE FURTHER HORROR";
        textNewsSubTitleUSF[18] = "The Non Aligned Nations has claimed responsibility for the attack on the EarthGov complex yesterday. Guleed Samakab issued a statement saying that the NAN 'has no intention of backing down.'";

        introReportUSF[20] = true;
        textNewsTimeUSF[20] = "3.23.2112";
        textNewsSubjectUSF[20] = "EUROPA ASSAULT";
        textNewsTitleUSF[20] = "SCHWARZKOPF BASE TAKEN";
        textNewsOtherHeadlineUSF[20] = "HUNDREDS BELIVED KILLED IN ATTACK";
        textNewsSubTitleUSF[20] = "In a surprise attack, the NAN has taken over the largest military facility on Europa, Schwarzkopf base. So far, there has been no response from the USF.";
        exitReportUSF[22] = true;

        textNewsTimeUSF[22] = "3.24.2112";
        textNewsSubjectUSF[22] = "EUROPA ASSAULT";
        textNewsTitleUSF[22] = "SCHWARZKOPF BASE LIBERATED";
        textNewsOtherHeadlineUSF[22] = "USF ATTACK CATCHES THE NAN OFF GUARD";
        textNewsSubTitleUSF[22] = "In a decisive counteroffensive, the USF has retaken Schwarzkopf base on Europa. Fleet Admiral Garonov has commended the brave fighter pilots who participated in the attack.";

        introReportUSF[24] = true;
        textNewsTimeUSF[24] = "3.24.2112";
        textNewsSubjectUSF[24] = "MYSTERY ON MERCURY";
        textNewsTitleUSF[24] = "YUTRANE-TAKATA LOSES COMMS WITH FACILITY";
        textNewsOtherHeadlineUSF[24] = "SIMONS: I WILL DO WHAT IS NECESSARY TO RESCUE MY PEOPLE";
        textNewsSubTitleUSF[24] = "In a developing story, President Simons of Yutrane Takata has been imploring the USF leadership to check up on his mining facility on Mercury.";
        exitReportUSF[27] = true;

        textNewsTimeUSF[27] = "3.27.2112";
        textNewsSubjectUSF[27] = "MERCURY TRIUMPH";
        textNewsTitleUSF[27] = "USF SAVES YUTRANE-TAKATA MINERS";
        textNewsOtherHeadlineUSF[27] = "SIMONS PUBLICLY THANKS FLEET ADMIRAL GARONOV";
        textNewsSubTitleUSF[27] = "Captain Xao Feng of the USF Yangtze River led her fighter pilots and Marines to execute a successful rescue operation on Mercury.";

        introReportUSF[28] = true;
        textNewsTimeUSF[28] = "3.28.2112";
        textNewsSubjectUSF[28] = "WORLD WAR 4";
        textNewsTitleUSF[28] = "URANUS EXPLODES";
        textNewsOtherHeadlineUSF[28] = "TOUR OF THE TEMPORARY EARTHGOV FACILITY";
        textNewsSubTitleUSF[28] = "Uranus is reported to be under attack by NAN forces. Several civilian organizations have reported losing communication with bases on the major moons of Miranda and Titania.";
        exitReportUSF[32] = true;

        textNewsTimeUSF[32] = "3.30.2112";
        textNewsSubjectUSF[32] = "WORLD WAR 4";
        textNewsTitleUSF[32] = "USF WIPES UP ENEMY NEAR URANUS";
        textNewsOtherHeadlineUSF[32] = "CAPTAIN UMBARI OF THE USF KOFI ANNAN A HERO";
        textNewsSubTitleUSF[32] = "In the latest headlines, Miranda and Titania are back under EarthGov control as the USF has successfully wiped all NAN forces from the vicinity of Uranus.";

        introReportUSF[33] = true;
        textNewsTimeUSF[33] = "3.31.2112";
        textNewsSubjectUSF[33] = "WORLD WAR 4";
        textNewsTitleUSF[33] = "THE BATTLE FOR THE MOON BEGINS";
        textNewsOtherHeadlineUSF[33] = "ASTRONOMER TYSON : MAJOR FLEET JUST JUMPED INTO MOON ORBIT";
        textNewsSubTitleUSF[33] = "We're seeing holovids of a large USF force emerging from Einstein-Rosen bridges over the surface of Earth's moon, in what can only be a massive assault to retake the lunar sphere.";
        exitReportUSF[36] = true;

        textNewsTimeUSF[36] = "4.2.2112";
        textNewsSubjectUSF[36] = "MOON VICTORY";
        textNewsTitleUSF[36] = "CLAYBORNE WILLIAMS: THE MOON IS OURS!";
        textNewsOtherHeadlineUSF[36] = "CLARISSA WILLIAMS: MY HUSBAND HAS DONE ENOUGH";
        textNewsSubTitleUSF[36] = "The First Fleet has scored another decisive victory over the NAN when Marines recaptured Copernicus base in an attack from Moon orbit and on the ground.";
        exitReportUSF[37] = true;

        textNewsTimeUSF[37] = "4.2.2112";
        textNewsSubjectUSF[37] = "WORLD WAR 4";
        textNewsTitleUSF[37] = "USF SUFFERS TERRIBLE LOSSES NEAR MOON";
        textNewsOtherHeadlineUSF[37] = "FIRST FLEET DESTROYED  THOUSANDS OF CASUALTIES";
        textNewsSubTitleUSF[37] = "In a shocking turn of events, the entire First Fleet has been destroyed near Earth's Moon. A field of debris has been spotted over the crater of Copernicus, and some fear this might signal the end of the USF's advantage.";
        introReportUSF[38] = true;

        textNewsTimeUSF[38] = "4.3.2112";
        textNewsSubjectUSF[38] = "VENUS UNDER FIRE";
        textNewsTitleUSF[38] = "USF MOUNTING OFFENSIVE TO RETAKE HEAVEN'S EDGE?";
        textNewsOtherHeadlineUSF[38] = "HEAVEN'S EDGE FIRST FLOATING CITY OVER VENUS";
        textNewsSubTitleUSF[38] = "Reports are emerging of a possible USF offensive to retake Heaven's Edge, the largest city on Venus. Several USF Lightnings and Raptors were recorded on holovids over the city this morning.";
        exitReportUSF[41] = true;

        textNewsTimeUSF[41] = "4.4.2112";
        textNewsSubjectUSF[41] = "VENUS VICTORY";
        textNewsTitleUSF[41] = "HEAVEN'S EDGE LIBERATED";
        textNewsOtherHeadlineUSF[41] = "HUNDREDS OF POWS FOUND AND LIBERATED";
        textNewsSubTitleUSF[41] = "In a daring move, the fighters from the USF San Francisco have secured Heaven's Edge. In a surprise twist, several hundred POWs were being detained at Heaven's Edge and were liberated by the USF.";
        introReportUSF[43] = true;

        textNewsTimeUSF[43] = "4.6.2112";
        textNewsSubjectUSF[43] = "WORLD WAR 4";
        textNewsTitleUSF[43] = "NAN PARKS IN EARTH ORBIT";
        textNewsOtherHeadlineUSF[43] = "HOW MANY USF SHIPS ARE LEFT AFTER THE MOON BATTLE?";
        textNewsSubTitleUSF[43] = "Several NAN Carriers have established a position in Eath Orbit and are as yet unopposed by USF forces. The world holds its breath as speculation continues that the USF may be close to a surrender in World War 4.";
        exitReportUSF[44] = true;

        textNewsTimeUSF[44] = "4.7.2112";
        textNewsSubjectUSF[44] = "WORLD IN CHAINS";
        textNewsTitleUSF[44] = "NEW YORK CITY OCCUPATION";
        textNewsOtherHeadlineUSF[44] = "SYDNEY, AUSTRALIA A DEATH TRAP   STARVATION IN GENEVA";
        textNewsSubTitleUSF[44] = "The free people of the world are feeling the strain of their NAN oppressors as several cities have become NAN death camps for refugees and prisoners of war.";
        exitReportUSF[45] = true;

        textNewsTimeUSF[45] = "4.7.2112";
        textNewsSubjectUSF[45] = "WORLD IN CHAINS";
        textNewsTitleUSF[45] = "CALL TO THE USF FOR HELP";
        textNewsOtherHeadlineUSF[45] = "SOCIAL MEDIA OUTCRY: #WENEEDTHEUSF";
        textNewsSubTitleUSF[45] = "#WeNeedTheUSF is currently trending higher than any other tweet online. But the resounding silence of the USF only serves to create more frustration.";
        exitReportUSF[46] = true;

        textNewsTimeUSF[46] = "4.8.2112";
        textNewsSubjectUSF[46] = "WORLD WAR 4";
        textNewsTitleUSF[46] = "DESTROYED' SHIPS SPOTTED IN ASTEROID BELT";
        textNewsOtherHeadlineUSF[46] = "INDEPENDENCE, YANGTZE RIVER, OTHERS SPOTTED ON TELESCOPE";
        textNewsSubTitleUSF[46] = "The USF Independence and other ships presumed destroyed in the Moon battle have been spotted transitioning near the Asteroid Belt. It is now believed that the destruction of the fleet was a ruse to flush out NAN forces.";
        exitReportUSF[47] = true;

        textNewsTimeUSF[47] = "4.9.2112";
        textNewsSubjectUSF[47] = "TARGET: GASPRA";
        textNewsTitleUSF[47] = "DID THE USF TRICK THE NAN?";
        textNewsOtherHeadlineUSF[47] = "SUPERWEAPON SPOTTED ON GASPRA  ATTACK UNDERWAY";
        textNewsSubTitleUSF[47] = "A major battle is underway near the Asteroid of Gaspra as the USF attacks the NAN's main base of operations in space while ground forces take back Earth cities in coordinated attacks.";
        exitReportUSF[48] = true;

        textNewsTimeUSF[48] = "4.10.2112";
        textNewsSubjectUSF[48] = "WORLD WAR 4";
        textNewsTitleUSF[48] = "NAN ASTEROID BASE ON GASPRA DESTROYED";
        textNewsOtherHeadlineUSF[48] = "SUPERWEAPON NEUTRALIZED   NAN FLEET IN FLAMES";
        textNewsSubTitleUSF[48] = "A superweapon of immense strength has been neutralized today on the asteroid of Gaspra and the remainder of the NAN fleet there has been destroyed. Can the end of the war be far off?";
        exitReportUSF[49] = true;

        textNewsTimeUSF[49] = "4.11.2112";
        textNewsSubjectUSF[49] = "WORLD WAR 4 OVER";
        textNewsTitleUSF[49] = "GARANOV: GULEED SAMAKAB IS DEAD";
        textNewsOtherHeadlineUSF[49] = "NAN LEADER KILLED AS FLAGSHIP EXPLODES   NYC LIBERATED";
        textNewsSubTitleUSF[49] = "The world is breathing a sigh of relief today as Earth forces have removed the provisional NAN government. USF Lightning and Palomino fighters were spotted near the Freedom Tower patrolling the skies over the city.";
        exitReportUSF[50] = true;

        textNewsTimeUSF[50] = "4.12.2112";
        textNewsSubjectUSF[50] = "WORLD WAR 4 ENDS";
        textNewsTitleUSF[50] = "NAN FORMALLY SURRENDERS";
        textNewsOtherHeadlineUSF[50] = "ALIEN ARTIFACTS FOUND ON RHEA?";
        textNewsSubTitleUSF[50] = "Fadiyah Samakab, widow of the NAN leader and the newly appointed leader of the organization has officially surrendered to USF leaders at WorldGov headquarters. World War 4 is officially at an end.";
    }

    /// <summary>
    /// Shows one report: the canvas opens, the theme plays, the music drops to zero, and each field
    /// is filled from the arrays at curReport. The mode passed in replaces gameMode, and
    /// dismissNewsReport uses it to decide where to go next.
    /// </summary>
    public virtual void playNewsReport( int curReport, eGameMode mode ) {
        Canvas_News.SetActive( true );
        playNewsTheme();
        // Volume 0 silences the music while the news theme plays; dismissNewsReport restores
        // volumeMusic.
        if ( audioMusic != null ) {
            audioMusic.ignoreListenerVolume = true;
            audioMusic.volume = 0;
        }
        ( (UnityEngine.UI.Image)imageNews.GetComponent( typeof( UnityEngine.UI.Image ) ) ).sprite = imageNewsUSF[curReport];
        ( (UnityEngine.UI.Text)textNewsTime.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = textNewsTimeUSF[curReport];
        ( (UnityEngine.UI.Text)textNewsShow.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = textNewsShowUSF[curReport];
        ( (UnityEngine.UI.Text)textNewsSubject.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = textNewsSubjectUSF[curReport];
        ( (UnityEngine.UI.Text)textNewsTitle.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = textNewsTitleUSF[curReport];
        ( (UnityEngine.UI.Text)textNewsOtherHeadline.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = textNewsOtherHeadlineUSF[curReport];
        ( (UnityEngine.UI.Text)textNewsSubTitle.GetComponent( typeof( UnityEngine.UI.Text ) ) ).text = textNewsSubTitleUSF[curReport];
        // Reports without a subtitle hide the subtitle object instead of showing empty text.
        if ( textNewsSubTitleUSF[curReport] != null )
            textNewsSubTitle.SetActive( true );
        else
            textNewsSubTitle.SetActive( false );

        // fe marks the report as a played intro, and inGame marks it as a played exit report. Any
        // other mode marks neither.
        gameMode = mode;
        switch ( gameMode ) {
            case eGameMode.fe:
                introReportUSFPlayed[curReport] = true;
                break;
            case eGameMode.inGame:
                exitReportUSFPlayed[curReport] = true;
                break;
        }
    }

    /// <summary>
    /// Chains straight to another report in inGame mode, so it is recorded as a played exit report,
    /// and the later dismissal returns through loadFE.
    /// </summary>
    public virtual void dismissNewsReportTemp( int nextReport ) => playNewsReport( nextReport, eGameMode.inGame );

    public virtual void dismissNewsReport() {
        Canvas_News.SetActive( false );
        // The music comes back at the set volume.
        if ( audioMusic != null )
            audioMusic.volume = volumeMusic;
        // From the front end the campaign game screen loads; after a mission the front end
        // reloads. Any other mode just closes the canvas.
        switch ( gameMode ) {
            case eGameMode.fe: ( (MGR_UI)MGR_UIO.GetComponent( typeof( MGR_UI ) ) ).loadGameScreenCampaign(); break;
            case eGameMode.inGame: ( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).loadFE(); break;
            default:
                break;
        }

    }

    /// <summary>
    /// After a won campaign mission, MGR_MissionUI.loadFE's unlock step; false when no ship was
    /// waiting for this mission.
    /// </summary>
    public virtual bool unlockMissionShips() {
        // Ship data comes from the mission manager, so this works only during a mission.
        shipNames shipInformation = (shipNames)( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).MGR_ShipInformation.GetComponent( typeof( shipNames ) );
        bool found = false;
        int newShipID = 0;
        // Scans ship indices 0 up to lastUSFID, not including it. Every locked ship tied to the
        // current campaign mission is unlocked, but newShipID keeps the last one found. If ships 3
        // and 5 both match, both unlock and the notice names ship 5.
        for ( var j = 0; j < shipInformation.lastUSFID; j++ ) {

            // The game manager's curCampaignMission must use the same numbering as each ship's
            // availableMission.
            if ( shipInformation.availableMission[j] == ( (MGR_GameS)this.GetComponent( typeof( MGR_GameS ) ) ).curCampaignMission ) {
                if ( !shipInformation.unlocked[j] ) {
                    found = true;
                    newShipID = j;
                    shipInformation.unlocked[j] = true;
                }
            }
        }
        // After an unlock, the notify canvas is shown and dismissNotify then returns to
        // MGR_MissionUI.loadFE.
        if ( found )
            showNotify( shipInformation.shipTypeVerbose[newShipID] + " is now available for requisition at SpaceDock" );
        return found;
    }

    /// <summary>
    /// Hides the notice. In a mission it continues to the front end; in other scenes only the
    /// canvas closes.
    /// </summary>
    public virtual void dismissNotify() {
        Debug.Log( "Dismiss Notify" );
        Canvas_Notify.SetActive( false );

        if ( gameMode == eGameMode.inGame )
            ( (MGR_MissionUI)MGR_Mission_UI.GetComponent( typeof( MGR_MissionUI ) ) ).loadFE();
    }

    /// <summary>
    /// The cross-fade runs in two stages while crossFade is true. fadeOut falls by 0.5 per second
    /// until it reaches zero, so a volume of 1 takes about two seconds. Then the clip is swapped
    /// once and fadeIn rises by 1 per second until it reaches volumeMusic, which takes about a
    /// second.
    /// </summary>
    public virtual void Update() {
        if ( crossFade ) {
            if ( fadeOut > 0 ) {
                fadeOut -= .5f * Time.deltaTime;
                audioMusic.audio.volume = fadeOut;
            } else {
                // changeMusic limits the clip swap to the first frame after the fade-out, so later
                // frames do not keep reassigning the clip.
                if ( changeMusic ) {
                    audioMusic.audio.clip = fadeAudioClip;
                    changeMusic = false;
                }
                // Play is called only when the source is idle, so a clip that is already playing
                // is not restarted each frame.
                if ( !audioMusic.audio.isPlaying )
                    audioMusic.audio.Play();

                // The fade ends once fadeIn reaches volumeMusic; crossFade becoming false stops
                // Update from touching the volume again.
                if ( fadeIn < volumeMusic ) {
                    fadeIn += 1 * Time.deltaTime;
                    audioMusic.audio.volume = fadeIn;
                } else {
                    crossFade = false;
                }
            }
        }
    }
}
