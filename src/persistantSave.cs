/*
 * Keeps the player's lasting progress in one long-lived component. It holds per-ship arrays
 * indexed by ship ID (ownership, hull, engine and weapon values, fitted systems, XP, repair
 * timing, consumable counts), per-mission rank flags for the USF and NAN campaigns indexed by
 * mission number, and achievement counters. Awake sizes every array, Start loads them from the
 * tagged entries of starlighttactics.dat through ES2, and SetSaveInfo writes them back under the
 * same tags. followSave runs after each load, before each full write and after a full reset; it
 * grants a default ship and pushes each campaign's next mission into MGR_GameS. The reset methods
 * only change memory, and nothing reaches the file until a save method runs.
 */
using UnityEngine;

[System.Serializable]
public class persistantSave : MonoBehaviour {
	
	/// <summary>
	/// Indexed by ship ID and sized maxShips in Awake; followSave treats an array with no true
	/// entry as a player who owns nothing.
	/// </summary>
	public bool[]PshipOwned;
	public bool[]PshipPurchased;
	
	//Model data represents where the player has left off between missions
	public float[]Phull;
	public float[]Pengines;
	public float[]Pweapons;
	
	public bool[]PplasmaAPPresent;
	public bool[]PplasmaHEASPresent;
	public bool[]PplasmaSPPresent;
	public bool[]PmissilesPresent;
	public bool[]PradarRangePresent;
	public bool[]PantiMissiles;
	public bool[]PArmorPresent;
	public bool[]PablativeArmorPresent;
	public bool[]PcoreUpgradePresent;
	public bool[]PshieldsPresent;
	public bool[]PstealthPresent;
	public bool[]PEMPPresent;
	public bool[]PemergencyRepairsPresent;
	public bool[]PdronePresent;
	public bool[]PupgradedDronePresent;
	public float[]XPLevel;
	
	
	public bool[]underRepair;
	public long[]timeOrdered;
	public long[]timeRepairStarted;
	
	public int[]titanMissiles;
	public int[]empMissiles;
	public int[]repairPacks;
	
	//Save missions completed
	public bool[]lieutenantReachedUSF;
	/// <summary>
	/// One flag per mission number for each rank, and a mission counts as won when any of the three
	/// ranks is set. Index 0 is cleared by the resets but never read by missionAfterWins or the
	/// unlock loop.
	/// </summary>
	public bool[]captainReachedUSF;
	public bool[]admiralReachedUSF;
	
	public bool[]lieutenantReachedNAN;
	public bool[]captainReachedNAN;
	public bool[]admiralReachedNAN;
	
	//achievements
	public bool[]achievementCompleted;
	/// <summary>
	/// Running totals written by both SetSaveInfo and saveAchievements; the two shipsLost values
	/// are single flags, not counts.
	/// </summary>
	public int roundsFired;
	public int targetsNeutralized;
	public int amtSkirmishMissions;
	public bool shipsLostUSF;
	public bool shipsLostNAN;
	//for the scoring system
	public int missionsCompleteIndependence;
	/// <summary>
	/// Campaign completion counts; each campaign reset zeroes only its own.
	/// </summary>
	public int missionsCompleteXerxes;
	/// <summary>
	/// These three sizes are not saved. Awake sets maxMissions to 51, replacing this initializer,
	/// so the mission arrays cover indices 0 to 50.
	/// </summary>
	public int totalAchievements=59;
	public int maxShips=400;
	public int maxMissions=52;

public virtual void Awake()
    {
    // Keeps the component across scene loads; if another instance already exists this object is
    // destroyed, so one copy holds the progress. Destroy takes effect at the end of the frame, so
    // the allocations below still run on the duplicate.
    DontDestroyOnLoad(this);
   
	//Make sure no other instance of this object is allowed to exist.
    if(FindObjectsOfType(GetType()).Length>1)
    {
      Destroy(gameObject);
    }
	
	maxShips=400;
	// Arrays are allocated here, before Start calls GetSaveInfo, so a player with no save still
	// has zeroed arrays of full size for followSave and the resets to write into.
	maxMissions=51;
	PshipOwned=new bool[maxShips];
	PshipPurchased=new bool[maxShips];
	
	//Model data represents where the player has left off between missions
	Phull=new float[maxShips];
	Pengines=new float[maxShips];
	Pweapons=new float[maxShips];
	
	PplasmaAPPresent=new bool[maxShips];
	PplasmaHEASPresent=new bool[maxShips];
	PplasmaSPPresent=new bool[maxShips];
	PmissilesPresent=new bool[maxShips];
	PradarRangePresent=new bool[maxShips];
	PantiMissiles=new bool[maxShips];
	PArmorPresent=new bool[maxShips];
	PablativeArmorPresent=new bool[maxShips];
	PcoreUpgradePresent=new bool[maxShips];
	PshieldsPresent=new bool[maxShips];
	PstealthPresent=new bool[maxShips];
	PEMPPresent=new bool[maxShips];
	PemergencyRepairsPresent=new bool[maxShips];
	PdronePresent=new bool[maxShips];
	PupgradedDronePresent=new bool[maxShips];
	XPLevel=new float[maxShips];

	underRepair=new bool[maxShips];
	timeOrdered=new long[maxShips];
	timeRepairStarted=new long[maxShips];

	titanMissiles=new int[maxShips];
	empMissiles=new int[maxShips];
	repairPacks=new int[maxShips];
	
	//Save missions completed
	lieutenantReachedUSF=new bool[maxMissions];
	captainReachedUSF=new bool[maxMissions];
	admiralReachedUSF=new bool[maxMissions];
	
	lieutenantReachedNAN=new bool[maxMissions];
	captainReachedNAN=new bool[maxMissions];
	admiralReachedNAN=new bool[maxMissions];
	
	achievementCompleted=new bool[totalAchievements];
}

