using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Campaign screen manager. It builds the mission table once, shows a mission's briefing and open
/// rewards, holds the chosen difficulty and records ship upgrades.
/// </summary>
[System.Serializable]
public class MGR_CampaignS : MonoBehaviour {

	public GameObject MGR_UIO;
	public GameObject MGR_Game;
	public GameObject shipInformation;
	public GameObject saveGame;

	public GameObject Canvas_CampaignInfo;
	public GameObject dispTextDate;
	public GameObject dispTextArena;
	public GameObject dispTextMission;
	public GameObject[] dispVictory;

	public GameObject dispTextDateFleet;
	public GameObject dispTextArenaFleet;
	public GameObject dispTextMissionFleet;
	public GameObject[] dispVictoryFleet;

	public GameObject Button_Easy;
	public GameObject Button_Medium;
	public GameObject Button_Hard;
	public GameObject[] Button_MissionUSF;
	public GameObject[] Button_MissionNAN;
	public GameObject text_EasyCPs;
	public GameObject text_MediumCPs;
	public GameObject text_HardCPs;
	public GameObject[] enemyShipImage;

	public Sprite spriteButtonHilight;
	public Sprite spriteButtonNormal;
	public Sprite spriteButtonCompleted;
	public Sprite spriteInfoHilight;
	public Sprite spriteInfoNormal;

	/// <summary>
	/// Start overwrites this. 51 slots hold missions 1 to 50, with index 0 unused.
	/// </summary>
	public int maxMissions = 51;
	public eDifficulty difficultyLevel = eDifficulty.easy;
	public eAffiliation campaignAffiliation;
	public int[] cpAward;

	public eShipID[] enemyShip_01;
	public eShipID[] enemyShip_02;
	public eShipID[] enemyShip_03;
	public eShipID[] enemyShip_04;
	public eShipID[] enemyShip_05;
	public string[] missionName;
	public string[] briefing;

	public string[] text_date;
	public string[] text_arena;
	public string[] text_day;
	public eTypePlanet[] planet;

	public eShipID[] secondaryObject_01;
	public eShipID[] secondaryObject_02;
	public eShipID[] secondaryObject_03;

	public Vector3[] friendlyPos_01;
	public Vector3[] friendlyPos_02;
	public Vector3[] friendlyPos_03;
	public Vector3[] friendlyPos_04;
	public Vector3[] friendlyPos_05;
	public Vector3[] enemyPos_01;
	public Vector3[] enemyPos_02;
	public Vector3[] enemyPos_03;
	public Vector3[] enemyPos_04;
	public Vector3[] enemyPos_05;
	public Vector3[] secondaryPos_01;
	public Vector3[] secondaryPos_02;
	public Vector3[] secondaryPos_03;
	public bool loadData;
	// The mission setupCampaignData is setting up, 0 outside it; there changeShipName renames for
	// the chosen mission only.
	int missionSetUp;

	public GameObject[] dispSDAssets;
	public GameObject[] dispHDAssets;

