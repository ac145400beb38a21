using UnityEngine;

/// <summary>
/// The battle's turn and screen manager. Each ship in turn moves (phase 0) and then fires or
/// defends (phase 1); when its turn is over control passes on as MGR_GameS.turnMethod says. It
/// also places the move target, answers taps on ships, awards achievements, plays the battle's
/// effects and brings up the outcome at the end of the mission.
/// </summary>
[System.Serializable]
public class MGR_MissionUI : MonoBehaviour {

	public GameObject MGR_Game;
	public GameObject MGR_Level;
	public GameObject MGR_ShipInformation;
	public GameObject saveGame;
	public GameObject mainCamera;

	public GameObject Canvas_Title;
	public GameObject Canvas_InGame_Move;
	public GameObject Canvas_AreYouSure;
	public GameObject Canvas_Missile;
	public GameObject Canvas_Stats;
	public GameObject Canvas_Outcome;
	public GameObject moveButton;
	public GameObject moveTarget;
	public GameObject radarRange;
	public GameObject lightFill;
	public GameObject[] sceneLights;
	public bool[] excludedLight;
	public float[] lightIntensityDefault;
	public Material matRed;
	public Material matGreen;

	public GameObject aegisPrefab;
	public GameObject protectorPrefab;
	public GameObject alQuamPrefab;
	public GameObject drone;
	public GameObject markerPrefab;
	public GameObject impactPrefab;
	public GameObject shieldImpactPrefab;
	public GameObject fireLoopPrefab;
	public GameObject explodePrefab;
	public GameObject stealthPrefab;
	public GameObject missileDoorsPrefab;
	public GameObject explosionSmallPrefab;
	public GameObject explosionBigPrefab;

	public GameObject currentControlledShip;
	public GameObject currentFocusedShip;
	/// <summary>
	/// 0 while the controlled ship moves, 1 while it fires or defends.
	/// </summary>
	public int currentPhase;
	/// <summary>
	/// 0 for the left (NAN) side, 1 for the right (USF) side.
	/// </summary>
	public int currentPlayer;
	public int maxSlots = 3;
	public eCurCamera curCamera;
	public weaponSettingDD currentWeapon;
	// The move sliders, in degrees.
	public float heading;
	public float pitch;
	public float roll;
	public int radarHit;
	// True from a shot until all that the ship fired is gone, when its turn moves on.
	public bool waitingForShots;
	public int shipSelectorVisible;
	/// <summary>
	/// 1 once a side has no ships left.
	/// </summary>
	public int endOfMission;
	public string exitScene = "starlightFE";
	/// <summary>
	/// Seconds from the end of the mission to the outcome screen, so the last ship's loss is
	/// settled (its marker placed) before the outcome reads the slots.
	/// </summary>
	public float outcomeDelay = 2f;
	public float outcomeTime = -1f;

	public virtual void Start () {
		MGR_Game = GameObject.Find("MGR_Game_Test");
		MGR_Level = GameObject.Find("MGR_Level");
		MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
		saveGame = GameObject.Find("SaveGame");
		if (MGR_Game != null) {
			maxSlots = MGR_Game.GetComponent<MGR_GameS>().maxSlots;
			// The options and music, which last across scenes, learn that a battle is on.
			((audioControl)MGR_Game.GetComponent(typeof(audioControl))).setInitialValues();
		}
	}

