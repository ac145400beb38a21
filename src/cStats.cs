/*
 * Fills a ship information panel for whichever ship the mission UI currently has in focus.
 * displayCurrentInfo reads that ship from the MGR_MissionUI component, writes its shipStats values
 * into the spec text fields, marks tier pips from XPLevel, and then calls displayUpgradeMatrix.
 * displayUpgradeMatrix shows or hides each upgrade icon by asking isUpgradePresent for its index.
 * Start has to run first so the manager objects are found by name. The inspector arrays need at
 * least as many entries as the slot counts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class cStats : MonoBehaviour
{
	public GameObject MGR_Game;
	
	public GameObject MGR_Level;
	
	public GameObject MGR_Mission_UI;
	
	public GameObject MGR_ShipInformation;
	
	public GameObject dispFocusedShipType;
	
	public GameObject[] dispFocusedShipPips;
	
	public GameObject[] dispFocusedShipSpecs;
	
	public GameObject[] dispUpgradeMatrix;
	
	public GameObject dispTitanMissiles;
	
	public GameObject dispEMPMissiles;
	
	public GameObject dispRepairPacks;
	
	public Sprite spritePipClosed;
	
	public Sprite spritePipOpen;
	
	public Sprite[] spriteUpgrade;
	
	public int upgradeSlotsMax;
	
	public int pipSlotsMax;
	
	public GameObject currentFocusedShip;
	
	public eShipID curShip;
	
	public eShipType curShipType;
	
	/// <summary>
	/// Sets the defaults. Start sets upgradeSlotsMax back to 14 later, so after Start the matrix
	/// always covers exactly the indices 0 to 13 that isUpgradePresent handles.
	/// </summary>
	public cStats()
	{
		this.upgradeSlotsMax = 14;
		// dispFocusedShipPips must hold at least this many entries, or the pip loop runs past the
		// end of the array.
		this.pipSlotsMax = 5;
	}
	
	public virtual void Start()
	{
		// GameObject.Find returns null when no active object has the name, and the later
		// GetComponent calls on that field would then throw.
		this.MGR_Game = GameObject.Find("MGR_Game_Test");
		this.MGR_Level = GameObject.Find("MGR_Level");
		this.MGR_Mission_UI = GameObject.Find("MGR_Mission_UI");
		this.MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
		this.upgradeSlotsMax = 14;
	}
	
	public virtual void displayCurrentInfo()
	{
		// The focused ship is read again on every call, so the panel follows focus changes rather
		// than the ship that was focused at Start.
		this.currentFocusedShip = (this.MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI)) as MGR_MissionUI).currentFocusedShip;
		shipStats shipInfo = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats);
		this.curShip = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).shipID;
		Debug.Log("Display Current Ship" + this.curShip);
		// The information manager is looked up again here instead of relying on the field that
		// Start set.
		this.MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
		Debug.Log("Display ShipInfo" + (this.MGR_ShipInformation.GetComponent(typeof(shipNames)) as shipNames).shipType[(int) this.curShip]);
		// The eShipID value is cast to int and used as an index, so shipType needs one entry for
		// every ship ID used.
		this.curShipType = (this.MGR_ShipInformation.GetComponent(typeof(shipNames)) as shipNames).shipType[(int) this.curShip];
		(this.dispFocusedShipSpecs[0].GetComponent(typeof(Text)) as Text).text = shipInfo.shipTypeVerbose;
		(this.dispFocusedShipSpecs[2].GetComponent(typeof(Text)) as Text).text = shipInfo.armorAmount.ToString("#0.0 cm Armor");
		(this.dispFocusedShipSpecs[3].GetComponent(typeof(Text)) as Text).text = shipInfo.weight.ToString("Weight #0") + " MT     Speed " + shipInfo.maxSpeed.ToString("#0 KPS");
		(this.dispFocusedShipSpecs[4].GetComponent(typeof(Text)) as Text).text = shipInfo.numMainGuns.ToString("#0 x ") + shipInfo.caliberMainGuns.ToString("#0.0 cm Main Guns");
		// When a third gun battery exists, both the secondary and third batteries share slot 5.
		// For example, 4 guns of 12.5 and 2 of 8 give "4 x 12.5 cm Guns  2 x 8.0 cm Guns  ".
		if (shipInfo.numMainGuns3 > 0)
		{
			(this.dispFocusedShipSpecs[5].GetComponent(typeof(Text)) as Text).text = shipInfo.numMainGuns2.ToString("#0 x ") + shipInfo.caliberMainGuns2.ToString("#0.0 cm Guns  ") + shipInfo.numMainGuns3.ToString("#0 x ") + shipInfo.caliberMainGuns3.ToString("#0.0 cm Guns  ");
			this.dispFocusedShipSpecs[5].SetActive(true);
		}
		else
		{
			// With only a secondary battery, the line shows just that battery.
			if (shipInfo.numMainGuns2 > 0)
			{
				(this.dispFocusedShipSpecs[5].GetComponent(typeof(Text)) as Text).text = shipInfo.numMainGuns2.ToString("#0 x ") + shipInfo.caliberMainGuns2.ToString("#0.0 cm Guns");
				this.dispFocusedShipSpecs[5].SetActive(true);
			}
			else
			{
				// With no extra batteries, the line is hidden and its old text is left unchanged.
				this.dispFocusedShipSpecs[5].SetActive(false);
			}
		}
		// Pip i is closed when i + 1 <= XPLevel. With an XPLevel of 2.5, pips 0 and 1 are closed
		// and pips 2 to 4 are open.
		float shipTier = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).XPLevel;
		for (int i = 0; i < this.pipSlotsMax; i++)
		{
			if (i + 1 <= shipTier)
			{
				(this.dispFocusedShipPips[i].GetComponent(typeof(Image)) as Image).sprite = this.spritePipClosed;
			}
			else
			{
				(this.dispFocusedShipPips[i].GetComponent(typeof(Image)) as Image).sprite = this.spritePipOpen;
			}
		}
		this.displayUpgradeMatrix();
	}
	
	public virtual void displayUpgradeMatrix()
	{
		int upgradeCtr = 0;
		// Each result directly toggles dispUpgradeMatrix at the same index, so that array needs
		// upgradeSlotsMax entries.
		for (upgradeCtr = 0; upgradeCtr < this.upgradeSlotsMax; upgradeCtr++)
		{
			Debug.Log("Upgrade Slots Max" + this.upgradeSlotsMax);
			bool upgradeAct = this.isUpgradePresent(upgradeCtr);
			this.dispUpgradeMatrix[upgradeCtr].SetActive(upgradeAct);
		}
	}
	
	/// <summary>
	/// Maps a slot index to one shipStats flag. Any index outside 0 to 13 returns false. Indices 3,
	/// 11 and 12 also show or hide their ammo counters as a side effect, so calling this method
	/// changes the UI and does not only read state.
	/// </summary>
	public virtual bool isUpgradePresent(int upgradeVar)
	{
		bool shipInfoVarBool = false;
		if (upgradeVar == 0)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).plasmaAPPresent;
		}
		else if (upgradeVar == 1)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).plasmaHEASPresent;
		}
		else if (upgradeVar == 2)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).plasmaSPPresent;
		}
		else if (upgradeVar == 3)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).missilesPresent;
			// The counter is hidden when the upgrade is absent. Its text is written only when it
			// is shown, and "#00" pads the count to two digits, so 7 becomes "07".
			this.dispTitanMissiles.SetActive(shipInfoVarBool);
			if (shipInfoVarBool)
			{
				(this.dispTitanMissiles.GetComponent(typeof(Text)) as Text).text = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).titanMissiles.ToString("#00");
			}
		}
		else if (upgradeVar == 4)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).radarRangePresent;
		}
		else if (upgradeVar == 5)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).antiMissiles;
		}
		else if (upgradeVar == 6)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).ArmorPresent;
		}
		else if (upgradeVar == 7)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).ablativeArmorPresent;
		}
		else if (upgradeVar == 8)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).coreUpgradePresent;
		}
		else if (upgradeVar == 9)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).shieldsPresent;
		}
		else if (upgradeVar == 10)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).stealthPresent;
		}
		else if (upgradeVar == 11)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).EMPPresent;
			this.dispEMPMissiles.SetActive(shipInfoVarBool);
			if (shipInfoVarBool)
			{
				(this.dispEMPMissiles.GetComponent(typeof(Text)) as Text).text = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).empMissiles.ToString("#00");
			}
		}
		else if (upgradeVar == 12)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).emergencyRepairsPresent;
			this.dispRepairPacks.SetActive(shipInfoVarBool);
			if (shipInfoVarBool)
			{
				(this.dispRepairPacks.GetComponent(typeof(Text)) as Text).text = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).repairPacks.ToString("#00");
			}
		}
		else if (upgradeVar == 13)
		{
			shipInfoVarBool = (this.currentFocusedShip.GetComponent(typeof(shipStats)) as shipStats).upgradedDronePresent;
			Debug.Log("Current Focused Ship for Upgraded Drone: " + this.currentFocusedShip);
		}
		return shipInfoVarBool;
	}
}