	void Start () {
		MGR_UIO = GameObject.Find("MGR_UI");
		MGR_Game = GameObject.Find("MGR_Game_Test");
		saveGame = GameObject.Find("SaveGame");

		// A beta build caps the campaign at betaMaxMissions. Every per-mission array below is
		// sized from this value, so missions at or above the cap are never set up.
		if (MGR_Game.GetComponent<MGR_GameS>().betaVersion)
			maxMissions = MGR_Game.GetComponent<MGR_GameS>().betaMaxMissions;
		else maxMissions = 51;

		cpAward = new int[maxMissions];

		enemyShip_01 = new eShipID[maxMissions];
		enemyShip_02 = new eShipID[maxMissions];
		enemyShip_03 = new eShipID[maxMissions];
		enemyShip_04 = new eShipID[maxMissions];
		enemyShip_05 = new eShipID[maxMissions];
	
		missionName = new string[maxMissions];
		briefing = new string[maxMissions];

		secondaryObject_01  = new eShipID[maxMissions];
		secondaryObject_02  = new eShipID[maxMissions];
		secondaryObject_03  = new eShipID[maxMissions];

		friendlyPos_01 = new Vector3[maxMissions];
		friendlyPos_02 = new Vector3[maxMissions];
		friendlyPos_03 = new Vector3[maxMissions];
		friendlyPos_04 = new Vector3[maxMissions];
		friendlyPos_05 = new Vector3[maxMissions];
		enemyPos_01 = new Vector3[maxMissions];
		enemyPos_02 = new Vector3[maxMissions];
		enemyPos_03 = new Vector3[maxMissions];
		enemyPos_04 = new Vector3[maxMissions];
		enemyPos_05 = new Vector3[maxMissions];
		secondaryPos_01 = new Vector3[maxMissions];
		secondaryPos_02 = new Vector3[maxMissions];
		secondaryPos_03 = new Vector3[maxMissions];

		text_date = new string[maxMissions];
		text_arena = new string[maxMissions];
		text_day = new string[maxMissions];
		planet = new eTypePlanet[maxMissions];
		loadData = true;
	}
	//-------------------------------------------------------------------------------
	public virtual void setHDResolution (bool HD) {
		int i;
		// HD true shows the HD assets and hides the SD ones, and false does the reverse.
		for (i=0; i < dispHDAssets.Length; i++) {
			dispHDAssets[i].SetActive(HD);
		}

		for (i=0; i < dispSDAssets.Length; i++) {
			dispSDAssets[i].SetActive(!HD);
		}
	}
	//-------------------------------------------------------------------------------
	//reset the static campaign data
	//-------------------------------------------------------------------------------
	public virtual void setupCampaignData () {
		GameObject.Find("MGR_shipInformation").GetComponent<shipNames>().resetNames();
		//reset all ships
		for (int i = 1; i < maxMissions; i++) {
			// Missions are 1-based. Index 0 of every per-mission array is never filled, and the
			// loop stops at maxMissions - 1. With 51 it sets up missions 1 to 50, and a lower beta
			// cap skips the higher cases. Slots are reset to none first, so a spot not set in the
			// switch stays empty.
			enemyShip_01[i] = eShipID.none;
			enemyShip_02[i] = eShipID.none;
			enemyShip_03[i] = eShipID.none;
			enemyShip_04[i] = eShipID.none;
			enemyShip_05[i] = eShipID.none;

			//reset cp award per mission
			if (i <= 2) cpAward[i] = 500;
			else if (i <= 5) cpAward[i] = 750;
			else if (i <= 10) cpAward[i] = 1000;
			else if (i <= 15) cpAward[i] = 1250;
			else if (i <= 20) cpAward[i] = 1500;
			else if (i <= 25) cpAward[i] = 1750;
			else if (i <= 30) cpAward[i] = 2000;
			else if (i <= 35) cpAward[i] = 2250;
			else if (i <= 40) cpAward[i] = 2500;
			else if (i <= 45) cpAward[i] = 3750;
			else if (i <= 50) cpAward[i] = 5000;
			// changeShipName uses this field, so it has to be found before the switch. From the
			// tiers above, mission 12 gets a base of 1250 and mission 50 gets 5000. Index 0 stays
			// 0.
			shipInformation = GameObject.Find("MGR_shipInformation");
			missionSetUp = i;

			//set up each mission
			switch (i) {
			case 1:
				setTitle (1, "15 MARCH 2112", "EARTH PROXIMITY", eTypePlanet.Earth, "TUESDAY");
				// 261 is above 260, so setShip gives this ship no starting plasma upgrades.
				setShip(1, 1, 261); //UPE "Nuri-91" with GC lancers
				// changeShipName renames a ship ID in shipNames for the chosen mission only, so
				// an ID that several missions rename (210, 220, 250 and others) has the name its
				// mission gives it; the setup runs again when a mission is chosen.
				changeShipName(261, "Nuri", "91", "ST-AKE");
				break;
			case 2:
				setTitle (2, "15 MARCH 2112", "EARTH PROXIMITY", eTypePlanet.Earth, "TUESDAY");
				setShip(2, 1, 267); //UPE "Garuda-96" Hoplite fighter
				break;
			case 3:
				setTitle (3, "15 MARCH 2112", "EARTH PROXIMITY", eTypePlanet.Earth, "TUESDAY");
				setShip(3, 1, 261); //UPE "Nuri-91"
				setShip(3, 2, 201); //NAN "Hoshean"
				break;
			case 4:
				setTitle (4, "16 MARCH 2112", "EARTH PROXIMITY", eTypePlanet.Earth, "WEDNESDAY");
				setShip(4, 1, 262); //UPE "Viking" 
				setShip(4, 2, 268); //UPE "Hoplite" with Harpoon launcher LCS 
				setShip(4, 3, 202); //NAN "Shan"
				break;
			case 5:
				setTitle (5, "16 MARCH 2112", "MARS PROXIMITY", eTypePlanet.Mars, "WEDNESDAY");
				setShip(5, 1, 269); //UPE "Campaigner", "Promoter", "Grand Promo" 
				setShip(5, 2, 203); //NAN "Voortiekker"
				break;
			case 6:
				setTitle (6, "17 MARCH 2112", "MARS PROXIMITY", eTypePlanet.Mars, "THURSDAY");
				setShip(6, 1, 204); //NAN "Korbach"
				setShip(6, 2, 263); //UPE "War Goddess"
				setShip(6, 3, 270); //UPE "Trojan" X2 "War Pig" X2
				setShip(6, 4, 205); //NAN "Ming"
				break;
			case 7:
				setTitle (7, "17 MARCH 2112", "MARS PROXIMITY", eTypePlanet.Mars, "THURSDAY");
				setShip(7, 1, 211); //BOTH "Weights" "Flos III"
				break;
			case 8:
				setTitle (8, "17 MARCH 2112", "MARS PROXIMITY", eTypePlanet.Mars, "THURSDAY");
				setShip(8, 1, 206); //NAN "Sharpes" "Charona III"
				setShip(8, 2, 212); //USF "Du Chaillu" ASW
				break;
			case 9:
				setTitle (9, "18 MARCH 2112", "MARS PROXIMITY", eTypePlanet.Mars, "FRIDAY");
				setShip(9, 1, 231); //BOTH "Tolstoy" "Oberon XIII" Troop Carrier
				setShip(9, 2, 207); //NAN "Sharpes" "Kekan IV"
				break;
			case 10:
				setTitle (10, "18 MARCH 2112", "SATURN PROXIMITY", eTypePlanet.Saturn, "FRIDAY");
				setShip(10, 1, 208); //NAN "Boers" "Zagros" XIII
				setShip(10, 2, 209); //USF "Cust" II with MAC Cannon
				setShip(10, 3, 213); //BOTH "Scolex" and "Carl Bosch" 
				break;
			case 11:
				setTitle (11, "19 MARCH 2112", "SATURN PROXIMITY", eTypePlanet.Saturn, "SATURDAY");
				setShip(11, 1, 214); //NAN "Bushmen" "Gami IV"
				setShip(11, 2, 215); //USF "Agenorid" "Cars" IX
				setShip(11, 3, 271); //BOTH 2x "War Pig" and 2x "Yellow Journalist" 
				setShip(11, 4, 272); //USF SAO 
				break;
			case 12:
				setTitle (12, "19 MARCH 2112", "SATURN PROXIMITY", eTypePlanet.Saturn, "SATURDAY");
				setShip(12, 1, 216); //NAN "Bushmen" "Moalet IX"
				setShip(12, 2, 209); //USF "Hera-02" "Cust" II with MAC Cannon
				setShip(12, 3, 210); //USF "Cyttarus" "Scuto" V
				changeShipName(209, "Hera", "02", "SFF");
				break;
			case 13:
				setTitle (13, "20 MARCH 2112", "SATURN PROXIMITY", eTypePlanet.Saturn, "SUNDAY");
				setShip(13, 1, 217); //NAN "Boers" "Hawkxbill" III
				setShip(13, 2, 218); //NAN "Boers" "Hawkxbill" III x3 
				setShip(13, 3, 210); //USF "Demeter-03" "Aegeas" IX
				changeShipName(210, "Demeter", "03", "SFF");
				break;
			case 14:
				setTitle (14, "20 MARCH 2112", "SATURN PROXIMITY", eTypePlanet.Saturn, "SUNDAY");
				setShip(14, 1, 221); //BOTH "Cuirass" "Aegis" I x3 "Carl Bosch" II x3 "Jericho" I x3
				setShip(14, 2, 210); //USF "Dionysus-05" "Aegeas" IX
				changeShipName(210, "Dionysus", "05", "SFF");
				break;
			case 15:
				setTitle (15, "21 MARCH 2112", "NEPTUNE PROXIMITY", eTypePlanet.Neptune, "MONDAY");
				setShip(15, 1, 232); //USF "Mythic" "Phorkys" Tug
				setShip(15, 2, 210); //USF "Poseidon-06" "Aegeas" IX
				setShip(15, 3, 219); //USF "Ishtar" "Cent" II with MAC Cannon
				changeShipName(210, "Poseidon", "06", "SFF");
				break;
			case 16:
				setTitle (16, "21 MARCH 2112", "NEPTUNE PROXIMITY", eTypePlanet.Neptune, "MONDAY");
				setShip(16, 1, 241); //NAN "Luckneid" "Tetractys" I joining party
				break;
			case 17:
				setTitle (17, "22 MARCH 2112", "NEPTUNE PROXIMITY", eTypePlanet.Neptune, "TUESDAY");
				setShip(17, 1, 222); //NAN "Luckneid" "Pythagoras" VI
				setShip(17, 2, 220); //USF "Ghian" "Cer" II with Harpoons
				setShip(17, 3, 272); //USF "Al-Uruba-11" Strakoscha
				setShip(17, 4, 264); //NAN "Landstrom" "Slaughterer" I bombers X4
				changeShipName(272, "Al-Uruba", "11", "SAO");
				break;
			case 18:
				setTitle (18, "22 MARCH 2112", "NEPTUNE PROXIMITY", eTypePlanet.Neptune, "TUESDAY");
				setShip(18, 1, 223); //NAN "Luckneid" "Olympus" XIII
				setShip(18, 2, 224); //USF "Lessing" Deconstructor
				break;
			case 19:
				setTitle (19, "23 MARCH 2112", "NEPTUNE PROXIMITY", eTypePlanet.Neptune, "WEDNESDAY");
				setShip(19, 1, 233); //BOTH "Iapetos" "Lacedaemon" II joining
				setShip(19, 2, 210); //USF "Thanatos-07" "Aegeas" IX
				setShip(19, 3, 219); //USF "Thebes-02" "Thera" II with MAC Cannon
				setShip(19, 4, 220); //USF "Rhodes-03" "Cer" II
				changeShipName(210, "Thanatos", "07", "SFF");
				changeShipName(219, "Thebes", "02", "SDDC");
				changeShipName(220, "Rhodes", "03", "SDDC");
				break;
			case 20:
				setTitle (20, "23 MARCH 2112", "JUPITER PROXIMITY", eTypePlanet.Jupiter, "WEDNESDAY");
				setShip(20, 1, 242); //NAN "DusterMKI" Mosquito fighters X3 and "Barberry" Carriers joining
				setShip(20, 2, 234); //NAN "Maxwell MKI" Stingers Corvettes joining
				break;
			case 21:
				setTitle (21, "23 MARCH 2112", "JUPITER PROXIMITY", eTypePlanet.Jupiter, "WEDNESDAY");
				setShip(21, 1, 235); //NAN "Baden" "Vicksburg" VII missile x2 "Karthala" X troop x2 joining
				setShip(21, 2, 225); //USF "Lada" "Krr" III with Anti-Missile Fire
				setShip(21, 3, 210); //USF "Aether-09" "Aegeas" IX
				changeShipName(210, "Aether", "09", "SFF");
				break;
			case 22:
				setTitle (22, "24 MARCH 2112", "JUPITER PROXIMITY", eTypePlanet.Jupiter, "THURSDAY");
				setShip(22, 1, 236); //NAN "Baden" "Antietam" IX
				setShip(22, 2, 265); //USF "Rurik" Destroyer X2
				setShip(22, 3, 266); //NAN "Helmer" Mine Layer X2
				break;
			case 23:
				setTitle (23, "24 MARCH 2112", "MERCURY PROXIMITY", eTypePlanet.Mercury, "THURSDAY");
				setShip(23, 1, 251); //UPE "Kagero" Destroyer
				break;
			case 24:
				setTitle (24, "24 MARCH 2112", "MERCURY PROXIMITY", eTypePlanet.Mercury, "THURSDAY");
				setShip(24, 1, 252); //UPE "Dover" Destroyer in pursuit
				setShip(24, 2, 210); //USF "Ananke-10" "Aegeas" IX
				setShip(24, 3, 272); //USF "Asbi'a-12" Strakoscha
				changeShipName(210, "Ananke", "10", "SFF");
				changeShipName(272, "Asbi'a", "12", "SAO");
				break;
			case 25:
				setTitle (25, "25 MARCH 2112", "MERCURY PROXIMITY", eTypePlanet.Mercury, "FRIDAY");
				setShip(25, 1, 243); //NAN "DusterMKIII" Mosquito fighters x3 and "Barberry" Carriers in pursuit
				setShip(25, 2, 237); //UPE "Doggerland" Trojan missiles
				setShip(25, 3, 210); //USF "Chronos-14" "Scuto" V
				changeShipName(210, "Chronos", "14", "SFF");
				break;
			case 26:
				setTitle (26, "26 MARCH 2112", "MERCURY PROXIMITY", eTypePlanet.Mercury, "SATURDAY");
				setShip(26, 1, 244); //NAN "Baden" "Nombre de Dios" XIV
				setShip(26, 2, 226); //USF "Khepri" "Krr" III 
				setShip(26, 3, 220); //USF "Paros-04" "Cer" II
				changeShipName(220, "Paros", "04", "SDDC");
				break;
			case 27:
				setTitle (27, "27 MARCH 2112", "MERCURY PROXIMITY", eTypePlanet.Mercury, "SUNDAY");
				setShip(27, 1, 238); //UPE "Jutland" Trojan missiles
				setShip(27, 2, 227); //USF "Inanna" "Krr" III
				setShip(27, 3, 228); //USF "Ama-ushumgal-anna" "Cose" IV
				break;
			case 28:
				setTitle (28, "28 MARCH 2112", "URANUS PROXIMITY", eTypePlanet.Uranus, "MONDAY");
				setShip(28, 1, 245); //NAN "Reitz" "Bloodbath" XVI
				setShip(28, 2, 239); //UPE "Baltic Sea" Trojan missiles
				setShip(28, 3, 220); //USF "Olympia-05" "Cer" II
				changeShipName(220, "Olympia", "05", "SDDC");
				break;
			case 29:
				setTitle (29, "28 MARCH 2112", "URANUS PROXIMITY", eTypePlanet.Uranus, "MONDAY");
				setShip(29, 1, 253); //NAN "Reitz" "Vicksburg" VII missile
				setShip(29, 2, 229); //USF "Punhwa" "Takoohee" I
				setShip(29, 3, 230); //USF "Yung-su" "Takoohee" I
				break;
			case 30:
				setTitle (30, "29 MARCH 2112", "URANUS PROXIMITY", eTypePlanet.Uranus, "TUESDAY");
				setShip(30, 1, 246); //NAN "Vorster" "Malden" Carrier
				setShip(30, 2, 229); //USF "Bisa-01" "Takoohee" I
				setShip(30, 3, 230); //USF "Buyeo-02" "Takoohee" I
				changeShipName(229, "Bisa", "01", "SCA");
				changeShipName(230, "Buyeo", "02", "SCA");
				break;
			case 31:
				setTitle (31, "30 MARCH 2112", "URANUS PROXIMITY", eTypePlanet.Uranus, "WEDNESDAY");
				setShip(31, 1, 247); //NAN "Du Plooy" "Linear Unitary Star Envelope" Freighter X3 "Stormvogel" Mosquito Fighter X2
				setShip(31, 2, 248); //NAN "Brits" "Floating City" II Freighter
				setShip(31, 3, 210); //USF "Erebus-15" "Cateirach" IX
				changeShipName(210, "Erebus", "15", "SFF");
				break;
			case 32:
				setTitle (32, "30 MARCH 2112", "URANUS PROXIMITY", eTypePlanet.Uranus, "WEDNESDAY");
				setShip(32, 1, 249); //NAN "DusterMKIV" Mosquito fighters X3 and "Barberry" Carriers in pursuit
				setShip(32, 2, 230); //USF "Bakjak-05" "Takoohee" XII
				setShip(32, 3, 210); //USF "Chaos-07" "Gyges" IX
				setShip(32, 4, 220); //USF "Heliopolis-06" "Cer" II
				changeShipName(210, "Chaos", "07", "SFF");
				changeShipName(220, "Heliopolis", "06", "SDDC");
				changeShipName(230, "Bakjak", "05", "SCA");
				break;
			case 33:
				setTitle (33, "31 MARCH 2112", "MOON PROXIMITY", eTypePlanet.Moon, "THURSDAY");
				setShip(33, 1, 254); //UPE "Reveller" Missiles
				setShip(33, 2, 250); //USF "Yangon-01" "Hitaki" II
				break;
			case 34:
				setTitle (34, "1 APRIL 2112", "MOON PROXIMITY", eTypePlanet.Moon, "FRIDAY");
				setShip(34, 1, 255); //NAN "Kock" "Ladysmith" II Destroyer
				setShip(34, 2, 240); //USF "Egypt" "Haengnya" I
				setShip(34, 3, 210); //USF "Pontus-16" "Cateirach" IX
				changeShipName(210, "Pontus", "16", "SFF");
				break;
			case 35:
				setTitle (35, "2 APRIL 2112", "MOON PROXIMITY", eTypePlanet.Moon, "SATURDAY");
				setShip(35, 1, 256); //NAN "Kock" "Lydenberg" XVIII Carrier
				setShip(35, 2, 250); //USF "Khartoum-02" "Hitaki" II
				setShip(35, 3, 240); //USF "Mogadishu-01" "Haengnya" I
				changeShipName(250, "Khartoum", "02", "SBB");
				changeShipName(240, "Mogadishu", "01", "SCVA");
				break;
			case 36:
				setTitle (36, "2 APRIL 2112", "MOON PROXIMITY", eTypePlanet.Moon, "SATURDAY");
				setShip(36, 1, 228); //USF "Lasersword" Destroyer in pursuit
				setShip(36, 2, 229); //USF "Ogo-06" "Takoohee" I
				setShip(36, 3, 230); //USF "Yongdam-07" "Takoohee" I
				setShip(36, 4, 220); //USF "Mokjeo-09" "Takoohee" I
				changeShipName(229, "Ogo", "06", "SCA");
				changeShipName(230, "Yongdam", "07", "SCA");
				changeShipName(220, "Mokjeo", "09", "SCA");
				changeShipName(228, "Delphi", "07", "SDDC");
				break;
			case 37:
				setTitle (37, "2 APRIL 2112", "MOON PROXIMITY", eTypePlanet.Moon, "SATURDAY");
				setShip(37, 1, 257); //NAN "Kock" "Lydenberg" XVIII Carrier
				setShip(37, 2, 230); //USF "Namso-11" "Takoohee" I
				setShip(37, 3, 210); //USF "Thalassa-17" "Outday" I
				setShip(37, 4, 220); //USF "Dion-08" "Cer" II
				changeShipName(210, "Thalassa", "17", "SFF");
				changeShipName(220, "Dion", "08", "SDDC");
				changeShipName(230, "Namso", "11", "SCA");
				break;
			case 38:
				setTitle (38, "3 APRIL 2112", "VENUS PROXIMITY", eTypePlanet.Venus, "SUNDAY");
				setShip(38, 1, 250); //USF "Casablanca-03" "Hitaki" II
				setShip(38, 2, 229); //USF "Hyeondo-12" "Takoohee" XII
				setShip(38, 3, 230); //USF "Gamul-17" "Takoohee" XII
				setShip(38, 4, 220); //USF "Delos-09" "Cer" II
				changeShipName(220, "Delos", "09", "SDDC");
				changeShipName(229, "Hyeondo", "12", "SCA");
				changeShipName(230, "Gamul", "17", "SCA");
				changeShipName(250, "Casablanca", "03", "SBB");
				break;
			case 39:
				setTitle (39, "3 APRIL 2112", "VENUS PROXIMITY", eTypePlanet.Venus, "SUNDAY");
				setShip(39, 1, 258); //NAN "Viljoen" "Vereeniging" XVI Carrier
				setShip(39, 2, 250); //USF "Lagos-04" "Hitaki" II
				setShip(39, 3, 230); //USF "Shin-19" "Takoohee" XII
				changeShipName(230, "Shin", "19", "SCA");
				changeShipName(250, "Lagos", "04", "SBB");
				break;
			case 40:
				setTitle (40, "4 APRIL 2112", "VENUS PROXIMITY", eTypePlanet.Venus, "MONDAY");
				setShip(40, 1, 259); //NAN "Reitz" "Liverpool" I Destroyer X2
				setShip(40, 2, 260); //NAN "Reitz" "Bournemouth" I Destroyer X3
				break;
			case 41:
				setTitle (41, "4 APRIL 2112", "VENUS PROXIMITY", eTypePlanet.Venus, "MONDAY");
				setShip(41, 1, 249); //USF "Angola-08" "Hitaki" II
				setShip(41, 2, 250); //USF "Kampala-09" "Hitaki" II
				setShip(41, 3, 240); //USF "Hargeisa-03" "Haengnya" I
				changeShipName(249, "Angola", "08", "SBB");
				changeShipName(250, "Kampala", "09", "SBB");
				changeShipName(240, "Hargeisa", "03", "SCVA");
				break;
			case 42:
				setTitle (42, "5 APRIL 2112", "PLUTO PROXIMITY", eTypePlanet.Pluto, "TUESDAY");
				setShip(42, 1, 259); //NAN "Reitz" "Porte Louis" XV Carrier
				setShip(42, 2, 260); //NAN "Reitz" "Abu Dhabi" XV Carrier
				setShip(42, 3, 220); //USF "Archarnae-10" "Cer" II
				changeShipName(259, "Babylon", "01", "SCV");
				changeShipName(260, "Tehran", "04", "SCV");
				changeShipName(220, "Archarnae", "10", "SDDC");
				break;
			case 43:
				setTitle (43, "6 APRIL 2112", "PLUTO PROXIMITY", eTypePlanet.Pluto, "WEDNESDAY");
				setShip(43, 1, 259); //NAN "Reitz" "Monrovia" XVI Carrier
				setShip(43, 2, 260); //NAN "Reitz" "Niamey" XVI Carrier
				setShip(43, 3, 210); //USF "Nyx-18" "Cateirach" IX
				setShip(43, 4, 220); //USF "Alexandretta-11" "Cer" II
				changeShipName(210, "Nyx", "18", "SFF");
				changeShipName(220, "Alexandretta", "11", "SDDC");
				changeShipName(259, "Persepolis", "08", "SCV");
				changeShipName(260, "Thebes", "09", "SCV");
				break;
			case 44:
				setTitle (44, "7 APRIL 2112", "PLUTO PROXIMITY", eTypePlanet.Pluto, "THURSDAY");
				setShip(44, 1, 260); //NAN "Reitz" "Dakar" XV Carrier
				setShip(44, 2, 249); //USF "Uganda-10" "Hitaki" II
				setShip(44, 3, 250); //USF "Luanda-15" "Hitaki" II
				changeShipName(249, "Uganda", "10", "SBB");
				changeShipName(250, "Huambo", "15", "SBB");
				changeShipName(260, "Luxor", "11", "SCV");
				break;
			case 45:
				setTitle (45, "7 APRIL 2112", "PLUTO PROXIMITY", eTypePlanet.Pluto, "THURSDAY");
				setShip(45, 1, 259); //NAN "Reitz" "Bamako" XIX Carrier X3
				setShip(45, 2, 260); //NAN "Reitz" "Lusaka" XX Carrier X1
				setShip(45, 3, 250); //USF "ChongJin-16" "Hitaki" II
				changeShipName(259, "Kourion", "12", "SCV");
				changeShipName(260, "Ephesus", "14", "SCV");
				changeShipName(250, "ChongJin", "16", "SBB");
				break;
			case 46:
				setTitle (46, "8 APRIL 2112", "JUPITER PROXIMITY", eTypePlanet.Jupiter, "FRIDAY");
				setShip(46, 1, 259); //NAN "Reitz" "Lusaka" XX Carrier X3
				setShip(46, 2, 260); //NAN "Reitz" "Niamey" XXI Carrier X1
				setShip(46, 3, 250); //USF "Pyongyang-20" "Hitaki" II
				setShip(46, 4, 210); //USF "Hemera-20" "Lakinios" X
				changeShipName(210, "Hemera", "20", "SFF");
				changeShipName(250, "Pyongyang", "20", "SBB");
				changeShipName(259, "Gordion", "16", "SCV");
				changeShipName(260, "Amun", "17", "SCV");
				break;
			case 47:
				setTitle (47, "9 APRIL 2112", "JUPITER PROXIMITY", eTypePlanet.Jupiter, "SATURDAY");
				setShip(47, 1, 260); //NAN "Reitz" "Porte Louis" XIX Carrier X3
				setShip(47, 2, 250); //USF "Wonsan-21" 
				setShip(47, 3, 230); //USF "Gungnae II-23" "Takoohee" XII
				setShip(47, 4, 210); //USF "Nemesis-21" "Lakinios" X
				setShip(47, 5, 220); //USF "Menelaus-12" 
				changeShipName(210, "Nemesis", "21", "SFF");
				changeShipName(220, "Menelaus", "12", "SDDC");
				changeShipName(230, "Gungnae II", "23", "SCA");
				changeShipName(250, "Wonsan", "21", "SBB");
				changeShipName(260, "Cyrene", "18", "SCV");
				break;
			case 48:
				setTitle (48, "10 APRIL 2112", "JUPITER PROXIMITY", eTypePlanet.Jupiter, "SUNDAY");
				setShip(48, 1, 260); //NAN "Reitz" "Luanda" XVIII Carrier X3
				setShip(48, 2, 249); //USF "Hamhung-22"
				setShip(48, 3, 250); //USF "Kanggye-23"
				setShip(48, 4, 230); //USF "Changam-20" "Takoohee" IX
				changeShipName(230, "Changam", "20", "SCA");
				changeShipName(249, "Hamhung", "22", "SBB");
				changeShipName(250, "Kanggye", "23", "SBB");
				changeShipName(260, "Priene", "21", "SCV");
				break;
			case 49:
				setTitle (49, "11 APRIL 2112", "EARTH PROXIMITY", eTypePlanet.Earth, "MONDAY");
				setShip(49, 1, 260); //NAN "Reitz" "Takoradi" XVIII Carrier X3
				setShip(49, 2, 249); //USF "Kusong-24"
				setShip(49, 3, 250); //USF "Sariwon-25"
				setShip(49, 4, 210); //USF "Hypnos-22" "Lakinios" X
				setShip(49, 5, 220); //USF "Theras-14"
				changeShipName(210, "Hypnos", "22", "SFF");
				changeShipName(220, "Theras", "14", "SDDC");
				changeShipName(249, "Kusong", "24", "SBB");
				changeShipName(250, "Sariwon", "25", "SBB");
				changeShipName(260, "Perperikon", "22", "SCV");
				break;
			case 50:
				setTitle (50, "12 APRIL 2112", "EARTH PROXIMITY", eTypePlanet.Earth, "TUESDAY");
				setShip(50, 1, 258); //NAN "Reitz" "Calvi" XVII Carrier X3
				setShip(50, 2, 259); //NAN "Reitz" "Mersin" XVII Carrier X3
				setShip(50, 3, 260); //NAN "Reitz" "Takoradi" XVII Carrier X3
				setShip(50, 4, 250); //USF "Haeju-26"
				setShip(50, 5, 220); //USF "Eurycratides-15"
				changeShipName(220, "Eurycratides", "15", "SDDC");
				changeShipName(250, "Haeju", "26", "SBB");
				changeShipName(258, "Sagalassos", "23", "SCV");
				changeShipName(259, "Pasargadae", "24", "SCV");
				changeShipName(260, "Colossus", "25", "SCV");
				break;
			}
		}
		missionSetUp = 0;
	}
	//-------------------------------------------------------------------------------
	//show mission briefings from button click on START GAME PANEL
	//-------------------------------------------------------------------------------
	public virtual void displayCampaignInfo (int mission) {
		// mission must be between 1 and maxMissions - 1, because it indexes every per-mission array
		// and the save flags.

//update campaign panel
		dispTextDate.GetComponent<Text>().text = text_date[mission];
		dispTextDateFleet.GetComponent<Text>().text = text_date[mission];
		// Below 10 the number is zero-padded, so 7 shows as 07, while 12 shows as 12.
		if (mission < 10) {
			dispTextMission.GetComponent<Text>().text = mission.ToString("#00");
			dispTextMissionFleet.GetComponent<Text>().text = mission.ToString("#00");
		}
		else {
			dispTextMission.GetComponent<Text>().text = mission.ToString("#0");
			dispTextMissionFleet.GetComponent<Text>().text = mission.ToString("#0");
		}
		dispTextArena.GetComponent<Text>().text = text_arena[mission];
		dispTextArenaFleet.GetComponent<Text>().text = text_arena[mission];
//update game manager for in game display
		MGR_Game.GetComponent<MGR_GameS>().textDate = text_day[mission] + ", " + text_date[mission];
		MGR_Game.GetComponent<MGR_GameS>().textArena = text_arena[mission];
		MGR_Game.GetComponent<MGR_GameS>().curCampaignMission = mission;
		setupCampaignData();
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).showTutorial(eTutorialProgress.missionSetup);

