/*
 * Drives the fleet-setup screen before a battle, where each side holds ship ids in slots (USF in
 * rightShip, NAN in leftShip) and each slot shows a name, a hull number and a type sprite. Slot
 * taps and arrow buttons go to searchNextShip or searchPreviousShip, which seed an id cursor, and
 * setFocusedShipSpecs walks that cursor to an owned ship and stores it. displayCurrentInfo then
 * redraws the slot, searching on when the ship is unowned in campaign mode or already sits in
 * another slot. Ownership comes from the save object in campaign mode and from skirmishS
 * otherwise. curShip, nextShip and searchPrevious are shared state passed between these methods,
 * so the order of calls matters. startMission finally packs the slots into MGR_GameS and loads the
 * battle scene.
 */
using UnityEngine;

[System.Serializable]
public class cSingleMission : MonoBehaviour{
	/// <summary>
	/// Manager objects found by name. MGR_UIO supplies campaignMode, MGR_SaveGame the campaign
	/// ownership table, MGR_Game the skirmish table, MGR_GameS and audioControl, and
	/// MGR_ShipInformation the name, number and type tables.
	/// </summary>
	public GameObject MGR_Game;
	public GameObject MGR_UIO;
	public GameObject MGR_SaveGame;
	public GameObject MGR_ShipInformation;

	public GameObject Background;
	public GameObject Button_Start;
	public GameObject Button_Back;
	public GameObject Button_RightPlayer;
	public GameObject Button_LeftPlayer;
	public GameObject Button_Planet;
	public GameObject Button_RightShips;
	public GameObject Button_LeftShips;
	public GameObject Button_USFNextThree;
	public GameObject Button_SpaceDock;
	public GameObject Button_CPS;
	public GameObject Moon;
	public GameObject MoonActual;

	public eShipID focusedShip = eShipID.ddColinPowell;
	public eShipType focusedShipType = eShipType.udestro;

	/// <summary>
	/// Three config buttons whose x is mirrored together with Button_RightShips in Visibility.
	/// </summary>
	public GameObject[] Button_ConfigRight;
	/// <summary>
	/// Per-slot arrow buttons. The rt arrays are indexed by USF slot, and the lt arrays by the
	/// leftShip index (NAN slot minus 3).
	/// </summary>
	public GameObject[] rtShipButtonRt;
	public GameObject[] rtShipButtonLt;
	public GameObject[] ltShipButtonRt;
	public GameObject[] ltShipButtonLt;
	/// <summary>
	/// Slot buttons whose Image shows the ship type sprite, indexed like rightShip and leftShip.
	/// </summary>
	public GameObject[] ButtonRightShip;
	public GameObject[] ButtonLeftShip;
	public GameObject[] BGButtonRightShip;
	public GameObject[] BGButtonLeftShip;
	public GameObject[] imageRtFrame;
	public GameObject[] imageLtFrame;
	public GameObject[] USFShipText;
	public GameObject[] NANShipText;
	public GameObject[] USFShipNumber;
	public GameObject[] NANShipNumber;
	public GameObject[] configRightButton;
	public GameObject[] configLeftButton;

	/// <summary>
	/// The ship id under inspection, shared by setFocusedShipSpecs, isCurShipAlreadyPicked and
	/// displayCurrentInfo.
	/// </summary>
	public eShipID curShip;
	/// <summary>
	/// Type index of the ship last drawn by displayCurrentInfo; it picks both the sprite and the
	/// hull-number prefix there.
	/// </summary>
	public int curShipType;
	/// <summary>
	/// Id cursor that searchNextShip and searchPreviousShip seed from a slot and
	/// setFocusedShipSpecs walks until it reaches an owned id.
	/// </summary>
	public int nextShip;
	/// <summary>
	/// Holds the ship id shown in the slot being drawn, used as the index into the shipNames
	/// tables.
	/// </summary>
	public int curSlot;
	/// <summary>
	/// Slot count that startMission hands to MGR_GameS for a skirmish; isCurShipAlreadyPicked uses
	/// its own local of the same name.
	/// </summary>
	public int maxSlots = 3;
	/// <summary>
	/// Slot contents as ship ids. Empty slots hold eShipID.none, which the code also tests as 0.
	/// </summary>
	public eShipID[] rightShip;
	public eShipID[] leftShip;
	public eTypePlayer rightPlayer = eTypePlayer.human1;
	public eTypePlayer leftPlayer = eTypePlayer.CPU;

	/// <summary>
	/// Owned-ship counts, recomputed from zero by findHighestShipIDOwned and findAmountShipsOwned.
	/// </summary>
	public int amountShipsOwnedUSF;
	public int amountShipsOwnedNAN;
	/// <summary>
	/// Per-slot flags sized in Start, set by findHighestShipIDOwned for each slot that holds an
	/// owned id.
	/// </summary>
	public bool[] excludedFromUSFSearch;
	public bool[] excludedFromNANSearch;
	public bool greatestUSFShipReached;
	public bool greatestNANShipReached;

	/// <summary>
	/// Indexed by ship type. Entry 0 is the empty USF picture and entry 13 the empty NAN picture.
	/// </summary>
	public Sprite[] spriteShip;

	/// <summary>
	/// Direction of the last arrow search, read by displayCurrentInfo when it must search again.
	/// </summary>
	public bool searchPrevious;

	public eAffiliation selectedShipAffiliation;

	/// <summary>
	/// Deferred first display. displayCurrentInfo arms these flags, and Update redraws once
	/// lerpTime passes waitTime seconds.
	/// </summary>
	public bool triggerWaitUSF;
	public bool triggerWaitNAN;
	public float waitTime = 0.25f;
	public float lerpTime;

	/// <summary>
	/// Two alternative asset sets toggled against each other by setHDResolution.
	/// </summary>
	public GameObject[] dispSDAssets;
	public GameObject[] dispHDAssets;

