/*
 * Drives the ship upgrade screen. For the ship index in curShip it fills in the name, sprite, hull
 * bar, armor, speed, gun lines and XP pips, marks which upgrades are installed, and lets the
 * player step through the upgrades and buy one. Every installed-upgrade check reads one of two
 * stores, chosen by MGR_UI.campaignMode: persistantSave on MGR_SaveGame in campaign mode, or
 * skirmishS on MGR_Game otherwise, while names, costs and allowed upgrades come from shipNames.
 * setFocusedShip must run first because curShip indexes every per-ship array; it leads into
 * displayCurrentInfo, which calls displayStatInfo, displayUpgradeMatrix and showFocusedUpgrade.
 * Buying takes two calls: purchaseAreYouSure checks the balance and opens a popup, and
 * purchaseUpgrade deducts the cost, records the upgrade through MGR_UI and redraws the panels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class cUpgradeS : MonoBehaviour
{
    /// <summary>
    /// Manager objects are found by name in Start and again in several methods. GameObject.Find
    /// returns null when no active object has that name, so every later GetComponent cast depends
    /// on those names existing in the scene.
    /// </summary>
    public GameObject MGR_Game;
    public GameObject MGR_UIO;
    public GameObject MGR_SaveGame;
    public GameObject MGR_ShipInformation;
    public GameObject Canvas_SingleMission;
    public GameObject Background;
    public GameObject dispFocusedShipType;
    public GameObject dispFocusedShipName;
    /// <summary>
    /// One pip image per XP level. displayCurrentInfo indexes it from 0 to pipSlotsMax - 1, so it
    /// needs at least pipSlotsMax entries.
    /// </summary>
    public GameObject[] dispFocusedShipPips;
    public GameObject dispFocusedShipDamage;
    public GameObject dispFocusedShipDamageBG;
    /// <summary>
    /// Spec text slots as written here: 0 ship type, 2 armor, 3 weight and speed, 4 main guns, 5
    /// second and third gun groups.
    /// </summary>
    public GameObject[] dispFocusedShipSpecs;
    /// <summary>
    /// One object per eUpgrade value, shown or hidden by displayUpgradeMatrix, so it must be at
    /// least as long as that enum.
    /// </summary>
    public GameObject[] dispUpgradeMatrix;
    public GameObject dispFocusedUpgrade;
    public GameObject dispFocusedUpgradeName;
    public GameObject[] dispFocusedUpgradeSpecs;
    public GameObject dispAmountCPs;
    public GameObject dispInstallStatus;
    public GameObject dispInstallCost;
    public GameObject dispTitanMissiles;
    public GameObject dispEMPMissiles;
    public GameObject dispRepairPacks;
    public Sprite spritePipClosed;
    public Sprite spritePipOpen;
    /// <summary>
    /// Indexed by the integer value of focusedUpgrade in showFocusedUpgrade, so its order has to
    /// follow eUpgrade.
    /// </summary>
    public Sprite[] spriteUpgrade;
    public eShipID focusedShip;
    public eShipType focusedShipType;
    /// <summary>
    /// Upgrade shown in the detail panel. Its integer value is also the code passed to
    /// isUpgradePresent and the index into the shipNames upgrade arrays and spriteUpgrade.
    /// </summary>
    public eUpgrade focusedUpgrade;
    public bool installStatus;
    public int installCost;
    public int pipSlotsMax;
    /// <summary>
    /// Index of the ship on screen; it selects the entry in every per-ship array of shipNames,
    /// persistantSave and skirmishS.
    /// </summary>
    public eShipID curShip;
    public int curShipType;
    public int nextShip;
    public cUpgradeS()
    {
        // Default pip count; Unity replaces it with the serialized inspector value when one is
        // saved.
        pipSlotsMax = 5;
    }
    public virtual void Start()
    {
        MGR_Game = GameObject.Find("MGR_Game_Test");
        MGR_UIO = GameObject.Find("MGR_UI");
        MGR_SaveGame = GameObject.Find("SaveGame");
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        Debug.Log("MGR_ShipInformation " + MGR_ShipInformation);
        // The backdrop is shown only in campaign mode and hidden in skirmish.
        if (!((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode)
        {
            Background.SetActive(false);
        }
        else
        {
            Background.SetActive(true);
        }
        displayCPs();
    }
    /// <summary>
    /// Reads the balance from MGR_UI.getCPs in either mode and prints it with the "#0" format, so
    /// at least one digit always appears.
    /// </summary>
    public virtual void displayCPs()
    {
        ((Text)dispAmountCPs.GetComponent(typeof(Text))).text = ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).getCPs().ToString("#0");
    }
    public virtual void setFocusedShip(eShipID shipID)
    {
        MGR_SaveGame = GameObject.Find("SaveGame");
        MGR_Game = GameObject.Find("MGR_Game_Test");
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        curShip = shipID;
        Debug.Log("Curship retrieved: " + curShip);
        // Looks up the ship type with the same index used for every other per-ship array.
        curShipType = (int)((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).shipType[(int)curShip];
        Debug.Log("Found matching shiptype: " + curShipType);
        displayCurrentInfo();
    }
    public virtual void setFocusedShipType()
    {
    }
    /// <summary>
    /// Sizes a bar by ratio against a full width of 200: a hull of 30 out of 60 gives a width of
    /// 100. In skirmish mode the bar is drawn full. The width is truncated to an int, and only x
    /// changes, so the bar keeps its height.
    /// </summary>
    public virtual void displayStatSlots(float slot, float slotMax, GameObject widget)
    {
        float width;
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode)
        {
            width = slot / slotMax * 200f;
        }
        else
        {
            width = 200;
        }
        ((Image)widget.GetComponent(typeof(Image))).rectTransform.sizeDelta = new Vector2((int)width, ((Image)widget.GetComponent(typeof(Image))).rectTransform.sizeDelta.y);
    }
    public virtual void displayCurrentInfo()
    {
        Debug.Log("Enter DisplayCurrentInfo");
        // Looked up again on every call, so shipNames comes from the object that exists at that
        // moment.
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        Debug.Log("ShipInfo: " + MGR_ShipInformation);
        shipNames shipInfo = (shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames));
        ((Text)dispFocusedShipName.GetComponent(typeof(Text))).text = shipInfo.shipName[(int)curShip];
        ((Image)dispFocusedShipType.GetComponent(typeof(Image))).sprite = shipInfo.shipSprite[(int)curShip];
        // The hull value comes from persistantSave even outside campaign mode, but
        // displayStatSlots ignores the ratio there.
        displayStatSlots(((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).Phull[(int)curShip], shipInfo.hullMax[(int)curShip], dispFocusedShipDamage);
        ((Text)dispFocusedShipSpecs[0].GetComponent(typeof(Text))).text = shipInfo.shipTypeVerbose[(int)curShip];
        // The armor and speed lines come from displayStatInfo, which purchaseUpgrade also calls on
        // its own after a purchase.
        displayStatInfo();
        ((Text)dispFocusedShipSpecs[4].GetComponent(typeof(Text))).text = System.Convert.ToInt32(shipInfo.numMainGuns[(int)curShip]).ToString("#0 x ") + shipInfo.mainGunSize[(int)curShip].ToString("#0.0 cm Main Guns");
        if (System.Convert.ToInt32(shipInfo.numMainGuns3[(int)curShip]) > 0)
        {
            ((Text)dispFocusedShipSpecs[5].GetComponent(typeof(Text))).text = System.Convert.ToInt32(shipInfo.numMainGuns2[(int)curShip]).ToString("#0 x ") + shipInfo.mainGunSize2[(int)curShip].ToString("#0.0 cm Guns  ") + System.Convert.ToInt32(shipInfo.numMainGuns3[(int)curShip]).ToString("#0 x ") + shipInfo.mainGunSize3[(int)curShip].ToString("#0.0 cm Guns  ");
            dispFocusedShipSpecs[5].SetActive(true);
        }
        else if (System.Convert.ToInt32(shipInfo.numMainGuns2[(int)curShip]) > 0)
        {
            ((Text)dispFocusedShipSpecs[5].GetComponent(typeof(Text))).text = System.Convert.ToInt32(shipInfo.numMainGuns2[(int)curShip]).ToString("#0 x ") + shipInfo.mainGunSize2[(int)curShip].ToString("#0.0 cm Guns");
            dispFocusedShipSpecs[5].SetActive(true);
        }
        else
        {
            dispFocusedShipSpecs[5].SetActive(false);
        }
        // Pips are set only in campaign mode; in skirmish they keep whatever sprites they already
        // had. Pip i is closed when i + 1 <= level, so level 3 with 5 pips closes pips 0 to 2 and
        // leaves 3 and 4 open; a level of 2.5 closes two.
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode)
        {
            float nextLevel = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).XPLevel[(int)curShip];
            for (int i = 0; i < pipSlotsMax; i++)
            {
                if (i + 1 <= nextLevel)
                {
                    ((Image)dispFocusedShipPips[i].GetComponent(typeof(Image))).sprite = spritePipClosed;
                }
                else
                {
                    ((Image)dispFocusedShipPips[i].GetComponent(typeof(Image))).sprite = spritePipOpen;
                }
            }
        }
        Debug.Log("DisplayUpgradeMatrix");
        displayUpgradeMatrix();
        Debug.Log("focusedupgrade");
        // Every newly focused ship starts on the first upgrade. This reset does not call
        // checkCanHaveFocusedUpgrade, so that upgrade is shown even when the ship can't take it;
        // only focusNextUpgrade skips disallowed ones.
        focusedUpgrade = eUpgrade.plasmaAPPresent;
        showFocusedUpgrade();
    }
    /// <summary>
    /// Starts from the base armor and speed in shipNames and adds the installed upgrades from the
    /// current mode's store: armor +1, ablative armor +3, and the core upgrade multiplies speed by
    /// 1.1. For example, base armor 2 with both armor upgrades prints "6.0 cm Armor", and speed 20
    /// with the core becomes 22 through parseInt.
    /// </summary>
    public virtual void displayStatInfo()
    {
        shipNames shipInfo = (shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames));
        float armor = shipInfo.armorAmount[(int)curShip];
        int speed = shipInfo.maxSpeed[(int)curShip];
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode)
        {
            if (((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PArmorPresent[(int)curShip])
            {
                armor += 1;
            }
            if (((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PablativeArmorPresent[(int)curShip])
            {
                armor += 3;
            }
            if (((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PcoreUpgradePresent[(int)curShip])
            {
                speed = UnityBuiltins.parseInt(1.1f * speed);
            }
        }
        else
        {
            if (((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PArmorPresent[(int)curShip])
            {
                armor += 1;
            }
            if (((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PablativeArmorPresent[(int)curShip])
            {
                armor += 3;
            }
            if (((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PcoreUpgradePresent[(int)curShip])
            {
                speed = UnityBuiltins.parseInt(1.1f * speed);
            }
        }
        ((Text)dispFocusedShipSpecs[2].GetComponent(typeof(Text))).text = armor.ToString("#0.0 cm Armor");
        ((Text)dispFocusedShipSpecs[3].GetComponent(typeof(Text))).text = shipInfo.weight[(int)curShip].ToString("Weight #0") + " MT     Speed " + speed.ToString("#0 KPS");
    }
    /// <summary>
    /// Walks every eUpgrade position and toggles the matching matrix slot. The loop index is passed
    /// to isUpgradePresent, so enum positions 0–13 must line up with that method's codes. Each pass
    /// also refreshes the missile, EMP and repair counters as a side effect.
    /// </summary>
    public virtual void displayUpgradeMatrix()
    {
        int nLength = System.Enum.GetValues(typeof(eUpgrade)).Length;
        for (int i = 0; i < nLength; i++)
        {
            bool isPres = isUpgradePresent(i);
            dispUpgradeMatrix[i].SetActive(isPres);
        }
    }
    /// <summary>
    /// Maps upgrade codes 0–13 to the matching per-ship flag in the current mode's store; any other
    /// code returns false. Codes 3, 11 and 12 also show or hide their ammo counter and, when the
    /// upgrade is installed, write the count with two digits, so 7 missiles show as "07".
    /// </summary>
    public virtual bool isUpgradePresent(int upgradeVar)
    {
        bool isPresent = false;
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode)
        {
            if (upgradeVar == 0)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PplasmaAPPresent[(int)curShip];
            }
            else if (upgradeVar == 1)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PplasmaHEASPresent[(int)curShip];
            }
            else if (upgradeVar == 2)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PplasmaSPPresent[(int)curShip];
            }
            else if (upgradeVar == 3)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PmissilesPresent[(int)curShip];
                // Visibility follows the flag, so a counter left over from a previously viewed
                // ship is hidden when this ship lacks the upgrade.
                dispTitanMissiles.SetActive(isPresent);
                Debug.Log("Titan Missiles Present: " + isPresent);
                if (isPresent)
                {
                    ((Text)dispTitanMissiles.GetComponent(typeof(Text))).text = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).titanMissiles[(int)curShip].ToString("#00");
                }
            }
            else if (upgradeVar == 4)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PradarRangePresent[(int)curShip];
            }
            else if (upgradeVar == 5)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PantiMissiles[(int)curShip];
            }
            else if (upgradeVar == 6)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PArmorPresent[(int)curShip];
            }
            else if (upgradeVar == 7)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PablativeArmorPresent[(int)curShip];
            }
            else if (upgradeVar == 8)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PcoreUpgradePresent[(int)curShip];
            }
            else if (upgradeVar == 9)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PshieldsPresent[(int)curShip];
            }
            else if (upgradeVar == 10)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PstealthPresent[(int)curShip];
            }
            else if (upgradeVar == 11)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PEMPPresent[(int)curShip];
                dispEMPMissiles.SetActive(isPresent);
                if (isPresent)
                {
                    ((Text)dispEMPMissiles.GetComponent(typeof(Text))).text = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).empMissiles[(int)curShip].ToString("#00");
                }
            }
            else if (upgradeVar == 12)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PemergencyRepairsPresent[(int)curShip];
                dispRepairPacks.SetActive(isPresent);
                if (isPresent)
                {
                    ((Text)dispRepairPacks.GetComponent(typeof(Text))).text = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).repairPacks[(int)curShip].ToString("#00");
                }
            }
            else if (upgradeVar == 13)
            {
                isPresent = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PupgradedDronePresent[(int)curShip];
            }
        }
        else
        {
            // The skirmish branch mirrors the campaign branch code for code, but reads skirmishS
            // on MGR_Game.
            if (upgradeVar == 0)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PplasmaAPPresent[(int)curShip];
            }
            else if (upgradeVar == 1)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PplasmaHEASPresent[(int)curShip];
            }
            else if (upgradeVar == 2)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PplasmaSPPresent[(int)curShip];
            }
            else if (upgradeVar == 3)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PmissilesPresent[(int)curShip];
                dispTitanMissiles.SetActive(isPresent);
                if (isPresent)
                {
                    ((Text)dispTitanMissiles.GetComponent(typeof(Text))).text = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).titanMissiles[(int)curShip].ToString("#00");
                }
            }
            else if (upgradeVar == 4)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PradarRangePresent[(int)curShip];
            }
            else if (upgradeVar == 5)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PantiMissiles[(int)curShip];
            }
            else if (upgradeVar == 6)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PArmorPresent[(int)curShip];
            }
            else if (upgradeVar == 7)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PablativeArmorPresent[(int)curShip];
            }
            else if (upgradeVar == 8)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PcoreUpgradePresent[(int)curShip];
            }
            else if (upgradeVar == 9)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PshieldsPresent[(int)curShip];
            }
            else if (upgradeVar == 10)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PstealthPresent[(int)curShip];
            }
            else if (upgradeVar == 11)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PEMPPresent[(int)curShip];
                dispEMPMissiles.SetActive(isPresent);
                if (isPresent)
                {
                    ((Text)dispEMPMissiles.GetComponent(typeof(Text))).text = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).empMissiles[(int)curShip].ToString("#00");
                }
            }
            else if (upgradeVar == 12)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PemergencyRepairsPresent[(int)curShip];
                dispRepairPacks.SetActive(isPresent);
                if (isPresent)
                {
                    ((Text)dispRepairPacks.GetComponent(typeof(Text))).text = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).repairPacks[(int)curShip].ToString("#00");
                }
            }
            else if (upgradeVar == 13)
            {
                isPresent = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PupgradedDronePresent[(int)curShip];
            }
        }
        return isPresent;
    }
    /// <summary>
    /// Moves focusedUpgrade one step forward or back, wrapping between upgradedDronePresent and
    /// plasmaAPPresent. It then recurses in the same direction until checkCanHaveFocusedUpgrade
    /// accepts an upgrade. showFocusedUpgrade runs only once, for the upgrade finally accepted.
    /// </summary>
    public virtual void focusNextUpgrade(bool reverse)
    {
        if (reverse == false)
        {
            // Enum arithmetic steps to the next underlying value; the bound check wraps it back
            // into range, so stepping forward from upgradedDronePresent lands on plasmaAPPresent.
            focusedUpgrade = ((eUpgrade)(focusedUpgrade + 1));
            if (focusedUpgrade > eUpgrade.upgradedDronePresent)
            {
                focusedUpgrade = eUpgrade.plasmaAPPresent;
            }
        }
        else
        {
            focusedUpgrade = ((eUpgrade)(focusedUpgrade - 1));
            if (focusedUpgrade < eUpgrade.plasmaAPPresent)
            {
                focusedUpgrade = eUpgrade.upgradedDronePresent;
            }
        }
        if (checkCanHaveFocusedUpgrade())
        {
            showFocusedUpgrade();
        }
        else
        {
            focusNextUpgrade(reverse);
        }
    }
    /// <summary>
    /// Reads the ship's permission flags from shipNames, the same in both modes. Several upgrades
    /// share one flag: all three plasma types use canHavePlasma, missiles and radar range both use
    /// canHaveMissiles, and both armor types use canHaveArmor. A value that matches no branch
    /// leaves the result false.
    /// </summary>
    public virtual bool checkCanHaveFocusedUpgrade()
    {
        bool canHaveUpgrade = false;
        if (focusedUpgrade == eUpgrade.plasmaAPPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHavePlasma[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.plasmaHEASPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHavePlasma[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.plasmaSPPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHavePlasma[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.missilesPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveMissiles[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.radarRangePresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveMissiles[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.antiMissiles)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveAntiMissiles[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.ArmorPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveArmor[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.ablativeArmorPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveArmor[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.coreUpgradePresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canUpgradeEngines[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.shieldsPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveShields[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.stealthPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveStealth[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.EMPPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveEMP[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.emergencyRepairsPresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveRepairs[(int)curShip];
        }
        else if (focusedUpgrade == eUpgrade.upgradedDronePresent)
        {
            canHaveUpgrade = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveUpgradedDrone[(int)curShip];
        }
        return canHaveUpgrade;
    }
    /// <summary>
    /// Fills the detail panel for focusedUpgrade: sprite, name and description by its integer
    /// value, then "Installed" or "Purchase" from isUpgradePresent, then the price from
    /// upgradeCosts, such as "Cost 500 CPs".
    /// </summary>
    public virtual void showFocusedUpgrade()
    {
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        ((Image)dispFocusedUpgrade.GetComponent(typeof(Image))).sprite = spriteUpgrade[(int)focusedUpgrade];
        Debug.Log("Focused Upgrade" + focusedUpgrade);
        ((Text)dispFocusedUpgradeName.GetComponent(typeof(Text))).text = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeText[(int)focusedUpgrade];
        ((Text)dispFocusedUpgradeSpecs[0].GetComponent(typeof(Text))).text = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeTextDesc[(int)focusedUpgrade];
        // Also refreshes the ammo counter when the focused upgrade is one of the counted ones.
        bool isPresent = isUpgradePresent((int)focusedUpgrade);
        if (isPresent)
        {
            ((Text)dispInstallStatus.GetComponent(typeof(Text))).text = "Installed";
        }
        else
        {
            ((Text)dispInstallStatus.GetComponent(typeof(Text))).text = "Purchase";
        }
        ((Text)dispInstallCost.GetComponent(typeof(Text))).text = "Cost " + ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts[(int)focusedUpgrade] + " CPs";
    }
    /// <summary>
    /// First step of a purchase: it opens a popup and buys nothing. An upgrade that is already
    /// installed gets a one-button notice.
    /// </summary>
    public virtual void purchaseAreYouSure()
    {
        bool isPresent = isUpgradePresent((int)focusedUpgrade);
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        if (isPresent)
        {
            ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(1, "UPGRADE ALREADY PRESENT", "OK", "OK", eFunc.Dismiss);
        }
        else
        {
            int CPsAvaliable;
            // The balance comes from MGR_GameS.commandPts in campaign mode and from
            // MGR_UI.skirmishCPs in skirmish. A cost at or below the balance opens a YES/NO popup
            // bound to eFunc.Purchase, so a cost of 500 passes with 500 CPs and fails with 499.
            if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode)
            {
                CPsAvaliable = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts;
            }
            else
            {
                CPsAvaliable = ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).skirmishCPs;
            }
            if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode)
            {
                if (((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts[(int)focusedUpgrade] <= CPsAvaliable)
                {
                    ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(2, "PURCHASE THIS UPGRADE FOR " + ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts[(int)focusedUpgrade] + " CPS?", "YES", "NO", eFunc.Purchase);
                }
                else if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).allowInAppPurchase)
                {
                    ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(2, "INADEQUATE CPS FOR THIS PURCHASE", "OK", "GO PURCHASE CPS", eFunc.GoToCPs);
                }
                else
                {
                    ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(1, "INADEQUATE CPS FOR THIS PURCHASE", "OK", " ", eFunc.Dismiss);
                }
            }
            else
            {
                // Skirmish uses the same comparison, but a shortfall offers a button bound to
                // eFunc.AddCPs instead of a shop.
                if (((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts[(int)focusedUpgrade] <= CPsAvaliable)
                {
                    ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(2, "PURCHASE THIS UPGRADE FOR " + ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts[(int)focusedUpgrade] + " CPS?", "YES", "NO", eFunc.Purchase);
                }
                else
                {
                    ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(2, "INADEQUATE CPS FOR THIS PURCHASE", "OK", "ADD 10000 CPs", eFunc.AddCPs);
                }
            }
        }
    }
    /// <summary>
    /// Deducts the cost from the current mode's balance without checking it again, so it depends on
    /// purchaseAreYouSure having passed. It then records the upgrade for curShip through
    /// MGR_UI.acquireUpgrade, whose last argument is true for campaign and false for skirmish.
    /// </summary>
    public virtual void purchaseUpgrade()
    {
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode)
        {
            ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts -= ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts[(int)focusedUpgrade];
            ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).acquireUpgrade((int)curShip, (int)focusedUpgrade, true);
            // The redraws come after acquireUpgrade, so the balance, stats, detail panel and
            // matrix all read the stores as they stand after that call.
            displayCPs();
            displayStatInfo();
            showFocusedUpgrade();
            displayUpgradeMatrix();
        }
        else
        {
            ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).skirmishCPs -= ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts[(int)focusedUpgrade];
            ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).acquireUpgrade((int)curShip, (int)focusedUpgrade, false);
            displayCPs();
            Debug.Log("Display Skirmish Stats");
            displayStatInfo();
            Debug.Log("Display Focused Upgrade");
            showFocusedUpgrade();
            Debug.Log("Display Upgrade Matrix");
            displayUpgradeMatrix();
            ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).canShowRemoveUpgradesPopup = true;
        }
    }
}
