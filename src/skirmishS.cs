/*
 * Holds per-ship skirmish loadout in parallel arrays indexed by ship ID: ownership, hull, engine
 * and weapon values, upgrade flags, consumable counts and XP. Start sizes every array to maxShips
 * and copies the maximum stats of each typed ship from the shipNames component on
 * MGR_shipInformation, so that object must exist when Start runs. resetData clears everything,
 * resetUpgrades clears only the upgrade flags, and setShipInfo marks one ship owned with its stat
 * values.
 */
using System;
using UnityEngine;

[Serializable]
public class skirmishS : MonoBehaviour
{
    /// <summary>
    /// Every array below shares the same index, the ship ID, and has maxShips entries once Start
    /// has run.
    /// </summary>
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
    public float[] XPLevel;
    public int[] titanMissiles;
    public int[] empMissiles;
    public int[] repairPacks;
    /// <summary>
    /// Length of every per-ship array; Start sets it to 400 again, so an inspector value is
    /// overwritten before the arrays are built.
    /// </summary>
    public int maxShips = 400;

    public void Awake()
    {
    }

    public void Start()
    {
        // Arrays are created here rather than in Awake, so resetData, resetUpgrades and
        // setShipInfo need Start to have run first or they hit null arrays.
        maxShips = 400;
        PshipOwned = new bool[maxShips];
        Phull = new float[maxShips];
        Pengines = new float[maxShips];
        Pweapons = new float[maxShips];
        PplasmaAPPresent = new bool[maxShips];
        PplasmaHEASPresent = new bool[maxShips];
        PplasmaSPPresent = new bool[maxShips];
        PmissilesPresent = new bool[maxShips];
        PradarRangePresent = new bool[maxShips];
        PantiMissiles = new bool[maxShips];
        PArmorPresent = new bool[maxShips];
        PablativeArmorPresent = new bool[maxShips];
        PcoreUpgradePresent = new bool[maxShips];
        PshieldsPresent = new bool[maxShips];
        PstealthPresent = new bool[maxShips];
        PEMPPresent = new bool[maxShips];
        PemergencyRepairsPresent = new bool[maxShips];
        PdronePresent = new bool[maxShips];
        PupgradedDronePresent = new bool[maxShips];
        titanMissiles = new int[maxShips];
        empMissiles = new int[maxShips];
        repairPacks = new int[maxShips];
        XPLevel = new float[maxShips];

        // Every ship of the tables is available to skirmish, whole.
        shipNames names = GameObject.Find("MGR_shipInformation").GetComponent<shipNames>();
        // ID 0 is skipped, so index 0 stays unowned with zero stats; names.shipType must have at
        // least maxShips entries.
        for (int id = 1; id < maxShips; id++)
        {
            if (names.shipType[id] != eShipType.none)
                setShipInfo(id, names.hullMax[id], names.enginesMax[id], names.weaponsMax[id]);
        }
    }

    public void resetData()
    {
        // Covers every index including 0, and unlike resetUpgrades it also clears ownership,
        // stats, consumable counts and XP.
        for (int i = 0; i < maxShips; i++)
        {
            PshipOwned[i] = false;
            Phull[i] = 0f;
            Pengines[i] = 0f;
            Pweapons[i] = 0f;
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
            PdronePresent[i] = false;
            PupgradedDronePresent[i] = false;
            titanMissiles[i] = 0;
            empMissiles[i] = 0;
            repairPacks[i] = 0;
            XPLevel[i] = 0;
        }
        Debug.Log("Skirmish Data Reset");
    }

    public void resetUpgrades()
    {
        // Ownership, hull, engines, weapons, consumable counts and XP are left untouched.
        for (int i = 0; i < maxShips; i++)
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
            PdronePresent[i] = false;
            PupgradedDronePresent[i] = false;
        }
        Debug.Log("Skirmish Upgrades Reset");
    }

    /// <summary>
    /// shipID must lie in 0 to maxShips-1 or the array access throws; upgrades, consumables and XP
    /// of that ship are not changed, so they keep earlier values.
    /// </summary>
    public void setShipInfo(int shipID, float hullMax, float enginesMax, float weaponsMax)
    {
        PshipOwned[shipID] = true;
        Phull[shipID] = hullMax;
        Pengines[shipID] = enginesMax;
        Pweapons[shipID] = weaponsMax;
    }
}