	/// <summary>
	/// Finds the game manager as early as possible; Start repeats the lookup and also finds the
	/// other managers.
	/// </summary>
	public virtual void Awake(){
		MGR_Game = GameObject.Find("MGR_Game_Test");
		Debug.Log("Code hit");
	}

	public virtual void Start(){

		MGR_Game = GameObject.Find("MGR_Game_Test");
		MGR_UIO = GameObject.Find("MGR_UI");
		MGR_SaveGame = GameObject.Find("SaveGame");
		MGR_ShipInformation = GameObject.Find("MGR_shipInformation");

		// The exclusion flags get one entry per slot, so rightShip and leftShip must already be
		// sized here. findHighestShipIDOwned writes these flags by slot index and throws if it
		// runs before Start.
		excludedFromUSFSearch = new bool[rightShip.Length];
		excludedFromNANSearch = new bool[leftShip.Length];
	}

	/// <summary>
	/// With HD true every HD object is activated and every SD one deactivated; with false it is the
	/// reverse.
	/// </summary>
	public virtual void setHDResolution(bool HD){
		for (int i = 0; i < dispHDAssets.Length; i++) {
			dispHDAssets[i].SetActive(HD);
		}

		for (int i = 0; i < dispSDAssets.Length; i++) {
			dispSDAssets[i].SetActive(!HD);
		}

	}

	/// <summary>
	/// Lays the screen out for skirmish or campaign. Skirmish shows the player, planet and
	/// Button_LeftShips controls. Campaign hides them and shows the background and the next-three
	/// button.
	/// </summary>
	public virtual void Visibility(){
		MGR_SaveGame = GameObject.Find("SaveGame");
		if (!MGR_UIO.GetComponent<MGR_UI>().campaignMode){
			Button_Start.SetActive(true);
			Button_LeftPlayer.SetActive(true);
			Button_Planet.SetActive(true);
			Button_RightPlayer.SetActive(true);
			Button_LeftShips.SetActive(true);
			Background.SetActive(false);
			Button_SpaceDock.SetActive(false);
			Button_CPS.SetActive(true);

			// Skirmish wants Button_RightShips on the positive-x side. Negating x once moves it
			// there (for example -300 becomes 300), and the sign test stops repeat calls from
			// flipping it back.
			if(Button_RightShips.transform.localPosition.x < 0.0f){
				float newXPosition = -Button_RightShips.transform.localPosition.x;
				
				Vector3 newPosition = Button_RightShips.transform.localPosition;
				newPosition.x =  newXPosition;
				Button_RightShips.transform.localPosition = newPosition;

				// The three config buttons flip in the same step so they stay beside the ship row;
				// Button_ConfigRight needs at least three entries.
				for(int i =0; i < 3; i++){
					float newXPosition1 = -Button_ConfigRight[i].transform.localPosition.x;
				
					Vector3 newPosition1 = Button_ConfigRight[i].transform.localPosition;
					newPosition1.x =  newXPosition1;
					Button_ConfigRight[i].transform.localPosition = newPosition1;
				}
			}
		}
		else{
			Button_Start.SetActive(true);
			Button_LeftPlayer.SetActive(false);
			Button_Planet.SetActive(false);
			Button_RightPlayer.SetActive(false);
			Button_LeftShips.SetActive(false);
			Background.SetActive(true);
			Button_SpaceDock.SetActive(false);
			Button_CPS.SetActive(false);
			Button_USFNextThree.SetActive(true);
			// Campaign wants the row on the negative side, the mirror of the skirmish case above.
			if(Button_RightShips.transform.localPosition.x > 0.0f){
				float newXPosition = -Button_RightShips.transform.localPosition.x;
				
				Vector3 newPosition = Button_RightShips.transform.localPosition;
				newPosition.x =  newXPosition;
				Button_RightShips.transform.localPosition = newPosition;

				for(int i =0; i < 3; i++){
					float newXPosition1 = -Button_ConfigRight[i].transform.localPosition.x;
				
					Vector3 newPosition1 = Button_ConfigRight[i].transform.localPosition;
					newPosition1.x =  newXPosition1;
					Button_ConfigRight[i].transform.localPosition = newPosition1;
				}
			}
		}
	}

	/// <summary>
	/// Resets each side to one starting ship and hides the remaining slots, for whichever mode
	/// MGR_UI reports.
	/// </summary>
	public virtual void setInitial(){
		MGR_Game = GameObject.Find("MGR_Game_Test");
		MGR_UIO = GameObject.Find("MGR_UI");
		MGR_SaveGame = GameObject.Find("SaveGame");
		MGR_ShipInformation = GameObject.Find("MGR_shipInformation");

		// Slot 2's button starts hidden; selectUSFShip shows it again when slot 1 gets a ship.
		ButtonRightShip[2].SetActive(false);
		Button_ConfigRight[1].SetActive(false);
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).showTutorial(MGR_UIO.GetComponent<MGR_UI>().campaignMode ? eTutorialProgress.manageForces : eTutorialProgress.skirmishSetup1);