	public virtual void SetSaveInfo()
	{
		// followSave runs first so a new player's default ship and the recomputed mission numbers
		// are in place before anything is written.
		followSave();
		// Every value is its own tag in the same file. GetSaveInfo and saveAchievements test this
		// PShipOwned tag to decide whether a save exists, so its spelling must match in all three
		// places.
		ES2.Save(PshipOwned,"starlighttactics.dat?tag=PShipOwned");
		ES2.Save(PshipPurchased,"starlighttactics.dat?tag=PshipPurchased");
		
		ES2.Save(Phull,"starlighttactics.dat?tag=Phull");
		ES2.Save(Pengines,"starlighttactics.dat?tag=Pengines");
		ES2.Save(Pweapons,"starlighttactics.dat?tag=Pweapons");
		ES2.Save(PplasmaAPPresent, "starlighttactics.dat?tag=PplasmaAPPresent");
		ES2.Save(PplasmaHEASPresent, "starlighttactics.dat?tag=PplasmaHEASPresent");
		ES2.Save(PplasmaSPPresent, "starlighttactics.dat?tag=PplasmaSPPresent");
		ES2.Save(PmissilesPresent, "starlighttactics.dat?tag=PmissilesPresent");
		ES2.Save(PradarRangePresent, "starlighttactics.dat?tag=PradarRangePresent");
		ES2.Save(PantiMissiles, "starlighttactics.dat?tag=PantiMissiles");
		ES2.Save(PArmorPresent, "starlighttactics.dat?tag=PArmorPresent");
		ES2.Save(PablativeArmorPresent, "starlighttactics.dat?tag=PablativeArmorPresent");
		ES2.Save(PcoreUpgradePresent, "starlighttactics.dat?tag=PcoreUpgradePresent");
		ES2.Save(PshieldsPresent, "starlighttactics.dat?tag=PshieldsPresent");
		ES2.Save(PstealthPresent, "starlighttactics.dat?tag=PstealthPresent");
		ES2.Save(PEMPPresent, "starlighttactics.dat?tag=PEMPPresent");
		ES2.Save(PemergencyRepairsPresent, "starlighttactics.dat?tag=PemergencyRepairsPresent");
		ES2.Save(PdronePresent, "starlighttactics.dat?tag=PdronePresent");
		ES2.Save(PupgradedDronePresent, "starlighttactics.dat?tag=PupgradedDronePresent");
		ES2.Save(XPLevel,"starlighttactics.dat?tag=XPLevel");

		ES2.Save(underRepair,"starlighttactics.dat?tag=underRepair");
		ES2.Save(timeOrdered,"starlighttactics.dat?tag=timeOrdered");
		ES2.Save(timeRepairStarted,"starlighttactics.dat?tag=timeRepairStarted");
		
		ES2.Save(titanMissiles,"starlighttactics.dat?tag=titanMissiles");
		ES2.Save(empMissiles,"starlighttactics.dat?tag=empMissiles");
		ES2.Save(repairPacks,"starlighttactics.dat?tag=repairPacks");
		
		ES2.Save(lieutenantReachedUSF,"starlighttactics.dat?tag=lieutenantReachedUSF");
		ES2.Save(captainReachedUSF,"starlighttactics.dat?tag=captainReachedUSF");
		ES2.Save(admiralReachedUSF,"starlighttactics.dat?tag=admiralReachedUSF");

		ES2.Save(lieutenantReachedNAN,"starlighttactics.dat?tag=lieutenantReachedNAN");
		ES2.Save(captainReachedNAN,"starlighttactics.dat?tag=captainReachedNAN");
		ES2.Save(admiralReachedNAN,"starlighttactics.dat?tag=admiralReachedNAN");
		
		ES2.Save(achievementCompleted,"starlighttactics.dat?tag=achievementCompleted");
		ES2.Save(roundsFired,"starlighttactics.dat?tag=roundsFired");
		ES2.Save(targetsNeutralized,"starlighttactics.dat?tag=targetsNeutralized");
		ES2.Save(amtSkirmishMissions,"starlighttactics.dat?tag=amtSkirmishMissions");
		ES2.Save(shipsLostUSF,"starlighttactics.dat?tag=shipsLostUSF");
		ES2.Save(shipsLostNAN,"starlighttactics.dat?tag=shipsLostNAN");
		
		ES2.Save(missionsCompleteIndependence,"starlighttactics.dat?tag=missionsCompleteIndependence");
		ES2.Save(missionsCompleteXerxes,"starlighttactics.dat?tag=missionsCompleteXerxes");
		

		
		Debug.Log("Persistant Data Saved");
	}

