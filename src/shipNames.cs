using UnityEngine;

/// <summary>
/// The ship tables. Every per-ship array is indexed by the int value of eShipID (USF 1 to 66, NAN
/// 201 to 272, sigmaSeven 400), cpAward by campaign mission (1 to 50) and the upgrade tables by
/// eUpgrade. Awake fills them; changeName and unlocked are the only values changed later, and the
/// object lasts across scenes so those changes reach the missions.
/// </summary>
[System.Serializable]
public class shipNames : MonoBehaviour {

	public int lastUSFID = (int)eShipID.uSupply5;
	public int firstNANID = (int)eShipID.ffAthena;
	public int lastNANID = (int)eShipID.tTanker5;

	public string[] shipName;
	public string[] decalShipName;
	public string[] decalShipNumber;
	public string[] fullShipNumber;
	public string[] shipTypeVerbose;
	public eShipType[] shipType;
	/// <summary>
	/// Art, one picture per ship ID, assigned in the scene.
	/// </summary>
	public Sprite[] shipSprite;

	public float[] hullMax;
	public float[] weaponsMax;
	public float[] enginesMax;
	public float[] shieldsMax;
	public float[] accelMax;
	public float[] decelMax;
	public float[] speedMax;
	public float[] reverseSpeedMax;
	public float[] turnHeadingMax;
	public float[] turnPitchMax;
	public float[] turnRollMax;
	public float[] weaponsRange;
	public float[] armorAmount;
	public float[] numMainGuns;
	public float[] numMainGuns2;
	public float[] numMainGuns3;
	public float[] mainGunSize;
	public float[] mainGunSize2;
	public float[] mainGunSize3;
	public int[] weight;
	public int[] maxSpeed;
	public eExplosion[] sizeExplosion;
	public bool[] extraGunPresent;
	public int[] shipPointValue;
	public int[] availableMission;
	public bool[] unlocked;

	public bool[] canHavePlasma;
	public bool[] canHaveMissiles;
	public bool[] canHaveAntiMissiles;
	public bool[] canHaveArmor;
	public bool[] canUpgradeEngines;
	public bool[] canHaveShields;
	public bool[] canHaveStealth;
	public bool[] canHaveEMP;
	public bool[] canHaveRepairs;
	public bool[] canHaveUpgradedDrone;

	public int[] cpAward;

	public string[] upgradeText;
	public string[] upgradeTextDesc;
	public int[] upgradeCosts;