		if (MGR_UIO.GetComponent<MGR_UI>().campaignMode){
			// A USF campaign uses all six right slots. Only slot 0 keeps a ship, and slots 1–5 are
			// emptied and their displays cleared.
			if (MGR_UIO.GetComponent<MGR_UI>().curCampaign == eAffiliation.USF){
				Debug.Log("setRightShips");
				rightShip[0] = eShipID.ddColinPowell;
				rightShip[1] = eShipID.none;
				rightShip[2] = eShipID.none;
				rightShip[3] = eShipID.none;
				rightShip[4] = eShipID.none;
				rightShip[5] = eShipID.none;

				BGButtonRightShip[2].SetActive(false);
				BGButtonRightShip[3].SetActive(false);
				BGButtonRightShip[4].SetActive(false);
				BGButtonRightShip[5].SetActive(false);

				ButtonRightShip[3].SetActive(false);
				ButtonRightShip[4].SetActive(false);
				ButtonRightShip[5].SetActive(false);

				clearButtonDisplay(eAffiliation.USF, 1);
				clearButtonDisplay(eAffiliation.USF, 2);
				clearButtonDisplay(eAffiliation.USF, 3);
				clearButtonDisplay(eAffiliation.USF, 4);
				clearButtonDisplay(eAffiliation.USF, 5);

				curShip = eShipID.ddColinPowell;
				// With initialDisplay true and the save not yet owning this ship,
				// displayCurrentInfo only arms the timer, and Update redraws slot 0 after
				// waitTime.
				displayCurrentInfo(0,0,true);

			}
			else{
				// leftShip has three entries; NAN slots 4 and 5 in clearButtonDisplay are leftShip
				// indexes 1 and 2.
				leftShip[0] = eShipID.ffAthena;
				leftShip[1] = eShipID.none;
				leftShip[2] = eShipID.none;

				BGButtonLeftShip[2].SetActive(false);

				clearButtonDisplay(eAffiliation.NAN, 4);
				clearButtonDisplay(eAffiliation.NAN, 5);

				curShip = eShipID.ffAthena;
				displayCurrentInfo(1,3,true);
			}
		}