		//find enemy ships and update images
		int i;
		// All five are hidden first so that ships from the previously shown mission do not stay
		// visible. enemyShipImage needs at least five entries.
		for (i=0; i < 5; i++) enemyShipImage[i].SetActive(false);

		if (enemyShip_01[mission] != eShipID.none) enemyShipImage[0].SetActive(true);
		if (enemyShip_02[mission] != eShipID.none) enemyShipImage[1].SetActive(true);
		if (enemyShip_03[mission] != eShipID.none) enemyShipImage[2].SetActive(true);
		if (enemyShip_04[mission] != eShipID.none) enemyShipImage[3].SetActive(true);
		if (enemyShip_05[mission] != eShipID.none) enemyShipImage[4].SetActive(true);
		// Sprites are set for empty slots as well, so shipSprite needs an entry at the index of
		// eShipID.none. Those images stay hidden.
		enemyShipImage[0].GetComponent<Image>().sprite = getShipSprite(enemyShip_01[mission]);
		enemyShipImage[1].GetComponent<Image>().sprite = getShipSprite(enemyShip_02[mission]);
		enemyShipImage[2].GetComponent<Image>().sprite = getShipSprite(enemyShip_03[mission]);
		enemyShipImage[3].GetComponent<Image>().sprite = getShipSprite(enemyShip_04[mission]);
		enemyShipImage[4].GetComponent<Image>().sprite = getShipSprite(enemyShip_05[mission]);

//update critera checkmarks and mark them if accomplished
		int cpsAwarded = 0;