	public virtual void Awake () {
		// Lasts across scenes like MGR_Game_Test; a second copy from a reloaded scene goes.
		DontDestroyOnLoad(this);
		if (FindObjectsOfType(GetType()).Length > 1)
			Destroy(gameObject);

		int maxShips = (int)eShipID.sigmaSeven + 1;
		shipName = new string[maxShips];
		decalShipName = new string[maxShips];
		decalShipNumber = new string[maxShips];
		fullShipNumber = new string[maxShips];
		shipTypeVerbose = new string[maxShips];
		shipType = new eShipType[maxShips];
		hullMax = new float[maxShips];
		weaponsMax = new float[maxShips];
		enginesMax = new float[maxShips];
		shieldsMax = new float[maxShips];
		accelMax = new float[maxShips];
		decelMax = new float[maxShips];
		speedMax = new float[maxShips];
		reverseSpeedMax = new float[maxShips];
		turnHeadingMax = new float[maxShips];
		turnPitchMax = new float[maxShips];
		turnRollMax = new float[maxShips];
		weaponsRange = new float[maxShips];
		armorAmount = new float[maxShips];
		numMainGuns = new float[maxShips];
		numMainGuns2 = new float[maxShips];
		numMainGuns3 = new float[maxShips];
		mainGunSize = new float[maxShips];
		mainGunSize2 = new float[maxShips];
		mainGunSize3 = new float[maxShips];
		weight = new int[maxShips];
		maxSpeed = new int[maxShips];
		sizeExplosion = new eExplosion[maxShips];
		extraGunPresent = new bool[maxShips];
		shipPointValue = new int[maxShips];
		availableMission = new int[maxShips];
		unlocked = new bool[maxShips];
		canHavePlasma = new bool[maxShips];
		canHaveMissiles = new bool[maxShips];
		canHaveAntiMissiles = new bool[maxShips];
		canHaveArmor = new bool[maxShips];
		canUpgradeEngines = new bool[maxShips];
		canHaveShields = new bool[maxShips];
		canHaveStealth = new bool[maxShips];
		canHaveEMP = new bool[maxShips];
		canHaveRepairs = new bool[maxShips];
		canHaveUpgradedDrone = new bool[maxShips];

		// One row per class: first and last ID, type, hull prefix, description, then hull, guns,
		// calibre in cm, armour in cm, speed in KPS, weight in MT, point value and the campaign
		// mission at which the class can first be requisitioned.
		setClass(1, 10, eShipType.udestro, "SDD", "USF DESTROYER", 100, 4, 12.5f, 4, 50, 1200, 500, 1);
		setClass(11, 20, eShipType.ustealth, "SSG", "USF STEALTH SHIP", 80, 2, 10, 3, 60, 900, 600, 5);
		setClass(21, 30, eShipType.ulightCruiser, "SCL", "USF LIGHT CRUISER", 140, 6, 15, 5, 45, 2000, 750, 10);
		setClass(31, 40, eShipType.ulittoral, "SLCS", "USF LITTORAL COMBAT SHIP", 90, 3, 10, 3, 65, 1000, 550, 15);
		setClass(41, 50, eShipType.ucruiser, "SCGN", "USF CRUISER", 200, 8, 20, 6, 40, 3500, 1000, 20);
		setClass(51, 60, eShipType.ucarrier, "SCVN", "USF CARRIER", 300, 4, 12.5f, 8, 30, 6000, 1500, 30);
		setClass(61, 66, eShipType.usupply, "ST-AKE", "USF SUPPLY SHIP", 120, 0, 0, 2, 35, 4000, 250, 1);
		setClass(201, 210, eShipType.ofrigate, "SFF", "NAN FRIGATE", 90, 4, 12.5f, 3, 55, 1100, 500, 0);
		setClass(211, 220, eShipType.ostealth, "SDDC", "NAN STEALTH DESTROYER", 80, 2, 10, 3, 60, 900, 600, 0);
		setClass(221, 230, eShipType.tcruiser, "SCA", "NAN CRUISER", 180, 8, 20, 6, 40, 3200, 1000, 0);
		setClass(231, 240, eShipType.sltcarrier, "SCVA", "NAN ATTACK CARRIER", 250, 4, 12.5f, 7, 35, 5000, 1250, 0);
		setClass(241, 250, eShipType.sbattleship, "SBB", "NAN BATTLESHIP", 350, 9, 40, 10, 30, 8000, 2000, 0);
		setClass(251, 260, eShipType.hcarrier, "SCV", "NAN CARRIER", 300, 4, 12.5f, 8, 30, 6000, 1500, 0);
		setClass(261, 266, eShipType.hsupply, "ST-AKE", "NAN SUPPLY SHIP", 120, 0, 0, 2, 35, 4000, 250, 0);
		setClass(267, 272, eShipType.ttanker, "SAO", "NAN TANKER", 150, 0, 0, 2, 30, 5000, 250, 0);
		setClass(400, 400, eShipType.sigmaSeven, "SIGMA", "SIGMA SEVEN", 1000, 12, 40, 12, 20, 20000, 5000, 0);
		givenNames = new string[][] {(string[])decalShipName.Clone(), (string[])decalShipNumber.Clone(),
			(string[])shipName.Clone(), (string[])fullShipNumber.Clone()};

		// The campaign pays more the further it goes: missions 1 and 2 pay 500, up to 5000 for
		// missions 46 to 50.
		int[] lastMissionOfTier = {2, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50};
		int[] tierAward = {500, 750, 1000, 1250, 1500, 1750, 2000, 2250, 2500, 3750, 5000};
		cpAward = new int[lastMissionOfTier[lastMissionOfTier.Length - 1] + 1];
		for (int mission = 1, tier = 0; mission < cpAward.Length; mission++) {
			if (mission > lastMissionOfTier[tier])
				tier++;
			cpAward[mission] = tierAward[tier];
		}

		upgradeText = new string[] {"PLASMA AP", "PLASMA HEAS", "PLASMA SP", "MISSILES", "RADAR RANGE", "ANTI-MISSILES",
			"ARMOR", "ABLATIVE ARMOR", "CORE UPGRADE", "SHIELDS", "STEALTH", "EMP", "EMERGENCY REPAIRS", "UPGRADED DRONE"};
		upgradeTextDesc = new string[] {"Armour-piercing plasma rounds.", "High-explosive anti-ship plasma rounds.",
			"Semi-piercing plasma rounds.", "Titan missile launchers.", "Longer radar range for missile targeting.",
			"Point defence against incoming missiles.", "Adds 1 cm of armour.", "Adds 3 cm of ablative armour.",
			"Engine core upgrade: 10% more speed.", "Energy shields.", "Stealth field.", "EMP missiles.",
			"Nanobot emergency repairs.", "Upgraded drone."};
		upgradeCosts = new int[] {500, 750, 600, 1000, 400, 800, 500, 1200, 900, 1500, 2000, 1200, 1000, 1500};
	}

