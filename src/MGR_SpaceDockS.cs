using UnityEngine;

/// <summary>
/// The space dock's manager: the save's fleet in its slips, orders, repairs and decommissioning,
/// the ship in focus, the requisition canvas, the dock's achievements, its fire-loop sounds,
/// options and tutorial, and its lights.
/// </summary>
[System.Serializable]
public class MGR_SpaceDockS : MonoBehaviour {

	public GameObject MGR_Game;
	public GameObject saveGame;
	public GameObject mainCamera;
	public GameObject Canvas_RequisitionFleet;
	public GameObject dispFocusedShipName;
	public GameObject currentFocusedShip;
	public GameObject fireLoopPrefab;
	public GameObject shipPrefab;
	public GameObject[] slipPoints;
	public GameObject MCV;
	public GameObject[] slipShips;
	public bool shipSelectorVisible;
	public GameObject[] sceneLights;
	public bool[] excludedLight;
	public float[] lightIntensityDefault;

	public virtual void Start () {
		MGR_Game = GameObject.Find("MGR_Game_Test");
		saveGame = GameObject.Find("SaveGame");
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).setInitialValues();
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).showTutorial(eTutorialProgress.introSpaceDock);

		slipShips = new GameObject[slipPoints.Length];
		fillSlips();
	}

	// The save's owned and ordered ships not yet in a slip, one to a slip.
	void fillSlips () {
		persistantSave save = (persistantSave)saveGame.GetComponent(typeof(persistantSave));
		for (int id = 1; id < save.PshipOwned.Length && freeSlip() >= 0; id++)
			if ((save.PshipOwned[id] || save.PshipPurchased[id]) && !System.Array.Exists(slipShips,
					ship => ship != null && ((shipStats)ship.GetComponent(typeof(shipStats))).shipID == (eShipID)id))
				makeShip(id);
	}

	int freeSlip () {
		return System.Array.IndexOf(slipShips, null);
	}

	/// <summary>
	/// Puts the ship in the first free slip with its stats from shipNames and the save. Its saved
	/// hull, weapons and engines are the base that repairs add to; an order counts down to delivery
	/// and a repair goes on, the repair vehicle going to it when it is free.
	/// </summary>
	void makeShip (int id) {
		shipNames names = (shipNames)GameObject.Find("MGR_shipInformation").GetComponent(typeof(shipNames));
		persistantSave save = (persistantSave)saveGame.GetComponent(typeof(persistantSave));
		int slipNo = freeSlip();
		GameObject slip = slipPoints[slipNo];
		GameObject ship = (GameObject)Instantiate(shipPrefab, slip.transform.position, slip.transform.rotation);
		ship.name = names.decalShipName[id];
		shipStats stats = (shipStats)ship.GetComponent(typeof(shipStats));
		stats.shipID = (eShipID)id;
		stats.shipName = names.shipName[id];
		stats.slipNo = slipNo;
		slipShips[slipNo] = ship;
		stats.hullMax = names.hullMax[id];
		stats.weaponsMax = names.weaponsMax[id];
		stats.enginesMax = names.enginesMax[id];
		stats.hull = stats.origHull = save.Phull[id];
		stats.weapons = stats.origWeapons = save.Pweapons[id];
		stats.engines = stats.origEngines = save.Pengines[id];
		stats.purchasedAwaitingDelivery = save.PshipPurchased[id];
		stats.timeOrdered = save.timeOrdered[id];
		stats.deliveryTime = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).waitTime;
		stats.underRepair = save.underRepair[id];
		stats.timeRepairStarted = save.timeRepairStarted[id];
		if (stats.purchasedAwaitingDelivery)
			stats.startCountdown(true);
		stats.startRepairs(true);
		MCVControl vehicle = (MCVControl)MCV.GetComponent(typeof(MCVControl));
		if (stats.underRepair && !vehicle.assigned)
			vehicle.repairShip(true, ship, stats.section, slipNo, stats.sizeSlip, ship);
	}

	/// <summary>
	/// The order button: an unlocked ship neither owned nor ordered is ordered whole and waits in a
	/// slip for delivery. Any other ship, or a full dock, orders nothing.
	/// </summary>
	public virtual void orderShip (int shipID) {
		shipNames names = (shipNames)GameObject.Find("MGR_shipInformation").GetComponent(typeof(shipNames));
		persistantSave save = (persistantSave)saveGame.GetComponent(typeof(persistantSave));
		if (!names.unlocked[shipID] || save.PshipOwned[shipID] || save.PshipPurchased[shipID] || freeSlip() < 0)
			return;
		save.PshipPurchased[shipID] = true;
		save.timeOrdered[shipID] = System.DateTime.Now.ToBinary();
		save.Phull[shipID] = names.hullMax[shipID];
		save.Pweapons[shipID] = names.weaponsMax[shipID];
		save.Pengines[shipID] = names.enginesMax[shipID];
		save.SetSaveInfo();
		makeShip(shipID);
	}

	/// <summary>
	/// The repair button: the focused ship's repair starts and the repair vehicle goes to it.
	/// </summary>
	public virtual void repairShip () {
		if (currentFocusedShip == null)
			return;
		shipStats stats = (shipStats)currentFocusedShip.GetComponent(typeof(shipStats));
		stats.recordRepairs();
		((MCVControl)MCV.GetComponent(typeof(MCVControl))).repairShip(true, currentFocusedShip, stats.section, stats.slipNo, stats.sizeSlip, currentFocusedShip);
		stats.startRepairs(true);
	}

	/// <summary>
	/// The decommission button: the focused ship leaves the fleet and the save, and its slip is
	/// free for the next order; the default ship that the save gives for a last one stands in it.
	/// </summary>
	public virtual void decommissionShip () {
		if (currentFocusedShip == null)
			return;
		slipShips[((shipStats)currentFocusedShip.GetComponent(typeof(shipStats))).slipNo] = null;
		((shipStats)currentFocusedShip.GetComponent(typeof(shipStats))).shipReturned();
		currentFocusedShip = null;
		dispFocusedShipName.GetComponent<UnityEngine.UI.Text>().text = "";
		fillSlips();
	}

	/// <summary>
	/// The way back to the front end.
	/// </summary>
	public virtual void loadFE () {
		Application.LoadLevel("starlightFE");
	}

	/// <summary>
	/// Makes the ship the current one: the camera turns to it and its name is shown.
	/// </summary>
	public virtual void setFocusedShip (GameObject ship) {
		currentFocusedShip = ship;
		((mouseOrbitS)mainCamera.GetComponent(typeof(mouseOrbitS))).setFocus(ship);
		dispFocusedShipName.GetComponent<UnityEngine.UI.Text>().text = ((shipStats)ship.GetComponent(typeof(shipStats))).shipName;
	}

	/// <summary>
	/// Run after each delivery. The files name no achievement for the fleet, so this only reports
	/// the fleet in the save.
	/// </summary>
	public virtual void checkForAchievements () {
		persistantSave save = (persistantSave)saveGame.GetComponent(typeof(persistantSave));
		int owned = 0;
		for (int i = 0; i < save.PshipOwned.Length; i++)
			if (save.PshipOwned[i])
				owned++;
		Debug.Log("Fleet achievements checked: " + owned + " ships owned");
	}

	public virtual GameObject playFireLoop (Vector3 position, Quaternion rotation) {
		return (GameObject)Instantiate(fireLoopPrefab, position, rotation);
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
	/// Closes the tutorial screen and goes on in the dock, each of its screens after the one
	/// before, from the dock's intro to decommissioning.
	/// </summary>
	public virtual void dismissTutorialCanvas (bool accept, eTutorialProgress calledFrom) {
		audioControl audio = (audioControl)MGR_Game.GetComponent(typeof(audioControl));
		audio.Canvas_Tutorial.SetActive(false);
		audio.notOKtoOrbit(true);
		Debug.Log("Tutorial dismissed: " + calledFrom);
		if (calledFrom >= eTutorialProgress.introSpaceDock && calledFrom < eTutorialProgress.decommission)
			audio.showTutorial(calledFrom + 1);
	}
}