	/// <summary>
	/// Writes only the achievement array and the counters listed here. Ship, campaign and other
	/// tags in the file are left as last saved; before the first full save, whose ship tag
	/// GetSaveInfo looks for, the whole save is written.
	/// </summary>
	public virtual void saveAchievements()
	{
		if(!ES2.Exists("starlighttactics.dat?tag=PShipOwned"))
			SetSaveInfo();

		// amtSkirmishMissions and the two campaign counters are not written here, so they change
		// in the file only with a full save.
		ES2.Save(achievementCompleted,"starlighttactics.dat?tag=achievementCompleted");
		ES2.Save(roundsFired,"starlighttactics.dat?tag=roundsFired");
		ES2.Save(targetsNeutralized,"starlighttactics.dat?tag=targetsNeutralized");
		ES2.Save(shipsLostUSF,"starlighttactics.dat?tag=shipsLostUSF");
		ES2.Save(shipsLostNAN,"starlighttactics.dat?tag=shipsLostNAN");
		Debug.Log("Achievement Data Saved");
	}
	
	public virtual void DeleteSaveInfo()
	{
		// Removes the whole file, not single tags. Fields in memory keep their values, and the
		// next saveAchievements call finds no PShipOwned tag and writes a full save.
		ES2.Delete("starlighttactics.dat");
		Debug.Log("All Saved Data Deleted");
	}