	/// <summary>
	/// Fills the IDs first to last with one class's figures. A ship's name comes from its eShipID
	/// member name and its number from its place in the class, so ddAlamo, the second destroyer,
	/// is "SDD-02 USF ddAlamo".
	/// </summary>
	void setClass (int first, int last, eShipType type, string prefix, string verbose, float hull, float guns,
			float caliber, float armor, int speed, int tons, int points, int mission) {
		bool usf = type <= eShipType.ucarrier || type == eShipType.usupply;
		bool warship = guns > 0;
		bool carrier = type == eShipType.ucarrier || type == eShipType.sltcarrier || type == eShipType.hcarrier;
		bool stealth = type == eShipType.ustealth || type == eShipType.ostealth;

		for (int id = first; id <= last; id++) {
			string number = (id - first + 1).ToString("00");
			shipType[id] = type;
			decalShipName[id] = ((eShipID)id).ToString();
			decalShipNumber[id] = number;
			shipName[id] = prefix + "-" + number + (usf ? " USF " : " NAN ") + decalShipName[id];
			fullShipNumber[id] = prefix + " - " + number;
			shipTypeVerbose[id] = verbose;

			hullMax[id] = hull;
			weaponsMax[id] = 100;
			enginesMax[id] = 100;
			shieldsMax[id] = 100;
			speedMax[id] = speed / 10f;
			reverseSpeedMax[id] = speed / 20f;
			accelMax[id] = speed / 100f;
			decelMax[id] = speed / 100f;
			turnHeadingMax[id] = 45;
			turnPitchMax[id] = 30;
			turnRollMax[id] = 30;
			weaponsRange[id] = 50;
			armorAmount[id] = armor;
			numMainGuns[id] = guns;
			mainGunSize[id] = caliber;
			numMainGuns2[id] = carrier ? 2 : 0;
			mainGunSize2[id] = carrier ? 7.5f : 0;
			weight[id] = tons;
			maxSpeed[id] = speed;
			sizeExplosion[id] = hull >= 200 ? eExplosion.big : eExplosion.small;
			shipPointValue[id] = points;
			availableMission[id] = mission;
			unlocked[id] = mission == 1;

			canHavePlasma[id] = warship;
			canHaveMissiles[id] = warship;
			canHaveAntiMissiles[id] = true;
			canHaveArmor[id] = true;
			canUpgradeEngines[id] = true;
			canHaveShields[id] = warship;
			canHaveStealth[id] = stealth;
			canHaveEMP[id] = warship;
			canHaveRepairs[id] = true;
			canHaveUpgradedDrone[id] = carrier;
		}
	}

	/// <summary>
	/// Renames one ship until resetNames: the decal name and number, the full name and the full
	/// hull number.
	/// </summary>
	public virtual void changeName (eShipID id, string name, string number, string fullName, string fullNumber) {
		decalShipName[(int)id] = name;
		decalShipNumber[(int)id] = number;
		shipName[(int)id] = fullName;
		fullShipNumber[(int)id] = fullNumber;
	}

	// The names the classes give, before any campaign mission renames a ship.
	string[][] givenNames;

	public virtual void resetNames () {
		givenNames[0].CopyTo(decalShipName, 0);
		givenNames[1].CopyTo(decalShipNumber, 0);
		givenNames[2].CopyTo(shipName, 0);
		givenNames[3].CopyTo(fullShipNumber, 0);
	}
}
