using UnityEngine;

/// <summary>
/// The space dock's manager: the ship in focus, the requisition canvas, the dock's achievements,
/// its fire-loop sounds, options and tutorial, and its lights.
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
	public bool shipSelectorVisible;
	public GameObject[] sceneLights;
	public bool[] excludedLight;
	public float[] lightIntensityDefault;

	public virtual void Start () {
		MGR_Game = GameObject.Find("MGR_Game_Test");
		saveGame = GameObject.Find("SaveGame");
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).gameAwareness();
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
	/// Closes the tutorial screen and goes on in the dock.
	/// </summary>
	public virtual void dismissTutorialCanvas (bool accept, eTutorialProgress calledFrom) {
		audioControl audio = (audioControl)MGR_Game.GetComponent(typeof(audioControl));
		audio.Canvas_Tutorial.SetActive(false);
		audio.notOKtoOrbit(true);
		Debug.Log("Tutorial dismissed: " + calledFrom);
	}
}
