/*
 * Sets up a battle scene from the settings held by the game manager object and brings both fleets
 * in. Start dresses the scene with the skybox, planet, moons, sun and asteroids, and copies the
 * per-slot ship types and IDs. It then spawns every left-side ship at once and places the first
 * jump effect for the right side. Update spawns the right-side ships one per endTime interval
 * through spawnRightShip. Both spawn paths fill a ship's stats from the shipNames tables by ship
 * ID and then call setupShipVars, which reads the shared ship field, so that field must hold the
 * ship just created. Once the right side is complete, Update hands the camera to the orbit script
 * and removes the title screen when the camera reaches its resting place.
 */
using UnityEngine;

[System.Serializable]
public class MGR_LevelS : MonoBehaviour {
	/// <summary>
	/// Located by object name in Start. If no object has that name the field stays null, and Start
	/// loads another level instead of setting up this one.
	/// </summary>
	public GameObject MGR_Game;
	public GameObject MGR_Mission_UI;
	/// <summary>
	/// Holds the shipNames component whose per-ID arrays supply every spawned ship's base stats,
	/// names and decal numbers.
	/// </summary>
	public GameObject MGR_ShipInformation;
	public GameObject MGR_Loader;
	public GameObject MGR_Music;
	/// <summary>
	/// Holds the persistantSave component, read for the first-mission check and for the saved
	/// upgrades of campaign ships.
	/// </summary>
	public GameObject saveGame;
	
	/// <summary>
	/// Carries a mouseOrbitS script that Start switches off while the right fleet spawns and Update
	/// switches back on afterwards.
	/// </summary>
	public GameObject mainCamera;
	/// <summary>
	/// Its Skybox component receives the sky material chosen by the game manager.
	/// </summary>
	public GameObject distantCamera;
	/// <summary>
	/// Start copies this object's position and rotation onto the main camera before any spawning
	/// begins.
	/// </summary>
	public GameObject initialCamPos;

	/// <summary>
	/// Indexed by the slot from the right side's type mapping, not by ship ID.
	/// </summary>
	public GameObject[] USFPrefabs;
	/// <summary>
	/// Indexed by the slot from the left side's type mapping, not by ship ID.
	/// </summary>
	public GameObject[] NANPrefabs;
	/// <summary>
	/// Assigned in Start from the distant camera's Skybox component.
	/// </summary>
	public Skybox sky;
	public GameObject sun;
	/// <summary>
	/// Indexed by planet type. The sun's intensity is sunBaseIntensity times this entry, e.g. 0.25
	/// * 2 = 0.5.
	/// </summary>
	public float[] sunValue;
	public float sunBaseIntensity = 0.25f;
	/// <summary>
	/// Takes its material from the game manager. The moons use the same source but are hidden when
	/// no material is supplied for them.
	/// </summary>
	public GameObject planetObject;
	public GameObject moonObject1;
	public GameObject moonObject2;
	/// <summary>
	/// Prefab cloned at each asteroid spawn point that is in use.
	/// </summary>
	public GameObject asteroidObject;

	public eTypePlayer typeRightPlayer;//will be set by MGR_Game
	public eTypePlayer typeLeftPlayer;//will be set by MGR_Game
	/// <summary>
	/// Copied from the game manager in Start.
	/// </summary>
	public eDifficulty difficultyLevel;

	/// <summary>
	/// These arrays are not allocated in this class, so each must already have an entry for every
	/// slot index that the spawn code writes.
	/// </summary>
	public GameObject[] levelShipsRight; //prefabs for attack ships in the scene
	public GameObject[] levelShipsLeft; //prefabs for defend ships in the scene
	public int numLevelShipsRight; //how many right ships for the current scene
	public int numLevelShipsLeft; //how many left ships for the current scene
	public eShipType[] typeLevelShipRight; //the type of ship for the attack ships
	public eShipType[] typeLevelShipLeft; //the type of ship for the defend ships
	
	/// <summary>
	/// Per-slot ship IDs copied from the game manager. They index every shipNames, save,
	/// campaign-enemy and skirmish array.
	/// </summary>
	public eShipID[] shipIDRight;
	public eShipID[] shipIDLeft;
	
	/// <summary>
	/// Indexed by the same slot as the matching prefab array, so each slot's prefab and sprite
	/// share an index.
	/// </summary>
	public Sprite[] rightImages; //pictures of ships on the right
	public Sprite[] leftImages; //pictures on the left
	
	/// <summary>
	/// Last ship instantiated by Start or spawnRightShip. setupShipVars writes to this ship, so it
	/// must be assigned before that call.
	/// </summary>
	public GameObject ship;
	
