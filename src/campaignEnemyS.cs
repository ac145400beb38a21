/*
 * Keeps campaign state for enemy ships in parallel arrays, where one index is one ship ID:
 * ownership, hull, engine and weapon values, upgrade flags, consumable counts and XP. Start
 * allocates every array with 400 entries. resetData, resetUpgrades and setShipInfo index those
 * arrays, so they can only run after Start. resetData clears every field for every ship.
 * resetUpgrades clears only the upgrade flags and keeps ownership, stats, consumables and XP.
 */
using UnityEngine;

[System.Serializable]
public class campaignEnemyS : MonoBehaviour
{
	public bool[] PshipOwned;
	public float[] Phull;
	public float[] Pengines;
	public float[] Pweapons;
	public bool[] PplasmaAPPresent;
	public bool[] PplasmaHEASPresent;
	public bool[] PplasmaSPPresent;
	public bool[] PmissilesPresent;
	public bool[] PradarRangePresent;
	public bool[] PantiMissiles;
	public bool[] PArmorPresent;
	public bool[] PablativeArmorPresent;
	public bool[] PcoreUpgradePresent;
	public bool[] PshieldsPresent;
	public bool[] PstealthPresent;
	public bool[] PEMPPresent;
	public bool[] PemergencyRepairsPresent;
	public bool[] PdronePresent;
	public bool[] PupgradedDronePresent;
	public int[] titanMissiles;
	public int[] empMissiles;
	public int[] repairPacks;
	public float[] XPLevel;
	/// <summary>
	/// Start sets this back to 400, so a value set in the inspector does not change the array
	/// sizes.
	/// </summary>
	public int maxShips = 400;


	void Awake ()
	{
		
	}

	// Use this for initialization
	void Start ()
	{
		maxShips = 400;	
		// These new arrays replace any serialized contents, so every ship starts unowned with all
		// values false or zero.
		PshipOwned= new bool[maxShips];
		Phull= new float[maxShips];
		Pengines= new float[maxShips];
		Pweapons= new float[maxShips];
		PplasmaAPPresent= new bool[maxShips];
		PplasmaHEASPresent= new bool[maxShips];
		PplasmaSPPresent= new bool[maxShips];
		PmissilesPresent= new bool[maxShips];
		PradarRangePresent= new bool[maxShips];
		PantiMissiles= new bool[maxShips];
		PArmorPresent= new bool[maxShips];
		PablativeArmorPresent= new bool[maxShips];
		PcoreUpgradePresent= new bool[maxShips];
		PshieldsPresent= new bool[maxShips];
		PstealthPresent= new bool[maxShips];
		PEMPPresent= new bool[maxShips];
		PemergencyRepairsPresent= new bool[maxShips];
		PdronePresent= new bool[maxShips];
		PupgradedDronePresent= new bool[maxShips];
		titanMissiles= new int[maxShips];
		empMissiles= new int[maxShips];
		repairPacks= new int[maxShips];
		XPLevel= new float[maxShips];
	}


	

	public void resetData()
	{
		// The loop bound is maxShips, which equals each array's length after Start.
		for(int i=0; i<maxShips; i++)
		{
			PshipOwned[i]= false;
			Phull[i]= 0;
			Pengines[i]=0;
			Pweapons[i]=0;
			PplasmaAPPresent[i] = false;
			PplasmaHEASPresent[i] = false;
			PplasmaSPPresent[i] = false;
			PmissilesPresent[i] = false;
			PradarRangePresent[i] = false;
			PantiMissiles[i] = false;
			PArmorPresent[i] = false;
			PablativeArmorPresent[i] = false;
			PcoreUpgradePresent[i] = false;
			PshieldsPresent[i] = false;
			PstealthPresent[i] = false;
			PEMPPresent[i] = false;
			PemergencyRepairsPresent[i] = false;
			PdronePresent[i]= false;
			PupgradedDronePresent[i]= false;
			titanMissiles[i]= 0;
			empMissiles[i]= 0;
			repairPacks[i]=0;
			XPLevel[i]=0;
		}		
		print ("Campaign Enemy Data Reset");
	}
	
	public void resetUpgrades()
	{
		for(int i=0; i< maxShips; i++)
		{
			PplasmaAPPresent[i] = false;
			PplasmaHEASPresent[i] = false;
			PplasmaSPPresent[i] = false;
			PmissilesPresent[i] = false;
			PradarRangePresent[i] = false;
			PantiMissiles[i] = false;
			PArmorPresent[i] = false;
			PablativeArmorPresent[i] = false;
			PcoreUpgradePresent[i] = false;
			PshieldsPresent[i] = false;
			PstealthPresent[i] = false;
			PEMPPresent[i] = false;
			PemergencyRepairsPresent[i] = false;
			
			// Drone flags count as upgrades here, so they are cleared along with the others.
			PdronePresent[i]= false;
			PupgradedDronePresent[i]= false;
		}
		print ("Campaign Enemy Upgrades Reset");
	}

	/// <summary>
	/// shipID must be 0 to 399, or indexing throws. For example, setShipInfo(5, 100, 50, 30) marks
	/// ship 5 owned and sets its hull to 100, engines to 50 and weapons to 30. Its upgrade flags,
	/// consumables and XP are left unchanged.
	/// </summary>
	public void setShipInfo(int shipID, float hullMax, float enginesMax, float weaponsMax)
	{
		print ("ShipID : "+shipID);
		PshipOwned[shipID]= true;
		Phull[shipID]=hullMax;
		Pengines[shipID]=enginesMax;
		Pweapons[shipID]=weaponsMax;
		
		print ("Done Campaign Enemy Ship Loading");
	}

}
