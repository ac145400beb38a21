/*
 * Keeps match setup and player progress in one object that survives scene loads: ship choices for
 * each side, player types, planet, campaign flags and points. Awake keeps a single instance, sets
 * the revision label and, in beta builds, caps missions and turns off sandbox and debug features.
 * Start restores saved points. Ship slots are filled one at a time by writeShiptoArray, then
 * writeVars sets the players and counts the filled slots; resetValues clears the slots.
 */
using UnityEngine;
using UnityEngine.UI;

 [System.Serializable]
 
public class MGR_GameS : MonoBehaviour {

	
	public bool turnOnSandboxFeatures;
	public bool allowInAppPurchase;
	public bool betaVersion;
	public int betaMaxMissions;
	public float newSaveVersion;
	public bool showBetaCanvas;
	
	public GameObject[] itemUSFPrefabs;
	public GameObject[] itemNanPrefabs; 
	
	public bool debugMode = true;
	public bool simulateStandalone = false;
	public bool simulate_iOS = false;
	public eTurnMethod turnMethod;
	
	public float waitTime;
	public string userInfo;

	public eShipType[] typeShipRight;
	public eShipType[] typeShipLeft;
	public eShipID[] shipIDRight;
	public eShipID[] shipIDLeft;
	
	public int typePlanet;
	
	public eTypePlayer typeRightPlayer;
	public eTypePlayer typeLeftPlayer;
	public eDifficulty difficultyLevel;
	public eAffiliation affiliationRightPlayer;
	public eAffiliation affiliationLeftPlayer;
	
	public Material skyCurrentMaterial;
	public Material planetCurrentMaterial;
	public Material moon1_CurrentMaterial;
	public Material moon2_CurrentMaterial;
	
	public GameObject[] shipsRight;
	public GameObject[] shipsLeft;
	public int numShipsRight;
	public int numShipsLeft;
	public int maxSlots = 3;
	
	public eReturnCode returnCode;
	public int commandPts;
	public int lastMissionReachedUSF = 1;
	public int lastMissionReachedNAN = 1;
	
	public eCurrentCanvas spaceDockCalled;
	
	public bool campaignMode;
	public eAffiliation curCampaign;
	public int curCampaignMission;
	public eOutcome curOutcome; 
	
	public bool tutorialActive;
	public eTutorialScreen tutorialScreen;
	public bool tutorialCompleted;
	
	public Color[] colorPlanets;
	public int gamePoints;	
	public int USFGamePts;	
	public int NANGamePts;	
	
	public string textDate;
	public string textArena;
	
	public GameObject textRev;
	public string revText;

	public virtual void Awake(){

		// make MGR_GameS global
		DontDestroyOnLoad(this);
		
		// This code will attempt to destroy things
		if (GameObject.FindObjectsOfType(GetType()).Length > 1){
			  // A later copy sees two instances and removes its own GameObject, so the first one
			  // stays the only instance.
			  Destroy(gameObject);
		}
			// Shows revText, a space, then newSaveVersion with two decimals, so 1.5 shows as
			// "1.50".
			textRev.GetComponent<Text>().text = revText + " " + newSaveVersion.ToString("#0.00");

		// Runs after inspector values are applied, so in beta builds these three settings always
		// replace what the inspector holds.
		if (betaVersion){
			// set bools to prevent certain functions
			betaMaxMissions = 7;
			turnOnSandboxFeatures = false;
			debugMode = false;
		}


}
	// Use this for initialization
	public virtual void Start (){
		// Mission progress starts at 1 on each launch because it is not among the saved tags
		// loaded below.
		lastMissionReachedUSF = 1;
		lastMissionReachedNAN = 1;
		// The values the mission outcome and MGR_UI.saveGameData save come back once, at start.
		if (ES2.Exists("starlighttactics.dat?tag=commandPts")) {
			// Only the commandPts tag is checked, and the other three tags are read on the
			// assumption that they were saved with it.
			commandPts = ES2.Load<int>("starlighttactics.dat?tag=commandPts");
			gamePoints = ES2.Load<int>("starlighttactics.dat?tag=gamePoints");
			USFGamePts = ES2.Load<int>("starlighttactics.dat?tag=USFGamePts");
			NANGamePts = ES2.Load<int>("starlighttactics.dat?tag=NANGamePts");
		}
	}

	public virtual void writeShiptoArray(eAffiliation whichplayer, int whichslot, int whichship, int whichID)
	{
		Debug.Log("whichID " + whichID);
		Debug.Log("whichslot " + whichslot);
		Debug.Log("whichship " + whichship);

		// USF fills the right-side arrays and any other affiliation fills the left. The int casts
		// to enums are not range-checked.
		if(whichplayer == eAffiliation.USF){	
			
			typeShipRight[whichslot] = (eShipType) whichship;
			shipIDRight[whichslot] = (eShipID) whichID;
		}	
		else{
			typeShipLeft[whichslot] = (eShipType) whichship;
			shipIDLeft[whichslot] = (eShipID) whichID;
		}
	}	

    public virtual void writeVars(int player1, int player2, int planet, bool campaign, string arenaText)
    {
        typeRightPlayer = (eTypePlayer) player1;
    	typeLeftPlayer = (eTypePlayer) player2;
 		typePlanet = planet;
 		campaignMode = campaign;
 		
 		// A campaign raises maxSlots to 6, and both this loop and resetValues use it as their
 		// bound, so every slot array needs at least that many entries.
 		if(campaignMode)
 			maxSlots = 6;
 		else
 			textArena = arenaText;
 		
 		// Counts up to the highest filled slot, gaps included, so slots [ship, none, ship] give 3.
 		// If every slot is none, the count is 0.
 		numShipsRight = 0;
 		numShipsLeft = 0;
 		for (int n = 0; n < maxSlots; n++) {
 			if(typeShipRight[n] != eShipType.none)
 				numShipsRight = n + 1;
 			if(typeShipLeft[n] != eShipType.none)
				numShipsLeft = n + 1;
		}
 		
    }
    
    public virtual void resetValues(){  	
   		// Only the first maxSlots entries are cleared. The ship counts keep their old values until
   		// writeVars runs again.
   		for (int i=0;i<maxSlots; i++) {
			typeShipRight [i] = eShipType.none;
			typeShipLeft [i] = eShipType.none;
			shipIDRight [i] = eShipID.none;	
			shipIDLeft [i] = eShipID.none;	
		}
	}
}