	/// <summary>
	/// These name and number arrays receive per-slot copies of each spawned ship's names. Like the
	/// level ship arrays they are filled here but not sized, except the two full-number arrays,
	/// which Start reallocates to maxSlots.
	/// </summary>
	public string[] usfShipNames;
	public string[] nanShipNames;
	public string[] usfShipName;
	public string[] nanShipName;
	public string[] usfShipNumber;
	public string[] nanShipNumber;
	public string[] usfFullShipNumber;
	public string[] nanFullShipNumber;
	public Vector3[] usfVectors;
	public Vector3[] nanVectors;
	
	/// <summary>
	/// Copies of the ship counts taken in Start before any ship is spawned.
	/// </summary>
	public int numStartingShipsRight;
	public int numStartingShipsLeft;
	
	/// <summary>
	/// Right-side spawn and jump-in points, indexed by right-side slot.
	/// </summary>
	public GameObject[] usfSpawnPts;
	/// <summary>
	/// One of four left-side spawn point sets. Start picks one set per battle through spawnLoc and
	/// indexes it by slot.
	/// </summary>
	public GameObject[] nanSpawnPts;
	public GameObject[] nanSpawnPtsA;
	public GameObject[] nanSpawnPtsB;
	public GameObject[] nanSpawnPtsC;
	/// <summary>
	/// Start uses at most the first four points, and only as many as numAsteroids gives for the
	/// planet.
	/// </summary>
	public GameObject[] asteroidSpawnPts;
	/// <summary>
	/// Asteroid count per planet type. For example, a count of 2 spawns asteroids at points 0 and 1
	/// only.
	/// </summary>
	public int[] numAsteroids;
	public GameObject ERJump;
	/// <summary>
	/// Small jump effect placed where a ship is about to arrive or leave.
	/// </summary>
	public GameObject ERJumpSmall;
	/// <summary>
	/// Sound prefab cloned by playER for each jump effect.
	/// </summary>
	public GameObject audioER;
	
	/// <summary>
	/// Gates Update's spawning of right-side ships. Start raises it.
	/// </summary>
	public bool spawnNextRightShip;
	/// <summary>
	/// Slot of the next right-side ship to spawn. Update stops spawning when it reaches
	/// numLevelShipsRight.
	/// </summary>
	public int nextRightShip = 0;
	
	/// <summary>
	/// Raised after each right ship spawns, so that the next frame places the jump effect for the
	/// following slot.
	/// </summary>
	public bool spawnER;
	
	/// <summary>
	/// Seconds accumulated toward endTime. It is reset to zero after each right ship appears, so
	/// ships arrive about endTime seconds apart.
	/// </summary>
	public float waitTime = 0;
	/// <summary>
	/// Default of 0.75 seconds between right-side arrivals.
	/// </summary>
	public float endTime = 0.75f;
	
	/// <summary>
	/// Set once the right side is fully spawned.
	/// </summary>
	public bool allShipsSpawned = false;
	