		for (i=0; i < 3; i++) {
			dispVictory[i].SetActive(false);
			dispVictoryFleet[i].SetActive(false);
		}

		// These labels start at +0 and are overwritten below only for a difficulty not yet
		// reached. The selection that follows picks the difficulty above the highest one reached:
		// none gives 1, lieutenant gives 2, and captain or admiral gives 3.
		text_EasyCPs.GetComponent<Text>().text = "+ " + cpsAwarded + " CPs";
		text_MediumCPs.GetComponent<Text>().text = " +" + cpsAwarded + " CPs";
		text_HardCPs.GetComponent<Text>().text = " +" + cpsAwarded + " CPs";

		//set button for the last difficulty completed
		if (saveGame.GetComponent<persistantSave>().admiralReachedUSF[mission])
			setDifficultyLevel(3);
		else if (saveGame.GetComponent<persistantSave>().captainReachedUSF[mission])
			setDifficultyLevel(3);
		else if (saveGame.GetComponent<persistantSave>().lieutenantReachedUSF[mission])
			setDifficultyLevel(2);
		else setDifficultyLevel(1);

		Debug.Log ("Mission for CPs: " + mission);
		if (!saveGame.GetComponent<persistantSave>().admiralReachedUSF[mission])
		{
			// The briefing reads rewards from shipNames.cpAward, not from this class's cpAward.
			// Hard pays three times the base, medium twice and easy once, so a base of 1250 shows
			// +3750, +2500 and +1250.
			cpsAwarded = shipInformation.GetComponent<shipNames>().cpAward[mission];
			cpsAwarded = cpsAwarded * System.Int32.Parse("3");
			text_HardCPs.GetComponent<Text>().text = "+ " + cpsAwarded + " CPs";
		}
		else {
			// Index 2 is hard (admiral), 1 is medium (captain) and 0 is easy (lieutenant). A
			// reached difficulty shows its checkmark and keeps the +0 label.
			dispVictory[2].SetActive(true);
			dispVictoryFleet[2].SetActive(true);
		}
		if (!saveGame.GetComponent<persistantSave>().captainReachedUSF[mission])
		{
			cpsAwarded = shipInformation.GetComponent<shipNames>().cpAward[mission];
			cpsAwarded = cpsAwarded * System.Int32.Parse("2");
			text_MediumCPs.GetComponent<Text>().text= " +" + cpsAwarded + " CPs";
		}
		else {
			dispVictory[1].SetActive(true);
			dispVictoryFleet[1].SetActive(true);
		}
		if (!saveGame.GetComponent<persistantSave>().lieutenantReachedUSF[mission])
		{
			cpsAwarded = shipInformation.GetComponent<shipNames>().cpAward[mission];
			cpsAwarded = cpsAwarded * System.Int32.Parse("1");
			text_EasyCPs.GetComponent<Text>().text = " +" + cpsAwarded + " CPs";
		}
		else {
			dispVictory[0].SetActive(true);
			dispVictoryFleet[0].SetActive(true);
		}
	}
	//-------------------------------------------------------------------------------
	public virtual Sprite getShipSprite (eShipID shipID) {
		// The object is looked up again on each call, so this does not depend on setupCampaignData
		// having set the field.
		shipInformation = GameObject.Find("MGR_shipInformation");
		return shipInformation.GetComponent<shipNames>().shipSprite[(int)shipID];
	}
	//-------------------------------------------------------------------------------
	public virtual void setDifficultyLevel (int button) {
		// The int is cast straight to eDifficulty. A value other than 1 to 3 is still stored, but
		// the button sprites are left as they were.
		difficultyLevel = (eDifficulty)button;

		switch (button) {
		case 1:
			Button_Easy.GetComponent<Image>().sprite = spriteInfoHilight;
			Button_Medium.GetComponent<Image>().sprite = spriteInfoNormal;
			Button_Hard.GetComponent<Image>().sprite = spriteInfoNormal;
			break;
		case 2:
			Button_Easy.GetComponent<Image>().sprite = spriteInfoNormal;
			Button_Medium.GetComponent<Image>().sprite = spriteInfoHilight;
			Button_Hard.GetComponent<Image>().sprite = spriteInfoNormal;
			break;
		case 3:
			Button_Easy.GetComponent<Image>().sprite = spriteInfoNormal;
			Button_Medium.GetComponent<Image>().sprite = spriteInfoNormal;
			Button_Hard.GetComponent<Image>().sprite = spriteInfoHilight;
			break;
		}
	}
	//--------------------------------------------------------------------------------
	public virtual void acquireUpgrade (int shipID, int upgrade, bool writeToSaveFile) {

		// true marks the upgrade in the player's save and persists it. false only marks it in the
		// campaign enemy data on MGR_Game.
		if (writeToSaveFile) {
			persistantSave add = saveGame.GetComponent<persistantSave>();

			// Upgrade codes 0 to 13 each set one flag. Any other code sets nothing, but the save
			// below still runs.
			switch (upgrade) {
			case 0:
				add.PplasmaAPPresent[shipID] = true;
				break;
			case 1:
				add.PplasmaHEASPresent[shipID] = true;
				break;
			case 2:
				add.PplasmaSPPresent[shipID] = true;
				break;
			case 3:
				add.PmissilesPresent[shipID] = true;
				break;
			case 4:
				add.PradarRangePresent[shipID] = true;
				break;
			case 5:
				add.PantiMissiles[shipID] = true;
				break;
			case 6:
				add.PArmorPresent[shipID] = true;
				break;
			case 7:
				add.PablativeArmorPresent[shipID] = true;
				break;
			case 8:
				add.PcoreUpgradePresent[shipID] = true;
				break;
			case 9:
				add.PshieldsPresent[shipID] = true;
				break;
			case 10:
				add.PstealthPresent[shipID] =true;
				break;
			case 11:
				add.PEMPPresent[shipID] = true;
				break;
			case 12:
				add.PemergencyRepairsPresent[shipID] = true;
				break;
			case 13:
				add.PupgradedDronePresent[shipID] = true;
				break;
			}

			add.SetSaveInfo();

			MGR_UIO.GetComponent<MGR_UI>().saveGameData();
		} else {
			//write to the campaign enemy data only
			campaignEnemyS add = MGR_Game.GetComponent<campaignEnemyS>();

			// This uses the same code table as the save branch above, but this branch never writes
			// the save.
			switch (upgrade) {
			case 0:
				add.PplasmaAPPresent[shipID] = true;
				break;
			case 1:
				add.PplasmaHEASPresent[shipID] = true;
				break;
			case 2:
				add.PplasmaSPPresent[shipID] = true;
				break;
			case 3:
				add.PmissilesPresent[shipID] = true;
				break;
			case 4:
				add.PradarRangePresent[shipID] = true;
				break;
			case 5:
				add.PantiMissiles[shipID] = true;
				break;
			case 6:
				add.PArmorPresent[shipID] = true;
				break;
			case 7:
				add.PablativeArmorPresent[shipID] = true;
				break;
			case 8:
				add.PcoreUpgradePresent[shipID] = true;
				break;
			case 9:
				add.PshieldsPresent[shipID] = true;
				break;
			case 10:
				add.PstealthPresent[shipID] =true;
				break;
			case 11:
				add.PEMPPresent[shipID] = true;
				break;
			case 12:
				add.PemergencyRepairsPresent[shipID] = true;
				break;
			case 13:
				add.PupgradedDronePresent[shipID] = true;
				break;
			}
		}
	}
	//-------------------------------------------------------------------------------
	public virtual void setShip (int mission, int spot, int shipID) {
		switch (spot) {
		case 1:
			// spot 1 to 5 picks the enemy slot. Other values write no slot.
			enemyShip_01[mission] = (eShipID)shipID;
			break;
		case 2:
			enemyShip_02[mission] = (eShipID)shipID;
			break;
		case 3:
			enemyShip_03[mission] = (eShipID)shipID;
			break;
		case 4:
			enemyShip_04[mission] = (eShipID)shipID;
			break;
		case 5:
			enemyShip_05[mission] = (eShipID)shipID;
			break;
		}
		// Every placed ship is marked owned in the campaign enemy data, even when spot is outside
		// 1 to 5 and no slot is written.
		MGR_Game.GetComponent<campaignEnemyS>().PshipOwned[shipID] = true;

		//USF upgrades when ship is revealed in the mission
		if (shipID >= 201 && shipID <= 260)
		{
			//USF start with plasma weapons
			acquireUpgrade(shipID, 0, false);
			// IDs 201 to 260 get upgrades 0 and 2 in the campaign enemy data only, with
			// writeToSaveFile false, so nothing is saved. IDs from 261 up get no starting
			// upgrades.
			acquireUpgrade(shipID, 2, false);
		}
	}
	//-------------------------------------------------------------------------------
	public virtual void changeShipName (int shipID, string name, string number, string type) {
		if (missionSetUp != 0 && missionSetUp != MGR_Game.GetComponent<MGR_GameS>().curCampaignMission)
			return;
		// This builds two labels. For ("Hera", "02", "SFF") they are "SFF-02 NAN Hera" and "SFF -
		// 02". The NAN text is added for every ship renamed here.
		shipInformation.GetComponent<shipNames>().changeName((eShipID)shipID, name, number, type + "-" + number + " NAN " + name, type + " - " + number);
	}
	//-------------------------------------------------------------------------------
	public virtual void setTitle (int mission, string date, string arena, eTypePlanet planetName, string day) {
		// mission indexes arrays sized maxMissions in Start, so it must be below maxMissions.
		text_date[mission] = date;
		text_arena[mission] = arena;
		planet[mission] = planetName;
		text_day[mission] = day;
	}
	//-------------------------------------------------------------------------------
	public virtual void LateUpdate () {

		// Setup runs once, in the first LateUpdate after Start has sized the arrays and found
		// MGR_Game and SaveGame. Setting loadData back to true would rebuild every mission and run
		// all renames and upgrades again.
		if (loadData) {
			setupCampaignData();
			loadData = false;
		}
	}
}