	MGR_LevelS level () {
		return (MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS));
	}

	GameObject[] side (int player) {
		if (player == 0)
			return level().levelShipsLeft;
		return level().levelShipsRight;
	}

	// A slot holds a ship that can take a turn: present and not a marker.
	bool isShip (GameObject ship) {
		return ship != null && ship.tag != "shipMarker";
	}

	/// <summary>
	/// Starts the first turn: the human player's side (player 1 on the right when it is human),
	/// with its first ship in the move phase.
	/// </summary>
	public virtual void initialLoadDone () {
		lastSlot = new int[] {-1, -1};
		int player = (level().typeLeftPlayer == eTypePlayer.human1 && level().typeRightPlayer != eTypePlayer.human1) ? 0 : 1;
		if (!takeTurn(player, false))
			takeTurn(1 - player, false);
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).showTutorial(eTutorialProgress.combatIntro);
	}

	// The slot of the ship that last had a turn on each side.
	int[] lastSlot = {-1, -1};

	// Gives control to the next ship of that side after the last one that had a turn; with wrap
	// false only a later slot counts.
	bool takeTurn (int player, bool wrap) {
		GameObject[] ships = side(player);
		int count = ships.Length < maxSlots ? ships.Length : maxSlots;
		for (int n = 1; n <= count; n++) {
			int i = lastSlot[player] + n;
			if (i >= count) {
				if (!wrap)
					return false;
				i -= count;
			}
			if (isShip(ships[i])) {
				currentPlayer = player;
				advanceToTargetInc(i);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Gives control to the ship in that slot of the current side, at the start of its move.
	/// </summary>
	public virtual void advanceToTargetInc (int slot) {
		lastSlot[currentPlayer] = slot;
		currentControlledShip = side(currentPlayer)[slot];
		currentPhase = 0;
		waitingForShots = false;
		// The ship's turn starts: its shields regenerate and its move phase's early heartbeat runs.
		controlledStats().regenShields();
		controlledStats().moveHeartbeat(true);
		setFocusedShip(currentControlledShip);
		((mouseOrbitS)mainCamera.GetComponent(typeof(mouseOrbitS))).setFocus(currentControlledShip);
		Debug.Log("Controlled ship: " + currentControlledShip);
		// The ship's own move line, from its own sliders.
		controlledMove().activateMoveLine(true);
		adjustMove();
		cpuTurn();
	}

	/// <summary>
	/// Moves the turn on by step phases; after the last phase the next ship takes its turn.
	/// </summary>
	public virtual void setNextPhase (int step) {
		// The phases ended get their late heartbeats, and the weapons phase its early one.
		shipStats stats = controlledStats();
		if (currentPhase == 0) {
			stats.moveHeartbeat(false);
			stats.weaponsHeartbeat(true);
		}
		if (currentPhase + step > 1)
			stats.weaponsHeartbeat(false);
		currentPhase += step;
		if (currentPhase == 1)
			((audioControl)MGR_Game.GetComponent(typeof(audioControl))).showTutorial(eTutorialProgress.fire1);
		if (currentPhase > 1)
			advancePastCurrentShip();
		else
			cpuTurn();
	}

	ShipMove controlledMove () {
		return (ShipMove)currentControlledShip.GetComponent(typeof(ShipMove));
	}

	shipStats controlledStats () {
		return (shipStats)currentControlledShip.GetComponent(typeof(shipStats));
	}

	/// <summary>
	/// The heading, pitch and roll sliders run from 0 to 1, straight ahead at 0.5, and turn the
	/// ship's move line within its turn limits.
	/// </summary>
	public virtual void setHeading (float slider) { controlledMove().sliderHeading = slider; adjustMove(); }
	public virtual void setPitch (float slider) { controlledMove().sliderPitch = slider; adjustMove(); }
	public virtual void setRoll (float slider) { controlledMove().sliderRoll = slider; adjustMove(); }

	void adjustMove () {
		ShipMove move = controlledMove();
		shipStats stats = controlledStats();
		float h = move.sliderHeading * 2 - 1, p = move.sliderPitch * 2 - 1, r = move.sliderRoll * 2 - 1;
		// SetStartMove reads the turn in degrees.
		heading = h * stats.turnHeadingMax;
		pitch = p * stats.turnPitchMax;
		roll = r * stats.turnRollMax;
		move.adjustMoveLine(h, p, r);
	}

	/// <summary>
	/// The speed button: the speed ordered (a speedSetting), shown by the move line.
	/// </summary>
	public virtual void setSpeed (int setting) {
		controlledMove().setCurrentSpeed((speedSetting)setting);
		adjustMove();
	}

	/// <summary>
	/// The move button: the move target goes where the ship's move line ends, the turn's speed
	/// change is committed and the ship sails, in the move phase only.
	/// </summary>
	public virtual void moveShip () {
		if (currentPhase != 0)
			return;
		ShipMove move = controlledMove();
		activateMoveTarget(true, move.moveTgt.transform.position, move.moveEmit.transform.rotation);
		move.setNewSpeed();
		move.SetStartMove();
	}

	/// <summary>
	/// The weapon choice, a weaponSettingDD.
	/// </summary>
	public virtual void setWeapon (int weapon) {
		currentWeapon = (weaponSettingDD)weapon;
		controlledMove().setCurrentWeapon(currentWeapon);
		controlledMove().setNewWeapon();
	}

	/// <summary>
	/// The aim sliders, in degrees from the bow and the horizon, turn all of the ship's turrets and
	/// show their sights.
	/// </summary>
	public virtual void setWeaponHeading (float degrees) { controlledMove().weaponHeading = degrees; aimTurrets(); }
	public virtual void setWeaponPitch (float degrees) { controlledMove().weaponPitch = degrees; aimTurrets(); }

	void aimTurrets () {
		ShipMove move = controlledMove();
		foreach (turretControl turret in move.GetComponentsInChildren(typeof(turretControl))) {
			turret.activateTargetLine(true, move.weaponHeading, move.weaponPitch);
			turret.rotateTurrets(move.weaponHeading, move.weaponPitch, turret.reverseDirection == 0);
		}
	}

	/// <summary>
	/// Fire: the chosen weapon, when the ship carries it and has stock left; missiles and drones go
	/// at the focused enemy ship, in the weapons phase only. The turn moves on once all that was
	/// fired is gone. A ship under EMP fires nothing and its phase passes.
	/// </summary>
	public virtual void fire () {
		if (waitingForShots || currentPhase != 1)
			return;
		ShipMove move = controlledMove();
		shipStats stats = controlledStats();
		GameObject enemy = isShip(currentFocusedShip) && currentFocusedShip.tag != currentControlledShip.tag ? currentFocusedShip : null;
		if (stats.affectedByEMP) {
			setNextPhase(1);
			return;
		}
		switch (move.getCurrentWeapon()) {
		case weaponSettingDD.plasma:
		case weaponSettingDD.plasmaAP:
		case weaponSettingDD.plasmaHEAS:
		case weaponSettingDD.plasmaSP:
			move.fireWeapons((int)move.getCurrentWeapon());
			break;
		case weaponSettingDD.missiles:
			if (!stats.missilesPresent || stats.titanMissiles <= 0 || enemy == null)
				return;
			// A salvo is up to three titans.
			int salvo = stats.titanMissiles < 3 ? stats.titanMissiles : 3;
			move.fireMissiles(enemy.transform, salvo, true);
			stats.adjustTitanMissiles(salvo);
			break;
		case weaponSettingDD.empMissiles:
			if (!stats.EMPPresent || stats.empMissiles <= 0 || enemy == null)
				return;
			move.fireMissiles(enemy.transform, 1, false);
			stats.adjustEmpMissiles(1);
			break;
		case weaponSettingDD.shields:
			if (!stats.shieldsPresent)
				return;
			move.shieldsActive(!move.getShieldState());
			break;
		case weaponSettingDD.stealth:
			if (!stats.stealthPresent)
				return;
			shipRenderer look = (shipRenderer)currentControlledShip.GetComponent(typeof(shipRenderer));
			look.stealthControl(!look.stealthActive);
			break;
		case weaponSettingDD.repairPacks:
			if (!stats.emergencyRepairsPresent || stats.repairPacks <= 0)
				return;
			stats.adjustRepairPacks(1);
			break;
		case weaponSettingDD.droneLaunch:
			if (!stats.upgradedDronePresent || enemy == null)
				return;
			stats.launchDrone(eDrone.alquam, enemy);
			break;
		default:
			return;
		}
		waitingForShots = true;
	}

	// What the ship in command fired and is still on its way: shells, a big gun's second volley,
	// missiles or a drone.
	bool shotsInFlight () {
		foreach (projectileHeartbeart shell in FindObjectsOfType(typeof(projectileHeartbeart)))
			if (shell.firedBy == currentControlledShip)
				return true;
		foreach (turretControl turret in controlledMove().GetComponentsInChildren(typeof(turretControl)))
			if (turret.fireTwice)
				return true;
		foreach (GameObject missile in controlledMove().missileObj)
			if (missile != null)
				return true;
		return drone != null;
	}

	/// <summary>
	/// The radar button: the next tap on a ship shows its radar range.
	/// </summary>
	public virtual void radarMode () {
		radarHit = 1;
	}

	/// <summary>
	/// A CPU ship takes its turn by itself: it turns toward the nearest enemy ship and moves, then
	/// fires its main guns, which only turrets with that ship in their arc do, and the turn passes.
	/// </summary>
	void cpuTurn () {
		if (!((AI_Control)currentControlledShip.GetComponent(typeof(AI_Control))).aiActive)
			return;
		GameObject enemy = null;
		foreach (GameObject ship in side(1 - currentPlayer))
			if (isShip(ship) && (enemy == null || Vector3.Distance(ship.transform.position, currentControlledShip.transform.position)
					< Vector3.Distance(enemy.transform.position, currentControlledShip.transform.position)))
				enemy = ship;
		if (enemy == null)
			return;
		Vector3 toEnemy = currentControlledShip.transform.InverseTransformPoint(enemy.transform.position);
		float bearing = Mathf.Atan2(toEnemy.x, toEnemy.z) * Mathf.Rad2Deg;
		if (currentPhase == 0) {
			setHeading(0.5f + Mathf.Clamp(bearing / controlledStats().turnHeadingMax, -1, 1) / 2);
			moveShip();
		}
		else {
			setWeaponHeading(bearing);
			setWeapon((int)weaponSettingDD.plasma);
			fire();
		}
	}

	/// <summary>
	/// Ends the controlled ship's turn. With alternateUnit the sides take one ship each in turn;
	/// otherwise a side moves all its ships before the other side starts again from its first.
	/// </summary>
	public virtual void advancePastCurrentShip () {
		if (endOfMission == 1)
			return;
		int player = currentPlayer;
		int other = 1 - player;
		bool passed;
		if (MGR_Game.GetComponent<MGR_GameS>().turnMethod == eTurnMethod.alternateUnit)
			passed = takeTurn(other, true) || takeTurn(player, true);
		else {
			passed = takeTurn(player, false);
			if (!passed) {
				lastSlot = new int[] {-1, -1};
				passed = takeTurn(other, false) || takeTurn(player, false);
			}
		}
		if (!passed)
			currentControlledShip = null;
	}

	/// <summary>
	/// Shows the move target at that pose, or hides it.
	/// </summary>
	public virtual void activateMoveTarget (bool show, Vector3 position, Quaternion rotation) {
		moveTarget.SetActive(show);
		if (!show)
			return;
		moveTarget.transform.position = position;
		moveTarget.transform.rotation = rotation;
	}

	/// <summary>
	/// Switches every ship's move collider on or off.
	/// </summary>
	public virtual void activateGlobalMoveCollision (bool on) {
		for (int player = 0; player < 2; player++)
			foreach (GameObject ship in side(player))
				if (isShip(ship))
					((ShipMove)ship.GetComponent(typeof(ShipMove))).setMoveCollider(on);
	}

	public virtual void setFocusedShip (GameObject ship) {
		currentFocusedShip = ship;
	}

	/// <summary>
	/// 1 opens the stats panel for the focused ship, 0 closes it.
	/// </summary>
	public virtual void displayStats (int show) {
		Canvas_Stats.SetActive(show == 1);
		if (show == 1)
			((cStats)Canvas_Stats.GetComponent(typeof(cStats))).displayCurrentInfo();
	}

	/// <summary>
	/// Shows the radar range, the ship's weapon range, around the tapped ship.
	/// </summary>
	public virtual void displayRadarRange (GameObject ship) {
		float range = ((shipStats)ship.GetComponent(typeof(shipStats))).weaponRange;
		radarRange.SetActive(true);
		radarRange.transform.position = ship.transform.position;
		Debug.Log("Radar range of " + ship.name + ": " + range);
	}

	public virtual void camChangeManual (int cam) {
		curCamera = (eCurCamera)cam;
	}

	/// <summary>
	/// Marks the achievement in the save, saves it and reports it.
	/// </summary>
	public virtual void awardAchievement (int idx) {
		persistantSave save = (persistantSave)saveGame.GetComponent(typeof(persistantSave));
		save.achievementCompleted[idx] = true;
		save.saveAchievements();
		((achievements)MGR_Game.GetComponent(typeof(achievements))).ReportAchievement(idx);
	}

	/// <summary>
	/// A side has no ships left: the mission ends, and the outcome comes up after outcomeDelay.
	/// </summary>
	public virtual void setEndOfMission () {
		endOfMission = 1;
		Canvas_InGame_Move.SetActive(false);
		outcomeTime = 0;
	}

	public virtual void Update () {
		if (waitingForShots && !shotsInFlight()) {
			waitingForShots = false;
			setNextPhase(1);
		}
		if (outcomeTime < 0)
			return;
		outcomeTime += Time.deltaTime;
		if (outcomeTime >= outcomeDelay) {
			outcomeTime = -1f;
			Canvas_Outcome.SetActive(true);
			((cOutcomeS)Canvas_Outcome.GetComponent(typeof(cOutcomeS))).loadOutcome();
		}
	}

	/// <summary>
	/// Places a marker where a ship was lost; the ship's stats fill it in.
	/// </summary>
	public virtual GameObject spawnMarker (Vector3 position, Quaternion rotation) {
		return (GameObject)Instantiate(markerPrefab, position, rotation);
	}

	// Effects and sounds remove themselves after a few seconds.
	void playEffect (GameObject prefab, Vector3 position, Quaternion rotation) {
		GameObject effect = (GameObject)Instantiate(prefab, position, rotation);
		Destroy(effect, 3);
	}

	public virtual void playImpact (Vector3 position, Quaternion rotation) { playEffect(impactPrefab, position, rotation); }
	public virtual void playShieldImpact (Vector3 position, Quaternion rotation) { playEffect(shieldImpactPrefab, position, rotation); }
	public virtual void playExplode (Vector3 position, Quaternion rotation) { playEffect(explodePrefab, position, rotation); }
	public virtual void playStealth (Vector3 position, Quaternion rotation) { playEffect(stealthPrefab, position, rotation); }
	public virtual void playMissileDoors (Vector3 position, Quaternion rotation) { playEffect(missileDoorsPrefab, position, rotation); }

	public virtual void playGfxExplosion (eExplosion size, Vector3 position, Quaternion rotation) {
		if (size == eExplosion.big)
			playEffect(explosionBigPrefab, position, rotation);
		else
			playEffect(explosionSmallPrefab, position, rotation);
	}

	/// <summary>
	/// The fire loop lasts until the caller removes it.
	/// </summary>
	public virtual GameObject playFireLoop (Vector3 position, Quaternion rotation) {
		return (GameObject)Instantiate(fireLoopPrefab, position, rotation);
	}

	/// <summary>
	/// The outcome's SpaceDock button: leaves the battle as loadFE does, for the dock.
	/// </summary>
	public virtual void loadSpaceDock () {
		exitScene = "starlightSpaceDock";
		loadFE();
	}

	/// <summary>
	/// Leaves the battle for the front end (or the scene the outcome's button chose). A won
	/// campaign mission first plays its exit news report if it has one not yet played, then
	/// unlocks its ships with a notice; the report's and the notice's dismissals come back here.
	/// </summary>
	public virtual void loadFE () {
		MGR_GameS game = MGR_Game.GetComponent<MGR_GameS>();
		audioControl audio = (audioControl)MGR_Game.GetComponent(typeof(audioControl));
		int mission = game.curCampaignMission;
		if (game.campaignMode && game.curOutcome == eOutcome.victory) {
			if (audio.exitReportUSF[mission] && !audio.exitReportUSFPlayed[mission]) {
				audio.playNewsReport(mission, eGameMode.inGame);
				return;
			}
			if (audio.unlockMissionShips())
				return;
		}
		Application.LoadLevel(exitScene);
	}

	/// <summary>
	/// Closes the options, keeps what was set and lets the camera orbit again.
	/// </summary>
	public virtual void dismissOptions () {
		audioControl audio = (audioControl)MGR_Game.GetComponent(typeof(audioControl));
		audio.saveVolumeLevels();
		audio.Canvas_Options.SetActive(false);
		audio.notOKtoOrbit(true);
	}

	/// <summary>
	/// Closes the tutorial screen and goes on with the battle.
	/// </summary>
	public virtual void dismissTutorialCanvas (bool accept, eTutorialProgress calledFrom) {
		audioControl audio = (audioControl)MGR_Game.GetComponent(typeof(audioControl));
		audio.Canvas_Tutorial.SetActive(false);
		audio.notOKtoOrbit(true);
		Debug.Log("Tutorial dismissed: " + calledFrom);
		// The combat training: the intro and two move screens, then four on firing.
		if (calledFrom == eTutorialProgress.combatIntro || calledFrom == eTutorialProgress.move1 ||
		    (calledFrom >= eTutorialProgress.fire1 && calledFrom < eTutorialProgress.finish))
			audio.showTutorial(calledFrom + 1);
	}
}