	public virtual void GetSaveInfo()
	{
		
		// Without the PShipOwned tag nothing is read and the zeroed arrays from Awake stay. Each
		// loaded array replaces its field, so its length is whatever was saved rather than
		// maxShips or maxMissions.
		if(ES2.Exists("starlighttactics.dat?tag=PShipOwned"))
		{
			PshipOwned=ES2.LoadArray< bool >("starlighttactics.dat?tag=PShipOwned");
			PshipPurchased=ES2.LoadArray< bool >("starlighttactics.dat?tag=PshipPurchased");
			
			Phull=ES2.LoadArray< float >("starlighttactics.dat?tag=Phull");
			Pengines=ES2.LoadArray< float >("starlighttactics.dat?tag=Pengines");
			Pweapons=ES2.LoadArray< float >("starlighttactics.dat?tag=Pweapons");
			PplasmaAPPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PplasmaAPPresent");
			PplasmaHEASPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PplasmaHEASPresent");
			PplasmaSPPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PplasmaSPPresent");
			PmissilesPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PmissilesPresent");
			PradarRangePresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PradarRangePresent");
			PantiMissiles=ES2.LoadArray< bool >("starlighttactics.dat?tag=PantiMissiles");
			PArmorPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PArmorPresent");
			PablativeArmorPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PablativeArmorPresent");
			PcoreUpgradePresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PcoreUpgradePresent");
			PshieldsPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PshieldsPresent");
			PstealthPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PstealthPresent");
			PEMPPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PEMPPresent");
			PemergencyRepairsPresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PemergencyRepairsPresent");
			PdronePresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PdronePresent");
			PupgradedDronePresent=ES2.LoadArray< bool >("starlighttactics.dat?tag=PupgradedDronePresent");
			
			XPLevel=ES2.LoadArray< float >("starlighttactics.dat?tag=XPLevel");
			
			underRepair=ES2.LoadArray< bool >("starlighttactics.dat?tag=underRepair");
			timeOrdered=ES2.LoadArray< long >("starlighttactics.dat?tag=timeOrdered");
			timeRepairStarted=ES2.LoadArray< long >("starlighttactics.dat?tag=timeRepairStarted");
			
			titanMissiles=ES2.LoadArray< int >("starlighttactics.dat?tag=titanMissiles");
			empMissiles=ES2.LoadArray< int >("starlighttactics.dat?tag=empMissiles");
			repairPacks=ES2.LoadArray< int >("starlighttactics.dat?tag=repairPacks");
			
			lieutenantReachedUSF=ES2.LoadArray< bool >("starlighttactics.dat?tag=lieutenantReachedUSF");
			captainReachedUSF=ES2.LoadArray< bool >("starlighttactics.dat?tag=captainReachedUSF");
			admiralReachedUSF=ES2.LoadArray< bool >("starlighttactics.dat?tag=admiralReachedUSF");
			
			lieutenantReachedNAN=ES2.LoadArray< bool >("starlighttactics.dat?tag=lieutenantReachedNAN");
			captainReachedNAN=ES2.LoadArray< bool >("starlighttactics.dat?tag=captainReachedNAN");
			admiralReachedNAN=ES2.LoadArray< bool >("starlighttactics.dat?tag=admiralReachedNAN");
			
			achievementCompleted=ES2.LoadArray<bool>("starlighttactics.dat?tag=achievementCompleted");
			roundsFired=ES2.Load<int>("starlighttactics.dat?tag=roundsFired");
			targetsNeutralized=ES2.Load<int>("starlighttactics.dat?tag=targetsNeutralized");
			amtSkirmishMissions=ES2.Load<int>("starlighttactics.dat?tag=amtSkirmishMissions");
			shipsLostUSF=ES2.Load<bool>("starlighttactics.dat?tag=shipsLostUSF");
			shipsLostNAN=ES2.Load<bool>("starlighttactics.dat?tag=shipsLostNAN");
		
			missionsCompleteIndependence=ES2.Load<int>("starlighttactics.dat?tag=missionsCompleteIndependence");
			missionsCompleteXerxes=ES2.Load<int>("starlighttactics.dat?tag=missionsCompleteXerxes");

			Debug.Log("Persistant Data Loaded");
		}
		
		// Runs whether or not a save was found, so a first launch still gets the default ship and
		// mission 1 for both campaigns.
		followSave();
		// The ships of every won USF mission are unlocked again.
		shipNames names = GameObject.Find("MGR_shipInformation").GetComponent<shipNames>();
		// Example: if availableMission[5] is 3 and captainReachedUSF[3] is true, ship 5 is
		// unlocked. A mission of 0, or one at maxMissions or above, is skipped, which keeps the
		// index inside mission arrays of maxMissions length. Flags are only set true here, never
		// cleared.
		for(int id=1; id<=names.lastUSFID; id++)
		{
			int mission = names.availableMission[id];
			if(mission > 0 && mission < maxMissions && (lieutenantReachedUSF[mission] || captainReachedUSF[mission] || admiralReachedUSF[mission]))
				names.unlocked[id] = true;
		}
		Debug.Log("Status 1 : "+PshipOwned[1]);
	}
	
	/// <summary>
	/// The save is read once, when the game starts.
	/// </summary>
	public virtual void Start () {
		GetSaveInfo();
	}

	/// <summary>
	/// What follows from the save, whenever it is read, written or reset: a player who owns no ship
	/// is given the default one whole, and each side's last mission reached is the one after its
	/// highest win (any rank), at most 50.
	/// </summary>
	public virtual void followSave()
	{
		// Both GameObject.Find lookups need their objects in the loaded scene; Find returns null
		// otherwise and the GetComponent call throws.
		shipNames names = GameObject.Find("MGR_shipInformation").GetComponent<shipNames>();
		// IndexOf returns -1 when no element is true, which is the no-ship case; the default
		// eShipID ship is marked owned but not purchased, with full hull, weapons and engines.
		if(System.Array.IndexOf(PshipOwned, true) < 0)
		{
			int ship = (int)eShipID.ddColinPowell;
			PshipOwned[ship] = true;
			Phull[ship] = names.hullMax[ship];
			Pweapons[ship] = names.weaponsMax[ship];
			Pengines[ship] = names.enginesMax[ship];
		}
		MGR_GameS game = GameObject.Find("MGR_Game_Test").GetComponent<MGR_GameS>();
		// Example: USF wins at missions 3 and 7 give 8 here; no wins at all give 1.
		game.lastMissionReachedUSF = missionAfterWins(lieutenantReachedUSF, captainReachedUSF, admiralReachedUSF);
		game.lastMissionReachedNAN = missionAfterWins(lieutenantReachedNAN, captainReachedNAN, admiralReachedNAN);
	}