		else{
			// A skirmish uses three slots per side, each side starting with one ship in its first
			// slot.
			rightShip[0] = eShipID.ddColinPowell;
			rightShip[1] = eShipID.none;
			rightShip[2] = eShipID.none;

			leftShip[0] = eShipID.ffAthena;
			leftShip[1] = eShipID.none;
			leftShip[2] = eShipID.none;

			curShip = eShipID.ddColinPowell;
			// USF slot 0 and NAN slot 3 are drawn. The initialDisplay flag matters only in
			// campaign mode, because the ownership check is campaign-only.
			displayCurrentInfo(0,0,true);
			displayCurrentInfo(1,3,true);

			BGButtonRightShip[2].SetActive(false);

			clearButtonDisplay(eAffiliation.USF, 1);
			clearButtonDisplay(eAffiliation.USF, 2);

			BGButtonLeftShip[2].SetActive(false);

			clearButtonDisplay(eAffiliation.NAN, 4);
			clearButtonDisplay(eAffiliation.NAN, 5);
			showPlayersAndPlanet();
		}
	}

	/// <summary>
	/// Resets only the campaign side's first three slots and leaves the displays and the other side
	/// untouched; in a skirmish it does nothing.
	/// </summary>
	public virtual void setupFirstShip(){

		if (MGR_UIO.GetComponent<MGR_UI>().campaignMode){
			if (MGR_UIO.GetComponent<MGR_UI>().curCampaign == eAffiliation.USF){
				rightShip[0] = eShipID.ddColinPowell;
				rightShip[1] = eShipID.none;
				rightShip[2] = eShipID.none;
			}
			else{
				leftShip[0] = eShipID.ffAthena;
				leftShip[1] = eShipID.none;
				leftShip[2] = eShipID.none;
			}
		} 
	}

	/// <summary>
	/// Hides a slot's arrows, name, number and config button and puts the empty picture on it. slot
	/// is a screen slot: USF slots index the arrays directly, while NAN slots must be 3–5 and map
	/// to index 0–2.
	/// </summary>
	public virtual void clearButtonDisplay(eAffiliation side, int slot){
		if (side == eAffiliation.USF){
			rtShipButtonRt[slot].SetActive(false);
			rtShipButtonLt[slot].SetActive(false);
			USFShipText[slot].SetActive(false);
			USFShipNumber[slot].SetActive(false);
			ButtonRightShip[slot].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[0];
			configRightButton[slot].SetActive(false);
		}
		else{
			ltShipButtonRt[slot-3].SetActive(false);
			ltShipButtonLt[slot-3].SetActive(false);
			NANShipText[slot-3].SetActive(false);
			NANShipNumber[slot-3].SetActive(false);
			ButtonLeftShip[slot-3].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[13];
			configLeftButton[slot-3].SetActive(false);
		}
	}
	
	/// <summary>
	/// Walks nextShip from its seeded value until it lands on an owned id, stores that id in the
	/// slot and draws it. Example, going forward on USF with owned ids 1 and 5 and nextShip 2: ids
	/// 2, 3 and 4 are skipped, and 5 is written to rightShip[slot]. The walk ends only on an owned
	/// id.
	/// </summary>
	public virtual void setFocusedShipSpecs(bool reverse, int slot, eAffiliation side){
		MGR_SaveGame = GameObject.Find("SaveGame");
		MGR_Game = GameObject.Find("MGR_Game_Test");
		MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
		bool search = true;
		
		while (search){
			Debug.Log("SearchStarted");
			bool ownedSingleMission = false;

			if (MGR_UIO.GetComponent<MGR_UI>().campaignMode){
				// curShip is updated on every step so the displayCurrentInfo call reads the id
				// that was found.
				curShip = (eShipID)nextShip;
				Debug.Log("Curship retrieved: " + curShip);
				ownedSingleMission = MGR_SaveGame.GetComponent<persistantSave>().PshipOwned[nextShip];
			}
			else{
				curShip = (eShipID)nextShip;
				ownedSingleMission = MGR_Game.GetComponent<skirmishS>().PshipOwned[nextShip];
			}

			
			
			if (ownedSingleMission){
				Debug.Log("Found owned Ship: " + curShip);
				Debug.Log("Slot" + slot);
				
				if (side == eAffiliation.USF){
					rightShip[slot] = curShip;
					// displayCurrentInfo may search again if this id sits in another slot,
					// re-entering this method through searchNextShip or searchPreviousShip.
					displayCurrentInfo(0,slot, false);
				}else{
					leftShip[slot-3] = curShip;
					displayCurrentInfo(1,slot, false);
				}

				search = false;
				break;
			}

			// USF ids wrap within 1–200 and NAN ids within 201–399. Going forward past 200 returns
			// to 1, and going backward below 201 returns to 399.
			if (!reverse){
				if (side == eAffiliation.USF){
					nextShip += 1;
					if (nextShip > 200){
						nextShip = 1;
					}
				}else{
					nextShip += 1;
					if (nextShip > 399){
						nextShip = 201;
					}
				}
			}
			else{
				if (side == eAffiliation.USF){
					nextShip -= 1;
					if (nextShip < 1){
						nextShip = 200;
					}
				}else{
					nextShip -= 1;
					if (nextShip < 201){
						nextShip = 399;
					}
				}

			}

		}
	}

	/// <summary>
	/// Reports whether curShip already fills another slot on the same side. An empty curShip (0)
	/// never counts, so several empty slots are allowed. Only three slots are checked, except six
	/// for USF in campaign mode.
	/// </summary>
	public virtual bool isCurShipAlreadyPicked(int slot, eAffiliation side){
		bool isAlreadyPicked = false;
		int maxSlots = 3;

		if (curShip == 0){
			return false;
		}

		if (MGR_UIO.GetComponent<MGR_UI>().campaignMode && side == eAffiliation.USF){
			maxSlots = 6;
		}

		Debug.Log("MSlots " + maxSlots);

		for (int i = 0; i < maxSlots; i++){
			if (side == eAffiliation.USF){
				if (i != slot && curShip == rightShip[i]){
					isAlreadyPicked = true;
					break;
				}
			}else{
				// NAN slot numbers start at 3, so slot-3 is the caller's own leftShip index, which
				// the check skips.
				if (i != slot-3 && curShip == leftShip[i]){
					isAlreadyPicked = true;
					break;
				}
			}
		}

		return isAlreadyPicked;
	}

	/// <summary>
	/// Draws a slot's ship name, hull number and type sprite, first moving the slot to another id
	/// when needed. affiliation 0 is USF and 1 is NAN, cast to eAffiliation for the searches; NAN
	/// slots are 3–5. The searches re-enter this method, so the drawing below runs after the nested
	/// call, using the slot's new id.
	/// </summary>
	public virtual void displayCurrentInfo(int affiliation, int slot, bool initialDisplay){
		MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
		MGR_SaveGame = GameObject.Find("SaveGame");
		Debug.Log("Display Current Info Slot: " + slot);

		if (MGR_UIO.GetComponent<MGR_UI>().campaignMode){
			bool ownedSingleMission = MGR_SaveGame.GetComponent<persistantSave>().PshipOwned[(int)curShip];

			// On a first display an unowned ship is not replaced right away. The wait flag makes
			// Update call back after waitTime with initialDisplay false, and that call does the
			// search.
			if (initialDisplay && ownedSingleMission == false && affiliation == 0){

				lerpTime = 0;
				triggerWaitUSF = true;
				return;
			}

			if (initialDisplay && ownedSingleMission == false && affiliation == 1){

				lerpTime = 0;
				triggerWaitNAN = true;
				return;
			}

			Debug.Log("Current Ship: " + curShip);
			Debug.Log("Current Ship Owned: " + ownedSingleMission);
			if (!ownedSingleMission){
				// searchPrevious keeps a backward press stepping backward. It is cleared once
				// used, so later calls default to forward.
				if (!searchPrevious){
					searchNextShip(slot, (eAffiliation) affiliation);
				}else{
					searchPreviousShip(slot, (eAffiliation) affiliation);
					searchPrevious = false;
				}
			}
		}

		// Duplicates are searched past in both modes, unlike ownership, which is checked only in
		// campaign mode.
		if (isCurShipAlreadyPicked(slot, (eAffiliation) affiliation)){
			Debug.Log("Current Ship Already Picked" + slot);
			Debug.Log("Current Affiliation" + affiliation);
			Debug.Log("Current Ship that is Picked" + curShip);
			Debug.Log("Search Direction" + searchPrevious);

			if (!searchPrevious){
				searchNextShip(slot,  (eAffiliation) affiliation);
			}else{
				searchPreviousShip(slot, (eAffiliation) affiliation);
				searchPrevious = false;
			}
		}

		// The slot's stored id, possibly changed by the searches above, indexes the shipNames
		// tables.
		if (affiliation == 0){
			curSlot = (int)rightShip[slot];
			Debug.Log("Display Cur Ship USF");
			USFShipText[slot].GetComponent<UnityEngine.UI.Text>().text = "USF " + MGR_ShipInformation.GetComponent<shipNames>().decalShipName[curSlot];	
			curShipType = (int)MGR_ShipInformation.GetComponent<shipNames>().shipType[curSlot];
			ButtonRightShip[slot].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[curShipType];
		}else{
			curSlot = (int)leftShip[slot-3];
			NANShipText[slot-3].GetComponent<UnityEngine.UI.Text>().text = "NAN " + MGR_ShipInformation.GetComponent<shipNames>().decalShipName[curSlot];
			curShipType = (int)MGR_ShipInformation.GetComponent<shipNames>().shipType[curSlot];
			ButtonLeftShip[slot-3].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[curShipType];
		}
		
		// Types 1–6 write the USF number field at slot, and types 7–12 write the NAN field at
		// slot-3. Any other type leaves the number untouched. Example: type 3 with decal number 12
		// shows SCL-12.
		switch (curShipType){
			case 1: USFShipNumber[slot].GetComponent<UnityEngine.UI.Text>().text = "SDD-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 2: USFShipNumber[slot].GetComponent<UnityEngine.UI.Text>().text = "SSG-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 3: USFShipNumber[slot].GetComponent<UnityEngine.UI.Text>().text = "SCL-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 4: USFShipNumber[slot].GetComponent<UnityEngine.UI.Text>().text = "SLCS-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 5: USFShipNumber[slot].GetComponent<UnityEngine.UI.Text>().text = "SCGN-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 6: USFShipNumber[slot].GetComponent<UnityEngine.UI.Text>().text = "SCVN-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 7: NANShipNumber[slot-3].GetComponent<UnityEngine.UI.Text>().text = "SFF-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 8: NANShipNumber[slot-3].GetComponent<UnityEngine.UI.Text>().text = "SDDC-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 9: NANShipNumber[slot-3].GetComponent<UnityEngine.UI.Text>().text = "SCA-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 10: NANShipNumber[slot-3].GetComponent<UnityEngine.UI.Text>().text = "SCVA-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 11: NANShipNumber[slot-3].GetComponent<UnityEngine.UI.Text>().text = "SBB-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
			case 12: NANShipNumber[slot-3].GetComponent<UnityEngine.UI.Text>().text = "SCVN-" + MGR_ShipInformation.GetComponent<shipNames>().decalShipNumber[curSlot];
					break;
		}
		


	
	}

	/// <summary>
	/// Seeds the cursor one past the slot's current id, wrapping as setFocusedShipSpecs does, marks
	/// the direction as forward and starts the walk. Example: a USF slot holding 200 starts the
	/// search at 1.
	/// </summary>
	public virtual void searchNextShip(int slot, eAffiliation side){

		if (side == eAffiliation.USF){
			nextShip = (int) rightShip[slot];
			nextShip += 1;
			if (nextShip > 200){
				nextShip = 1;
			}
		}else{
			nextShip = (int) leftShip[slot-3];
			nextShip += 1;
			if (nextShip > 399){
				nextShip = 201;
			}
		}
		Debug.Log ("NextShip" + nextShip);
		searchPrevious = false;
		setFocusedShipSpecs(false,slot, side);
	}
	
	/// <summary>
	/// Arrow buttons number slots 0–5 for USF and 6–8 for NAN. Subtracting 3 turns 6–8 into the 3–5
	/// the search methods expect, which map to leftShip 0–2.
	/// </summary>
	public virtual void buttonNextShip(int slot){
		if (slot < 6){
			searchNextShip(slot,eAffiliation.USF);
		}else{
			searchNextShip(slot-3,eAffiliation.NAN);
		}
	}

	public virtual void buttonPreviousShip(int slot){
		if (slot < 6){
			searchPreviousShip(slot,eAffiliation.USF);
		}else{
			searchPreviousShip(slot-3,eAffiliation.NAN);
		}
	}
	
	/// <summary>
	/// Mirror of searchNextShip. It seeds one below the slot's id, wrapping USF 1 to 200 and NAN
	/// 201 to 399. Setting searchPrevious makes a nested duplicate search in displayCurrentInfo
	/// also step backward.
	/// </summary>
	public virtual void searchPreviousShip(int slot, eAffiliation side){
		
		if (side == eAffiliation.USF){
			nextShip = (int) rightShip[slot];
			nextShip -= 1;
			if (nextShip < 1){
				nextShip = 200;
			}
		}else{
			nextShip = (int) leftShip[slot-3];
			nextShip -= 1;
			if (nextShip < 201){
				nextShip = 399;
			}
		}

		Debug.Log ("NextShip" + nextShip);
		searchPrevious = true;
		setFocusedShipSpecs(true,slot, side);
	}

	/// <summary>
	/// Scans the side's id range (USF 0–199, NAN 201–399), recounts the owned ships and flags each
	/// slot that holds an owned id. It returns the highest owned id that sits in no slot, or 0.
	/// Example: USF owns 1, 5 and 12, and slot 0 holds 12; the count becomes 3 and 5 is returned.
	/// </summary>
	public virtual int findHighestShipIDOwned(eAffiliation side){
		int minShip = 0;
		int maxShip = 0;
		int currentstaticSlot = 0;

		if (side == eAffiliation.USF){
			minShip = 0;
			maxShip = 200;
			amountShipsOwnedUSF = 0;
		}
		else{
			minShip = 201;
			maxShip = 400;
			amountShipsOwnedNAN = 0;
		}

		for (int i = minShip; i < maxShip; i++){
			bool ownedSingleMission; 

			if (MGR_UIO.GetComponent<MGR_UI>().campaignMode){
				ownedSingleMission = MGR_SaveGame.GetComponent<persistantSave>().PshipOwned[i];
			}
			else{
				// A skirmish reads skirmishS, finding MGR_Game again for every id.
				MGR_Game = GameObject.Find("MGR_Game_Test");
				ownedSingleMission = MGR_Game.GetComponent<skirmishS>().PshipOwned[i];
			}

			if (ownedSingleMission){
				if (side == eAffiliation.USF){
					amountShipsOwnedUSF += 1;
					bool isPlaced = false;

					for (int j = 0; j < rightShip.Length; j++){
						if ((int)rightShip[j] == i){
							excludedFromUSFSearch[j] = true;
							isPlaced = true;
							Debug.Log("Highest USF Ship ID is selected");
						}
					}
					if (isPlaced == false){
						currentstaticSlot = i;
					}
				}else{
					amountShipsOwnedNAN += 1;
					bool isPlaced = false;

					for (int j = 0; j < leftShip.Length; j++){	
						if ((int)leftShip[j] == i){	
							excludedFromNANSearch[j] = true;
							isPlaced = true;
							Debug.Log("Highest NAN Ship ID is selected");
						}	
					}
					if (isPlaced == false){
						currentstaticSlot = i;
					}
						
				}
			}
		}

		return currentstaticSlot;
	}

	/// <summary>
	/// Recounts owned ships like findHighestShipIDOwned, but returns the highest owned id whether
	/// or not it sits in a slot, or 0 if none is owned.
	/// </summary>
	public virtual int findAmountShipsOwned(eAffiliation side){
		int minShip = 0;
		int maxShip = 0;
		int currentstaticSlot = 0;

		if (side == eAffiliation.USF){
			minShip = 0;
			maxShip = 200;
			amountShipsOwnedUSF = 0;
		}
		else{
			minShip = 201;
			maxShip = 400;
			amountShipsOwnedNAN = 0;
		}

		for (int i = minShip; i < maxShip; i++){
			if (MGR_UIO.GetComponent<MGR_UI>().campaignMode){
				bool ownedSingleMission = MGR_SaveGame.GetComponent<persistantSave>().PshipOwned[i];
				if (ownedSingleMission){
					currentstaticSlot = i;
					if (side == eAffiliation.USF){
						amountShipsOwnedUSF += 1;
					}else{
						amountShipsOwnedNAN += 1;
					}
				}
			}else{
				MGR_Game = GameObject.Find("MGR_Game_Test");
				bool ownedSingleMission = MGR_Game.GetComponent<skirmishS>().PshipOwned[i];
				if (ownedSingleMission){
					currentstaticSlot = i;
					if (side == eAffiliation.USF){
						amountShipsOwnedUSF += 1;
					}else{
						amountShipsOwnedNAN += 1;
					}
				}
			}
			
		}

		return currentstaticSlot;

	}

	/// <summary>
	/// Tapping a USF slot steps it to the first id of the next block of ten, then lets
	/// displayCurrentInfo settle on an owned, unpicked ship. The recount comes first because the
	/// slot limit and the upper bound below depend on it.
	/// </summary>
	public virtual void selectUSFShip(int whichslot){
		searchPrevious = false;
		
		int highestOwned = findHighestShipIDOwned(eAffiliation.USF);

		Debug.Log("Highest USF Ship Owned: " + highestOwned);

		// A slot can take a ship only while fewer slots precede it than ships are owned. With two
		// owned, slots 0 and 1 work and slot 2 opens the space dock prompt.
		if (whichslot >= amountShipsOwnedUSF){
			MGR_UIO.GetComponent<MGR_UI>().invokePopup(2,
													   "You need to requisition another ship",
													   "SPACEDOCK",
													   "OK",
													   eFunc.GoToSpaceDock);
			return;
		}

		int rightInt = (int) rightShip[whichslot];
		bool input = MGR_UIO.GetComponent<MGR_UI>().campaignMode;
		
		Debug.Log("RightInt Before Search : " + rightInt);

		// Example: 23 gives floor(2.3) = 2, so 10 × 3 + 1 = 31. An id of 10 gives 21, and an empty
		// slot (0) starts at 1.
		if (rightInt != 0){
			int leftover = Mathf.FloorToInt(rightInt * (0.1f));
			rightInt = (10 * (leftover + 1) + 1);
		}
		else{
			rightInt = 1;
		}

		Debug.Log("RightInt: " + rightInt);

		rightShip[whichslot] = (eShipID)rightInt;

		bool isPlaced = false;

		for (int i = 0; i < rightShip.Length; i++){
			if ((int)rightShip[i] == highestOwned){
				isPlaced = true;
				Debug.Log("Highest Ship ID is selected" + isPlaced);
				break;
			}
		}

		// Stepping past the highest unplaced owned id ends the cycle. Slot 0 falls back to the
		// first ship, slot 1 is emptied together with slot 2, and any other slot is emptied; in
		// campaign mode the later slots are hidden too. With highestOwned 45, repeated taps on a
		// slot holding 23 give 31, 41, then empty.
		if ((int)rightShip[whichslot] > highestOwned){
			if (whichslot == 0){
				rightShip[whichslot] = eShipID.ddColinPowell;
			}
			else if (whichslot == 1 && whichslot < amountShipsOwnedUSF){
				rightShip[whichslot] = eShipID.none;
				rtShipButtonRt[1].SetActive(false);
				rtShipButtonLt[1].SetActive(false);

				ButtonRightShip[2].SetActive(false);
				imageRtFrame[2].SetActive(false);
				BGButtonRightShip[2].SetActive(false);
				rightShip[2] = eShipID.none;
				rtShipButtonRt[2].SetActive(false);
				rtShipButtonLt[2].SetActive(false);
				USFShipText[2].SetActive(false);
				ButtonRightShip[2].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[0];

				if(input && whichslot <= 5 && whichslot < amountShipsOwnedUSF){
					// i runs up to 4, so the loop touches slots whichslot+1 through 5.
					for (int i = whichslot; i < 5; i++){
						Debug.Log("Set Button " + (i+1) + " to false");
						ButtonRightShip[i+1].SetActive(false);
						imageRtFrame[i+1].SetActive(false);
						BGButtonRightShip[i+1].SetActive(false);
						rightShip[i+1] = eShipID.none;
						rtShipButtonRt[i+1].SetActive(false);
						rtShipButtonLt[i+1].SetActive(false);
						USFShipText[i+1].SetActive(false);
						ButtonRightShip[i+1].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[0];
					}
				}
				
			}else{
				rightShip[whichslot] = eShipID.none;
				rtShipButtonRt[whichslot].SetActive(false);
				rtShipButtonLt[whichslot].SetActive(false);

				if(input && whichslot <= 5 && whichslot < amountShipsOwnedUSF){
					for (int i = whichslot; i < 5; i++){
						Debug.Log("Set Button " + (i+1) + " to false");
						ButtonRightShip[i+1].SetActive(false);
						imageRtFrame[i+1].SetActive(false);
						BGButtonRightShip[i+1].SetActive(false);
						rightShip[i+1] = eShipID.none;
						rtShipButtonRt[i+1].SetActive(false);
						rtShipButtonLt[i+1].SetActive(false);
						USFShipText[i+1].SetActive(false);
						ButtonRightShip[i+1].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[0];

					}
				}
			}
		}else{
			// Within range, a filled slot reveals the next slot's button. Slot 1 always shows slot
			// 2; later slots show the next one only in campaign mode and below slot 5.
			if (whichslot == 1 && whichslot < amountShipsOwnedUSF){
				ButtonRightShip[2].SetActive(true);
				imageRtFrame[2].SetActive(true);
				BGButtonRightShip[2].SetActive(true);
				rtShipButtonRt[whichslot].SetActive(true);
				rtShipButtonLt[whichslot].SetActive(true);
			}else if (whichslot >= 2 && whichslot < amountShipsOwnedUSF){
				Debug.Log ("**CASE HIT**");
				if ((int)rightShip[whichslot] == 0){
					rtShipButtonRt[whichslot].SetActive(false);
					rtShipButtonLt[whichslot].SetActive(false);

					if (input && whichslot < 5 && whichslot < amountShipsOwnedUSF){
						Debug.Log ("Case HIT");
					}
				}
				else{
					rtShipButtonRt[whichslot].SetActive(true);
					rtShipButtonLt[whichslot].SetActive(true);
					if (input && whichslot < 5 && whichslot < amountShipsOwnedUSF){
						ButtonRightShip[whichslot+1].SetActive(true);
						imageRtFrame[whichslot+1].SetActive(true);
						BGButtonRightShip[whichslot+1].SetActive(true);
					}
				}
			}
		}


		// An empty slot's id 0 still indexes shipType, so its sprite comes from that entry.
		eShipType whatTypeIsIt = MGR_ShipInformation.GetComponent<shipNames>().shipType[(int) rightShip[whichslot]];

		Debug.Log("ShipType Picked:" + whatTypeIsIt);

		ButtonRightShip[whichslot].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[(int) whatTypeIsIt];

		// displayCurrentInfo runs only for a filled slot and may replace its id with a different
		// owned, unpicked one.
		if ((int)rightShip[whichslot] == 0){
			configRightButton[whichslot].SetActive(false);
			USFShipText[whichslot].SetActive(false);
			USFShipNumber[whichslot].SetActive(false);
		}
		else{
			configRightButton[whichslot].SetActive(true);
			USFShipText[whichslot].SetActive(true);
			USFShipNumber[whichslot].SetActive(true);
			curShip = rightShip[whichslot];
			displayCurrentInfo(0,whichslot, false);
		}

	}

	/// <summary>
	/// NAN counterpart of selectUSFShip, with whichslot as the leftShip index 0–2. It has no
	/// owned-count prompt, starts an empty slot at 201 and hides nothing beyond index 2. It passes
	/// whichslot+3 because displayCurrentInfo numbers NAN slots from 3.
	/// </summary>
	public virtual void selectNANShip(int whichslot){		
		searchPrevious = false;

		Debug.Log("NAN WhichSlot: " + whichslot);

		int highestOwned = findHighestShipIDOwned(eAffiliation.NAN);

		Debug.Log("Highest NAN Ship Owned: " + highestOwned);

		int leftInt = (int) leftShip[whichslot];

		if (leftInt != 0){
			// Example: 215 gives floor(21.5) = 21, so the slot moves to 221.
			int leftover = Mathf.FloorToInt(leftInt * (0.1f));
			leftInt = (10 * (leftover + 1) + 1);
		}
		else{
			leftInt = 201;
		}

		Debug.Log("LeftInt: " + leftInt);

		leftShip[whichslot] = (eShipID)leftInt;

		if ((int)leftShip[whichslot] > highestOwned){
			if (whichslot == 0){
				leftShip[whichslot] = eShipID.ffAthena;
			}
			else if (whichslot == 1){
				leftShip[whichslot] = eShipID.none;
				ltShipButtonRt[1].SetActive(false);
				ltShipButtonLt[1].SetActive(false);

				ButtonLeftShip[2].SetActive(false);
				imageLtFrame[2].SetActive(false);
				BGButtonLeftShip[2].SetActive(false);
				leftShip[2] = eShipID.none;
				ltShipButtonRt[2].SetActive(false);
				ltShipButtonLt[2].SetActive(false);
				NANShipText[2].SetActive(false);
				ButtonLeftShip[2].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[13];

			}else{
				leftShip[whichslot] = eShipID.none;
				ltShipButtonRt[whichslot].SetActive(false);
				ltShipButtonLt[whichslot].SetActive(false);
			}
		}else{
			if (whichslot == 1){
				ButtonLeftShip[2].SetActive(true);
				imageLtFrame[2].SetActive(true);
				BGButtonLeftShip[2].SetActive(true);
				ltShipButtonRt[whichslot].SetActive(true);
				ltShipButtonLt[whichslot].SetActive(true);
			}else if (whichslot == 2){
				if ((int)leftShip[whichslot] == 0){
					ltShipButtonRt[whichslot].SetActive(false);
					ltShipButtonLt[whichslot].SetActive(false);
				}
				else{
					ltShipButtonRt[whichslot].SetActive(true);
					ltShipButtonLt[whichslot].SetActive(true);
				}
			}
		}

		eShipType whatTypeIsIt = MGR_ShipInformation.GetComponent<shipNames>().shipType[(int) leftShip[whichslot]];

		// Sprite 13 is the empty NAN picture, used instead of the shipType entry when the slot is
		// empty.
		if ((int)leftShip[whichslot] != 0){
			ButtonLeftShip[whichslot].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[(int) whatTypeIsIt];
		}else{
			ButtonLeftShip[whichslot].GetComponent<UnityEngine.UI.Image>().sprite = spriteShip[13];
		}

		if ((int)leftShip[whichslot] == 0){
			configLeftButton[whichslot].SetActive(false);
			NANShipText[whichslot].SetActive(false);
			NANShipNumber[whichslot].SetActive(false);
		}
		else{
			configLeftButton[whichslot].SetActive(true);
			NANShipText[whichslot].SetActive(true);
			NANShipNumber[whichslot].SetActive(true);
			curShip = leftShip[whichslot];
			displayCurrentInfo(1,whichslot+3,false);
		}
	}

	/// <summary>
	/// A slot's gear button: opens the upgrades on that slot's ship. Slots as in buttonNextShip:
	/// 0–5 are USF and 6–8 NAN.
	/// </summary>
	public virtual void configShip(int slot){
		GameObject upgrades = MGR_UIO.GetComponent<MGR_UI>().Canvas_Upgrades;
		upgrades.SetActive(true);
		// Here indexes 6–8 become leftShip 0–2 directly, while the search methods take 3–5.
		upgrades.GetComponent<cUpgradeS>().setFocusedShip(slot < 6 ? rightShip[slot] : leftShip[slot-6]);
		upgrades.GetComponent<cUpgradeS>().displayCPs();
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).showTutorial(MGR_UIO.GetComponent<MGR_UI>().campaignMode ? eTutorialProgress.upgrades : eTutorialProgress.skirmishUpgrades);
	}

	/// <summary>
	/// Button_Start: hands the fleets, the players and the arena to MGR_GameS and loads the battle.
	/// Skirmish takes both sides' slots; campaign takes the player's slots against the enemy ships
	/// of the mission last shown on the campaign screen.
	/// </summary>
	public virtual void startMission(){
		MGR_GameS game = MGR_Game.GetComponent<MGR_GameS>();
		MGR_UI ui = MGR_UIO.GetComponent<MGR_UI>();
		game.resetValues();
		// writeVars raises maxSlots to 6 for a campaign and leaves it there, so a skirmish sets it
		// back.
		game.maxSlots = ui.campaignMode ? 6 : maxSlots;
		// The player's USF slots are written first in both modes.
		writeFleet(eAffiliation.USF, rightShip);

		if (ui.campaignMode){
			MGR_CampaignS campaign = ui.MGR_CampaignUSF.GetComponent<MGR_CampaignS>();
			// The current mission index picks one entry from each of the campaign's five
			// enemy-ship arrays and from its planet and arena tables.
			int mission = game.curCampaignMission;
			game.difficultyLevel = campaign.difficultyLevel;
			game.curCampaign = ui.curCampaign;
			writeFleet(eAffiliation.NAN, new eShipID[] {campaign.enemyShip_01[mission], campaign.enemyShip_02[mission],
				campaign.enemyShip_03[mission], campaign.enemyShip_04[mission], campaign.enemyShip_05[mission]});
			game.writeVars((int)eTypePlayer.human1, (int)eTypePlayer.CPU, (int)campaign.planet[mission], true, campaign.text_arena[mission]);
		}
		else{
			writeFleet(eAffiliation.NAN, leftShip);
			// The arena text is the selected planet's enum name in upper case.
			game.writeVars((int)rightPlayer, (int)leftPlayer, game.typePlanet, false, ((eTypePlanet)game.typePlanet).ToString().ToUpper());
		}
		Application.LoadLevel("starlightBattle");
	}

	/// <summary>
	/// The skirmish's player buttons step through CPU, human1 and human2; the planet button through
	/// the planets, kept on the game manager as the battle reads it.
	/// </summary>
	public virtual void changeRightPlayer(){
		// Example: value 2 plus 1 is 3, and % 3 wraps it to 0.
		rightPlayer = (eTypePlayer)(((int)rightPlayer + 1) % 3);
		showPlayersAndPlanet();
	}

	public virtual void changeLeftPlayer(){
		leftPlayer = (eTypePlayer)(((int)leftPlayer + 1) % 3);
		showPlayersAndPlanet();
	}

	public virtual void changePlanet(){
		MGR_GameS game = MGR_Game.GetComponent<MGR_GameS>();
		// Ten planet values cycle, so 9 wraps to 0.
		game.typePlanet = (game.typePlanet + 1) % 10;
		showPlayersAndPlanet();
	}

	// The buttons show the players held and the planet that Start will use.
	void showPlayersAndPlanet(){
		Button_RightPlayer.GetComponent<UnityEngine.UI.Text>().text = rightPlayer.ToString();
		Button_LeftPlayer.GetComponent<UnityEngine.UI.Text>().text = leftPlayer.ToString();
		Button_Planet.GetComponent<UnityEngine.UI.Text>().text = ((eTypePlanet)MGR_Game.GetComponent<MGR_GameS>().typePlanet).ToString();
	}

	/// <summary>
	/// Writes one side's filled slots packed from slot 0, since the battle counts ships up to the
	/// highest filled slot.
	/// </summary>
	void writeFleet(eAffiliation side, eShipID[] ships){
		MGR_GameS game = MGR_Game.GetComponent<MGR_GameS>();
		int next = 0;
		// The loop stops at the shorter of the array and game.maxSlots. next advances only for
		// filled slots, so {A, none, B} is written to slots 0 and 1.
		for (int i = 0; i < ships.Length && i < game.maxSlots; i++){
			if (ships[i] != eShipID.none)
				game.writeShiptoArray(side, next++, (int)MGR_ShipInformation.GetComponent<shipNames>().shipType[(int)ships[i]], (int)ships[i]);
		}
	}

	public virtual void setupCampaignUSF(){


	}
	public virtual void setupCampaignNAN(){

	}

	/// <summary>
	/// Finishes a deferred first display. lerpTime is one timer for both sides, and each active
	/// flag adds the frame time to it, so both waits count from the last reset in
	/// displayCurrentInfo.
	/// </summary>
	public virtual void Update(){

		if (triggerWaitUSF){
			lerpTime += Time.deltaTime;
			if (lerpTime > waitTime){
				displayCurrentInfo(0,0,false);
				triggerWaitUSF = false;
			}
		}

		if (triggerWaitNAN){
			lerpTime += Time.deltaTime;
			if (lerpTime > waitTime){
				displayCurrentInfo(1,3,false);
				triggerWaitNAN = false;
			}
		}
	}
}