	/// <summary>
	/// Cleared after Update's one-time camera setup at the end of spawning.
	/// </summary>
	public bool checkForSpawn = true;//this variable is for camera control
	/// <summary>
	/// True while Update waits for the camera to settle before dismissing the title screen. It is
	/// cleared by that dismissal or by showInitialDialog.
	/// </summary>
	public bool checkForDialog = false;
	
	
	/// <summary>
	/// Runs once, and its order matters. The slot arrays must be filled before the left-side loop
	/// reads them, and the ship information and save objects are only looked up in the branch where
	/// the game manager exists.
	/// </summary>
	public virtual void Start (){	
		// Managers are found by object name, so renaming any of these scene objects leaves the
		// matching field null.
		MGR_Game = GameObject.Find( "MGR_Game_Test" );
		MGR_Mission_UI = GameObject.Find ( "MGR_Mission_UI" );
		MGR_Loader = GameObject.Find ( "MGR_Loader" );
		MGR_Music = GameObject.Find ( "MGR_Music" );
		
		checkForSpawn = true;
		
		// Without the game manager there are no battle settings, so the named front-end level is
		// loaded instead of building the scene.
		if( MGR_Game == null ) {
			Application.LoadLevel("starlightFE");
		}
		else {
			// Needed by every spawn path, since ship stats and upgrades are read from these two
			// objects.
			MGR_ShipInformation = GameObject.Find ( "MGR_shipInformation" );
			saveGame = GameObject.Find ( "SaveGame" );
			
			// Three-entry arrays that are replaced by maxSlots-sized arrays further down.
			usfFullShipNumber = new string[3];
			nanFullShipNumber = new string[3];
			
			((mouseOrbitS)(mainCamera.GetComponent( typeof(mouseOrbitS) ) )).scriptActive = false;
			
			// The camera starts at the fixed intro pose while its orbit script is off.
			mainCamera.transform.position = initialCamPos.transform.position;
			mainCamera.transform.rotation = initialCamPos.transform.rotation;
			
			if( MGR_Game != null ) {			
				// The skybox, planet and moon looks all come from the game manager's current
				// selections.
				sky = ( (Skybox)( distantCamera.GetComponent( typeof(Skybox) ) ) );
				sky.material = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).skyCurrentMaterial;
				
				planetObject.renderer.material = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).planetCurrentMaterial;
								
				// A moon object is shown only when the manager supplies a material for it;
				// otherwise it is deactivated.
				if( ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).moon1_CurrentMaterial != null ) {
					moonObject1.renderer.material = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).moon1_CurrentMaterial;
					moonObject1.SetActive(true);
				}
				else {
					moonObject1.SetActive (false);
				}
				
				if( ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).moon2_CurrentMaterial != null ) {
					moonObject2.renderer.material = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).moon2_CurrentMaterial;
					moonObject2.SetActive(true);
				}
				else {
					moonObject2.SetActive (false);
				}
				
				// Planet type indexes sunValue, colorPlanets and numAsteroids, so all three need
				// an entry for every planet type.
				int planet = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).typePlanet;
				
				// The sun's color is reset to white each time, while the planet's own color goes
				// to the fill light.
				sun.light.intensity = sunBaseIntensity * sunValue[planet];
				sun.light.color = Color.white;
				( ( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ) ).lightFill.light.color = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).colorPlanets[planet];
				
				//cover all the spawn points (currently 4) and spawn in the asteroids
				if( numAsteroids[ planet ] > 0 ) {
					// The loop is fixed at four points, so a count of 6 still yields only four
					// asteroids, and a count of 0 skips the loop entirely.
					for( int i = 0; i < 4; i++ ) {
						if( i < numAsteroids[ planet] )
							Instantiate( asteroidObject, asteroidSpawnPts[i].transform.position, asteroidSpawnPts[i].transform.rotation );
					}
				}

				// Player types and difficulty are cached here. The spawn code tests the two player
				// types for CPU to decide whether to switch on a ship's AI.
				typeRightPlayer = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).typeRightPlayer;
				typeLeftPlayer = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).typeLeftPlayer;
				difficultyLevel = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).difficultyLevel;
				
				numLevelShipsRight = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).numShipsRight; //how many right ships for the current scene
				numLevelShipsLeft =  ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).numShipsLeft; //how many left ships for the current scene
				
				numStartingShipsRight = numLevelShipsRight;
				numStartingShipsLeft = numLevelShipsLeft;
				
				// All per-slot arrays are sized to maxSlots, so the ship counts must not exceed
				// maxSlots or the spawn loops will index past them.
				typeLevelShipRight = new eShipType[ ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).maxSlots ]; //the type of ship for the attack ships
				typeLevelShipLeft = new eShipType[ ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).maxSlots ]; //the type of ship for the defend ships

				shipIDRight = new eShipID[ ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).maxSlots ];
				shipIDLeft = new eShipID[ ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).maxSlots ];
				
				usfFullShipNumber = new string[ ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).maxSlots ];
				nanFullShipNumber = new string[ ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).maxSlots ];
				
				// Copies every slot, used or not, so entries beyond the ship counts hold whatever
				// the manager has stored there.
				for( int i = 0; i < ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).maxSlots; i++ ) {
					typeLevelShipRight[i] = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).typeShipRight[i];
					shipIDRight[i] = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).shipIDRight[i];
					typeLevelShipLeft[i] = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).typeShipLeft[i];
					
					Debug.Log ("Type Level Ship NAN:" + ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).typeShipLeft[i]);
					
					shipIDLeft[i] = ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).shipIDLeft[i];
				}
			}

			shipNames nms = ((shipNames)( MGR_ShipInformation.GetComponent(typeof(shipNames)) ) );
			
			
			// Spawning of the right side happens over time in Update. Here only the flag is raised
			// and the first jump effect is placed at slot 0, so usfSpawnPts needs at least one
			// point even when there are no right ships.
			spawnNextRightShip = true;//starts spawn process
			spawnERPoint( nextRightShip );//spawn jump in area, prevents other ships from interferring
			
			// A first mission is one where none of the three ranks has been reached in the first
			// USF save entry and no skirmish has been played. Only then is spawn set 0 forced.
			bool canShowReloadTutorial = false;
			if( !( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ).lieutenantReachedUSF[0] ) && !( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ).captainReachedUSF[0] ) && !( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ).admiralReachedUSF[0] ) ) {
				canShowReloadTutorial = true;
			}
			
			// Chooses which left-side spawn point set this battle uses.
			int spawnLoc = 0;
			if( ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ).amtSkirmishMissions == 0 ) && ( canShowReloadTutorial != false ) ) {
				spawnLoc = 0;
				Debug.Log ("First Mission");
			}
			else {
				// The integer form of Random.Range excludes its upper bound, so this picks one of
				// the sets 0 to 3 evenly.
				spawnLoc = Random.Range( 0, 4 );
			}

			Debug.Log ("Spawn Location : " + spawnLoc );
			
			// Left-side ships all appear at once in Start, rather than over time like the right
			// side.
			for( int i = 0; i < numLevelShipsLeft; i++ ) {//spawn in the NAN ships
				if( MGR_Game != null ) {
					Debug.Log ( "Spawning NAN" + typeLevelShipLeft[i] );
					int slot = 0;
					
					// Enum values above 6 go through findShipToSpawn. Lower values map by
					// subtracting 6, e.g. a value of 6 gives slot 0, used for both NANPrefabs and
					// leftImages.
					if( ((int)typeLevelShipLeft[i]) > 6 ) {
						Debug.Log ( "Finding Ship to Spawn NAN");
						slot = this.findShipToSpawn( typeLevelShipLeft[i] );
					}
					else {
						slot =  ( (int)( typeLevelShipLeft[i] ) ) - 6;
					}

					// spawnLoc picks which point set places ship i, so every set needs at least
					// numLevelShipsLeft points. After the switch, the ship's base stats are copied
					// from shipNames at its ship ID, with current hull, weapons, engines and
					// shields starting at their maximums.
					switch( spawnLoc ) {
					case 0:
						ship = (GameObject)( Instantiate( NANPrefabs[slot], nanSpawnPts[i].transform.position, nanSpawnPts[i].transform.rotation ) );
						break;
					case 1:
						ship = (GameObject)( Instantiate( NANPrefabs[slot], nanSpawnPtsA[i].transform.position, nanSpawnPtsA[i].transform.rotation ) );
						break;
					case 2:
						ship = (GameObject)( Instantiate( NANPrefabs[slot], nanSpawnPtsB[i].transform.position, nanSpawnPtsB[i].transform.rotation ) );
						break;
					case 3:
						ship = (GameObject)( Instantiate( NANPrefabs[slot], nanSpawnPtsC[i].transform.position, nanSpawnPtsC[i].transform.rotation ) );
						break;
					case 4:
						ship = (GameObject)( Instantiate( NANPrefabs[slot], nanSpawnPts[i].transform.position, nanSpawnPts[i].transform.rotation ) );
						break;
					}
					
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipName = nms.shipName[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipID = shipIDLeft[ i ];
					
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decalShipName = "NAN " + nms.decalShipName[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decalShipNumber = nms.decalShipNumber[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).hullMax = nms.hullMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).hull = nms.hullMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).weaponsMax = nms.weaponsMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).weapons = nms.weaponsMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).enginesMax = nms.enginesMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).engines = nms.enginesMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shieldsMax = nms.shieldsMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shields = nms.shieldsMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).accelMax = nms.accelMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decelMax = nms.decelMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).speedMax = nms.speedMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).reverseSpeedMax = nms.reverseSpeedMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).turnHeadingMax = nms.turnHeadingMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).turnPitchMax = nms.turnPitchMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).turnRollMax = nms.turnRollMax[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).weaponRange = nms.weaponsRange[ (int)shipIDLeft[ i ] ];
					
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).armorAmount = nms.armorAmount[ (int)shipIDLeft[ i ] ];

					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).numMainGuns = nms.numMainGuns[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).numMainGuns2 = nms.numMainGuns2[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).numMainGuns3 = nms.numMainGuns3[ (int)shipIDLeft[ i ] ];
	
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).caliberMainGuns = nms.mainGunSize[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).caliberMainGuns2 = nms.mainGunSize2[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).caliberMainGuns3 = nms.mainGunSize3[ (int)shipIDLeft[ i ] ];
					
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).weight = nms.weight[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).maxSpeed = nms.maxSpeed[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).sizeExplosion = nms.sizeExplosion[ (int)shipIDLeft[ i ] ];
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipTypeVerbose  = nms.shipTypeVerbose[ (int)shipIDLeft[ i ] ];
					
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).nameShip();
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).whichPlayer = (int)( ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).typeLeftPlayer );
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipType = typeLevelShipLeft [i];
					
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipSprite = leftImages[slot];
					
					// The extra gun is only ever switched on here, never off, so a prefab that
					// starts with it active keeps it.
					if( nms.extraGunPresent[ (int)shipIDLeft[ i ] ] == true ) {
						((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).extraGun.SetActive (true);
					}
					
					// Plasma availability is set both ways, overriding whatever value the prefab
					// held.
					if( nms.canHavePlasma[ (int)shipIDLeft[ i ] ] == true ) {
						((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).plasmaPresent = true;
					}
					else {
						((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).plasmaPresent = false;
					}
					
					// Must run after the base stats above. In campaign mode it can overwrite hull,
					// engines and weapons from the save, and it acts on the ship field that
					// Instantiate just set.
					this.setupShipVars( (int)shipIDLeft[ i ] );
					
					// The slot arrays record the ship and its names so other code can find it by
					// slot. whichSlot, set further down, stores the same index on the ship itself.
					levelShipsLeft[i] = ship.gameObject;
										
					// Names are read back from the ship's stats after nameShip has been called on
					// it.
					nanShipNames[i] = ((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipName;
					nanShipName[i] = ((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decalShipName;
					nanShipNumber[i] = ((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decalShipNumber;
					// The full ship number comes straight from shipNames rather than from the
					// ship's stats.
					nanFullShipNumber[i] = nms.fullShipNumber[ (int)shipIDLeft[ i ] ];
					
					// AI is switched on only for a CPU-controlled side. Human sides keep the
					// prefab's setting.
					if( typeLeftPlayer == eTypePlayer.CPU )
						((AI_Control)( ship.gameObject.GetComponent( typeof(AI_Control) ) )).aiActive = true;
										
					Debug.Log ("Created" + ship);
					
					((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).whichSlot = i;
				}
				
			}
     	}
	}
	
	/// <summary>
	/// Builds the right-side ship for slot j at usfSpawnPts[j]. Update calls it once per interval,
	/// so j runs 0, 1, 2 and onward in order. It mirrors the left-side setup in Start, but uses the
	/// USF decal prefix and a different slot mapping.
	/// </summary>
	public virtual void spawnRightShip (int j){	
		shipNames nms = ((shipNames)( MGR_ShipInformation.GetComponent(typeof(shipNames)) ) );
		//Instantiate prefab
		int slot = 0;
		
		// Here values of 6 or less are used directly as the slot, unlike the left side, which
		// subtracts 6. For example, a value of 3 picks USFPrefabs[3] and rightImages[3].
		if( ((int)( typeLevelShipRight[j] )) > 6 ) {
			slot = this.findShipToSpawn( typeLevelShipRight[j] );
		}
		else {
			slot = (int)( typeLevelShipRight[j] );
		}
		
		// The block that follows copies base stats from shipNames at this slot's ship ID, with
		// current values starting at their maximums.
		ship = (GameObject)( Instantiate( USFPrefabs[slot], usfSpawnPts[j].transform.position, usfSpawnPts[j].transform.rotation ) );
		( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).shipName = nms.shipName[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipID = shipIDRight[ j ];
					
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decalShipName = "USF " + nms.decalShipName[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decalShipNumber = nms.decalShipNumber[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).hullMax = nms.hullMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).hull = nms.hullMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).weaponsMax = nms.weaponsMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).weapons = nms.weaponsMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).enginesMax = nms.enginesMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).engines = nms.enginesMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shieldsMax = nms.shieldsMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shields = nms.shieldsMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).accelMax = nms.accelMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decelMax = nms.decelMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).speedMax = nms.speedMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).reverseSpeedMax = nms.reverseSpeedMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).turnHeadingMax = nms.turnHeadingMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).turnPitchMax = nms.turnPitchMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).turnRollMax = nms.turnRollMax[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).weaponRange = nms.weaponsRange[ (int)shipIDRight[ j ] ];
		
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).armorAmount = nms.armorAmount[ (int)shipIDRight[ j ] ];

		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).numMainGuns = nms.numMainGuns[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).numMainGuns2 = nms.numMainGuns2[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).numMainGuns3 = nms.numMainGuns3[ (int)shipIDRight[ j ] ];
		
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).caliberMainGuns = nms.mainGunSize[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).caliberMainGuns2 = nms.mainGunSize2[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).caliberMainGuns3 = nms.mainGunSize3[ (int)shipIDRight[ j ] ];
		
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).weight = nms.weight[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).maxSpeed = nms.maxSpeed[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).sizeExplosion = nms.sizeExplosion[ (int)shipIDRight[ j ] ];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipTypeVerbose  = nms.shipTypeVerbose[ (int)shipIDRight[ j ] ];
		
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).nameShip();
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).whichPlayer = (int)( ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).typeRightPlayer );
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipType = typeLevelShipRight [j];
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipSprite = rightImages[slot];
		
		// As on the left side, the extra gun is only ever activated.
		if( nms.extraGunPresent[ (int)shipIDRight[ j ] ] == true ) {
			((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).extraGun.SetActive (true);
		}
						
		if( nms.canHavePlasma[ (int)shipIDRight[ j ] ] == true ) {
			((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).plasmaPresent = true;
		}	
		else {
			((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).plasmaPresent = false;
		}

		// Called after the base stats, so that campaign saves can overwrite hull, engines and
		// weapons on the ship just created.
		this.setupShipVars( (int)shipIDRight[ j ] );
		
		// Recorded so that Update can aim the camera at levelShipsRight[0] once spawning ends.
		levelShipsRight[j] = ship.gameObject;
					
		// Names are read back from the ship's stats after nameShip has been called on it.
		usfShipNames[j] = ((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).shipName;
		usfShipName[j] = ((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decalShipName;
		usfShipNumber[j] = ((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).decalShipNumber;
		usfFullShipNumber[j] = nms.fullShipNumber[ (int)shipIDRight[ j ] ];
		
		// AI is enabled only when the right side is CPU-controlled.
		if( typeRightPlayer == eTypePlayer.CPU )
			((AI_Control)( ship.gameObject.GetComponent( typeof(AI_Control) ) )).aiActive = true;
		
		Debug.Log ("Created" + ship);
		
		((shipStats)( ( ship.gameObject.GetComponent( typeof(shipStats) ) ) )).whichSlot = j;

	}
	
	/// <summary>
	/// Plays the jump sound at a position and rotation passed as boxed values. The casts unbox
	/// them, so callers must pass a Vector3 and a Quaternion.
	/// </summary>
	public virtual void playER ( object tp, object tr ){
		GameObject audioClone = (GameObject)( Instantiate( audioER, (Vector3)tp, (Quaternion)tr ) );
		// Activated explicitly, so the clone is active whatever the prefab's active state. Each
		// clone is destroyed 6 seconds later.
		audioClone.SetActive(true);
		Destroy( audioClone, 6 );
	}
	
	/// <summary>
	/// Places the small jump effect at right-side spawn point j and plays its sound. Start calls it
	/// for slot 0, and Update calls it for each following slot.
	/// </summary>
	public virtual void spawnERPoint ( int j ){
		GameObject erClone = (GameObject)( Instantiate( ERJumpSmall, usfSpawnPts[j].transform.position, usfSpawnPts[j].transform.rotation ) );
		// Moving against the main camera's forward vector pulls the effect 0.5 units toward the
		// camera. For example, a camera facing +z shifts it by (0, 0, -0.5).
		erClone.transform.position += ( Camera.main.transform.forward * -0.5f );
		
		// The sound is played at the shifted position.
		this.playER( erClone.transform.position, erClone.transform.rotation );
	}
		
	/// <summary>
	/// Places the same effect and sound at a given ship's current position and rotation, with no
	/// offset toward the camera.
	/// </summary>
	public virtual void spawnRetreatERPoint ( GameObject curShip ){
		GameObject erClone = (GameObject)( Instantiate( ERJumpSmall, curShip.transform.position, curShip.transform.rotation ) );
		
		this.playER( erClone.transform.position, erClone.transform.rotation  );
	}
	
	/// <summary>
	/// Applies per-ship upgrades to the ship field, choosing the source by mode. In a campaign, the
	/// campaign side's own ships read persistantSave, including saved hull, engines and weapons,
	/// and every other ship reads campaignEnemyS. Outside a campaign, skirmishS supplies them.
	/// shipID indexes all of these arrays.
	/// </summary>
	public virtual void setupShipVars( int shipID ){
		
		// Campaign mode decides whether saved progress applies at all. Skirmish battles never read
		// the save here.
		if( ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).campaignMode ) {
			// USF campaign ships are those with IDs up to lastUSFID; NAN campaign ships need IDs
			// from firstNANID to lastNANID inclusive. The enemy and skirmish branches set only
			// upgrades, so those ships keep the full hull, engines and weapons set by the spawn
			// code.
			if( ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).curCampaign == eAffiliation.USF && shipID <= ( ( (shipNames)( MGR_ShipInformation.GetComponent(typeof(shipNames)) ) ) ).lastUSFID) {
				//USF Campaigns
				Debug.Log ("Load USF Campaign Ship Vars");
				
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).hull = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).Phull[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).engines = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).Pengines[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).weapons = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).Pweapons[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).XPLevel = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).XPLevel [shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaAPPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PplasmaAPPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaHEASPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PplasmaHEASPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaSPPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PplasmaSPPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).missilesPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PmissilesPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).radarRangePresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PradarRangePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).antiMissiles = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PantiMissiles[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).ArmorPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PArmorPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).ablativeArmorPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PablativeArmorPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).coreUpgradePresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PcoreUpgradePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).shieldsPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PshieldsPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).stealthPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PstealthPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).EMPPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PEMPPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).emergencyRepairsPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PemergencyRepairsPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).dronePresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PdronePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).upgradedDronePresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PupgradedDronePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).titanMissiles = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).titanMissiles[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).empMissiles = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).empMissiles[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).repairPacks = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).repairPacks[shipID];
			}
			else if( ( ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ) ).curCampaign == eAffiliation.NAN && shipID <= ( ( (shipNames)( MGR_ShipInformation.GetComponent(typeof(shipNames)) ) ) ).lastNANID && shipID >= ( ( (shipNames)( MGR_ShipInformation.GetComponent(typeof(shipNames)) ) ) ).firstNANID) {
				//NAN Campaigns
				Debug.Log ("Load NAN Campaign Ship Vars");
				
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).hull = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).Phull[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).engines = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).Pengines[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).weapons = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).Pweapons[shipID];

				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).XPLevel = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).XPLevel [shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaAPPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PplasmaAPPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaHEASPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PplasmaHEASPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaSPPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PplasmaSPPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).missilesPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PmissilesPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).radarRangePresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PradarRangePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).antiMissiles = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PantiMissiles[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).ArmorPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PArmorPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).ablativeArmorPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PablativeArmorPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).coreUpgradePresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PcoreUpgradePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).shieldsPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PshieldsPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).stealthPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PstealthPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).EMPPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PEMPPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).emergencyRepairsPresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PemergencyRepairsPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).dronePresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PdronePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).upgradedDronePresent = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).PupgradedDronePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).titanMissiles = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).titanMissiles[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).empMissiles = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).empMissiles[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).repairPacks = ( ( (persistantSave)( saveGame.GetComponent(typeof(persistantSave)) ) ) ).repairPacks[shipID];
			}
			else {
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).XPLevel = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).XPLevel [shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaAPPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PplasmaAPPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaHEASPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PplasmaHEASPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaSPPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PplasmaSPPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).missilesPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PmissilesPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).radarRangePresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PradarRangePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).antiMissiles = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PantiMissiles[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).ArmorPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PArmorPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).ablativeArmorPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PablativeArmorPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).coreUpgradePresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PcoreUpgradePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).shieldsPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PshieldsPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).stealthPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PstealthPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).EMPPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PEMPPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).emergencyRepairsPresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PemergencyRepairsPresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).dronePresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PdronePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).upgradedDronePresent = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).PupgradedDronePresent[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).titanMissiles = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).titanMissiles[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).empMissiles = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).empMissiles[shipID];
				( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).repairPacks = ( ( (campaignEnemyS)( MGR_Game.GetComponent(typeof(campaignEnemyS)) ) ) ).repairPacks[shipID];
			}
			
		}
		else {
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).XPLevel = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).XPLevel [shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaAPPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PplasmaAPPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaHEASPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PplasmaHEASPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).plasmaSPPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PplasmaSPPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).missilesPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PmissilesPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).radarRangePresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PradarRangePresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).antiMissiles = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PantiMissiles[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).ArmorPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PArmorPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).ablativeArmorPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PablativeArmorPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).coreUpgradePresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PcoreUpgradePresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).shieldsPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PshieldsPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).stealthPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PstealthPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).EMPPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PEMPPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).emergencyRepairsPresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PemergencyRepairsPresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).dronePresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PdronePresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).upgradedDronePresent = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).PupgradedDronePresent[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).titanMissiles = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).titanMissiles[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).empMissiles = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).empMissiles[shipID];
			( (shipStats)(ship.gameObject.GetComponent( typeof(shipStats) )) ).repairPacks = ( ( (skirmishS)( MGR_Game.GetComponent(typeof(skirmishS)) ) ) ).repairPacks[shipID];
		}
	}
	
	/// <summary>
	/// Maps a ship type to a prefab and sprite slot for the spawn code.
	/// </summary>
	public virtual int findShipToSpawn ( eShipType typeShip ) {
		Debug.Log (typeShip);

		int typeSHIP = 0;
		switch( (typeShip) ) {			
		// usupply and hsupply share slot 7.
		case eShipType.usupply:
			typeSHIP = 7;
			Debug.Log ("TypeSHIP set to 7" + typeShip);
			break;
		case eShipType.ofrigate:
			typeSHIP = 1;
			break;
		case eShipType.ostealth:
			typeSHIP = 2;
			break;
		case eShipType.tcruiser:
			typeSHIP = 3;
			break;
		case eShipType.sltcarrier:
			typeSHIP = 4;
			break;
		case eShipType.sbattleship:
			typeSHIP = 5;
			break;
		case eShipType.hcarrier:
			typeSHIP = 6;
			break;
		case eShipType.hsupply:
			typeSHIP = 7;
			break;
		case eShipType.ttanker:
			typeSHIP = 8;
			break;
		// Unlisted types keep the initial 0 and so return slot 0.
		default:
			break;
		}

		return typeSHIP;
	}

	/// <summary>
	/// Dismisses the title screen and hands control to the player straight away. It takes the same
	/// steps Update takes once the camera settles, and also sets the orbit distance to 2.5
	/// directly.
	/// </summary>
	public virtual void showInitialDialog() {
		Debug.Log ("Remove Title Screen");
		// Cleared first so that Update does not run the same dismissal again.
		checkForDialog = false;
		( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).initialLoadDone();
		// The move controls are shown only while the confirmation canvas is closed, so they do not
		// appear over it.
		if( ( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).Canvas_AreYouSure.activeSelf == false )
			( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).Canvas_InGame_Move.SetActive(true);
		( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).Canvas_Title.SetActive(false);
		( (ShipMove)( ((MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).currentControlledShip.GetComponent(typeof(ShipMove)) ) ).activateMoveLine( true );
		((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).distance = 2.5f;
		((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).canInteract = true;
	}
	
	/// <summary>
	/// Runs in two phases. While right ships remain it drives the spawn timer. Afterwards it
	/// enables the camera once, then waits each frame for the camera to settle before dismissing
	/// the title screen.
	/// </summary>
	public virtual void Update (){
		if ( nextRightShip < numLevelShipsRight ) {//this deals with spawning USF ships in (to the left, for in-game camera)
			if( spawnNextRightShip == true ) {
				// With endTime 0.75, ship 0 appears about 0.75 seconds after Start. The next frame
				// places slot 1's jump effect, and ship 1 follows about 0.75 seconds after ship 0.
				waitTime += Time.deltaTime;
				
				// Checked before the timer, so each jump effect appears the frame after the
				// previous ship and stands for nearly a full interval before its own ship arrives.
				if( spawnER ==true ) {
					spawnERPoint( nextRightShip );
					spawnER = false;
				}
				
				if( waitTime >= endTime ) {					
					spawnRightShip( nextRightShip );
					// After the last ship, spawnER is left raised, but the outer test no longer
					// passes, so no extra jump effect is placed.
					nextRightShip++;
					spawnER = true;
					
					waitTime = 0;
				}
			}
		}
		else {
			// A one-time step: checkForSpawn is cleared below, so this camera setup runs on a
			// single frame.
			if( checkForSpawn == true ) {
				allShipsSpawned = true;
				((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).scriptActive = true;
				((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).translateView = true;
				((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).targetDistance = 2.5f;
				
				Debug.Log ("CheckForSpawn");
				
				checkForSpawn = false;
				// Starts the wait for the camera to reach its resting place before the title is
				// removed.
				checkForDialog = true;
 			}
			
			// Runs every frame until the title is dismissed. It keeps interaction enabled and
			// keeps the camera aimed at the first enemy ship.
			if( checkForDialog == true ) {				

				( (mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).canInteract = true;
				
				// The enemy of a USF-controlled ship is the left side's slot 0; otherwise it is
				// the right side's slot 0. A null slot-0 entry leaves the target unchanged.
				if( ( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).currentControlledShip != null ) {
					if( ( (shipStats)( ( ( ( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).currentControlledShip.GetComponent(typeof(shipStats)) ) ) ) ).affiliation == eAffiliation.USF ) {
						if( levelShipsLeft[0] != null )
							((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).enemyLookAt = levelShipsLeft[0];
					}
					else {
						if( levelShipsRight[0] != null )
							((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).enemyLookAt = levelShipsRight[0];
					}
				}
				
				// The settle test depends on the left side's player type. If it is not human1, the
				// title waits for the orbit distance to drop below 2.55, just past the 2.5 target
				// set above.
				if( typeLeftPlayer != eTypePlayer.human1 ) {
					Debug.Log ("NAN is not player 1");
					// A distance of 2.54 passes and 2.56 keeps waiting. The 0.05 margin lets the
					// test pass before the distance reaches exactly 2.5.
					if( ((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).distance <2.55f   ) {
						Debug.Log ("mainCamera distance = " + ((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).distance);
						( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).initialLoadDone();
						// The move controls stay hidden while the confirmation canvas is open or
						// the manager is in debug mode, but the title is removed either way.
						// currentControlledShip must be set by this point, because its ShipMove is
						// called next.
						if( ((MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) )).Canvas_AreYouSure.activeSelf == false && ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ).debugMode == false )
							( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).Canvas_InGame_Move.SetActive(true);
						( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).Canvas_Title.SetActive(false);
						( (ShipMove)( ((MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).currentControlledShip.GetComponent(typeof(ShipMove)) ) ).activateMoveLine( true );
						((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).canInteract = true;
						// Ends the wait so the dismissal runs only once.
						checkForDialog = false;
					}
				}
				else {
					// When the left side is human1, the test is on the camera's position instead.
					// It passes once x is more than 14.25 from zero on either side, e.g. -14.3 or
					// 14.3.
					if( Mathf.Abs(((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).transform.position.x) > 14.25f   ) {
						Debug.Log ("mainCamera distance = " + ((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).distance);
						( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).initialLoadDone();
						// The same dismissal as the other branch, with the same rule for showing
						// the move controls.
						if( ((MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) )).Canvas_AreYouSure.activeSelf == false && ( (MGR_GameS)( MGR_Game.GetComponent(typeof(MGR_GameS)) ) ).debugMode == false )
							( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).Canvas_InGame_Move.SetActive(true);
						( (MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).Canvas_Title.SetActive(false);
						( (ShipMove)( ((MGR_MissionUI)( MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) ) ).currentControlledShip.GetComponent(typeof(ShipMove)) ) ).activateMoveLine( true );
						((mouseOrbitS)( mainCamera.GetComponent(typeof(mouseOrbitS)) )).canInteract = true;
							// Ends the wait so the dismissal runs only once.
							checkForDialog = false;
					}
				}
			}
			
		}
	}
}