	int missionAfterWins(bool[] lieutenant, bool[] captain, bool[] admiral)
	{
		// Scans upward from mission 1, so the highest won index decides the result; a win at 50
		// gives min(51, 50) = 50. Index 0 is never checked.
		int next = 1;
		for(int i=1; i<maxMissions; i++)
			if(lieutenant[i] || captain[i] || admiral[i])
				next = System.Math.Min(i + 1, 50);
		return next;
	}
	
	public virtual void resetUSFCampaignProgress()
	{
		
		//Save missions completed
		for(int i=0; i<maxMissions; i++)
		{
			// Clears every index from 0 to maxMissions - 1. lastMissionReachedUSF in MGR_GameS
			// keeps its value until the next followSave, and the file keeps the old flags until
			// SetSaveInfo runs.
			lieutenantReachedUSF[i]=false;
			captainReachedUSF[i]=false;
			admiralReachedUSF[i]=false;
		}
		
		missionsCompleteIndependence=0;
		Debug.Log("USF Campaign Data Reset");

	}
	
	public virtual void resetNANCampaignProgress()
	{
		//Save missions completed
		for(int i=0; i<maxMissions; i++)
		{
			// As with the USF reset, the game's lastMissionReachedNAN and the file are left
			// unchanged here.
			lieutenantReachedNAN[i]=false;
			captainReachedNAN[i]=false;
			admiralReachedNAN[i]=false;
		}
		
		missionsCompleteXerxes=0;
		Debug.Log("NAN Campaign Data Reset");

	}
	
	
	
	
	public virtual void resetData()
	{
		
		
		//Model data represents where the player has left off between missions
		for(int k=0; k<maxShips; k++)
		{
			// This one loop over maxShips also clears the mission and achievement arrays through
			// the bounds checks below. That relies on maxShips (400) being at least maxMissions
			// (51) and totalAchievements (59).
			PshipOwned[k]=false;
			PshipPurchased[k]=false;
			Phull[k]=0;
			Pengines[k]=0;
			Pweapons[k]=0;
			
			PplasmaAPPresent[k]=false;
			PplasmaHEASPresent[k]=false;
			PplasmaSPPresent[k]=false;
			PmissilesPresent[k]=false;
			PradarRangePresent[k]=false;
			PantiMissiles[k]=false;
			PArmorPresent[k]=false;
			PablativeArmorPresent[k]=false;
			PcoreUpgradePresent[k]=false;
			PshieldsPresent[k]=false;
			PstealthPresent[k]=false;
			PEMPPresent[k]=false;
			PemergencyRepairsPresent[k]=false;
			PdronePresent[k]=false;
			PupgradedDronePresent[k]=false;
			
			XPLevel[k]=0;
			
			underRepair[k]=false;
			timeOrdered[k]=0;
			timeRepairStarted[k]=0;
			
			titanMissiles[k]=0;
			empMissiles[k]=0;
			repairPacks[k]=0;
			
			
			if(k<maxMissions)
			{
				//Save missions completed
			
				lieutenantReachedUSF[k]=false;
				captainReachedUSF[k]=false;
				admiralReachedUSF[k]=false;

				lieutenantReachedNAN[k]=false;
				captainReachedNAN[k]=false;
				admiralReachedNAN[k]=false;
			}
			
			if(k<totalAchievements)
				achievementCompleted[k]=false;
		}
		//achievements
		
		roundsFired=0;
		targetsNeutralized=0;
		amtSkirmishMissions=0;
		shipsLostUSF=false;
		shipsLostNAN=false;
		missionsCompleteIndependence=0;
		missionsCompleteXerxes=0;
		
		// After everything is cleared, followSave grants the default ship again and sets both
		// campaigns back to mission 1; nothing is written to the file here.
		followSave();
		Debug.Log("Game Data Reset");
		
		
	}
}
