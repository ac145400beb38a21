using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

/// <summary>
/// Upgrade screen for one ship. It shows the ship's stats, the matrix of installed upgrades, and a
/// focused upgrade the player can cycle through and buy. Campaign mode reads persistantSave and
/// MGR_GameS, and skirmish mode reads skirmishS and MGR_UI.
/// </summary>
[Serializable]
public class cUpgradeS : MonoBehaviour
{
    public GameObject MGR_Game;
    public GameObject MGR_UIO;
    public GameObject MGR_SaveGame;
    public GameObject MGR_ShipInformation;
    public GameObject Canvas_SingleMission;
    public GameObject Background;
    public GameObject dispFocusedShipType;
    public GameObject dispFocusedShipName;
    public GameObject[] dispFocusedShipPips;
    public GameObject dispFocusedShipDamage;
    public GameObject dispFocusedShipDamageBG;
    public GameObject[] dispFocusedShipSpecs;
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
    public Sprite[] spriteUpgrade;
    public eShipID focusedShip;
    public eShipType focusedShipType;
    public eUpgrade focusedUpgrade;
    public bool installStatus;
    public int installCost;
    public int pipSlotsMax;
    public eShipID curShip;
    public int curShipType;
    public int nextShip;
    public cUpgradeS()
    {
        // Defaults to five pips, but a value serialized on the component in the scene replaces
        // this.
        pipSlotsMax = 5;
    }
    public virtual void Start()
    {
        MGR_Game = GameObject.Find("MGR_Game_Test");
        MGR_UIO = GameObject.Find("MGR_UI");
        MGR_SaveGame = GameObject.Find("SaveGame");
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        Debug.Log(RuntimeServices.op_Addition("MGR_ShipInformation ", MGR_ShipInformation));
        // The background is shown only in campaign mode.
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
    public virtual void displayCPs()
    {
        // "#0" shows a zero balance as "0" rather than an empty string.
        int temp_0 = ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).getCPs();

        ((Text)dispAmountCPs.GetComponent(typeof(Text))).text = temp_0.ToString("#0");
    }
    public virtual void setFocusedShip(eShipID shipID)
    {
        // Finds the managers again, so these references are set even when this is called before
        // Start has run.
        MGR_SaveGame = GameObject.Find("SaveGame");
        MGR_Game = GameObject.Find("MGR_Game_Test");
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        // Everything drawn by displayCurrentInfo indexes by curShip, so it is assigned before that
        // call.
        curShip = shipID;
        Debug.Log(RuntimeServices.op_Addition("Curship retrieved: ", curShip));
        // shipType is indexed by ship ID, and curShipType keeps its value as an integer.
        curShipType = System.Convert.ToInt32(((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).shipType[System.Convert.ToInt32(curShip)]);
        Debug.Log(RuntimeServices.op_Addition("Found matching shiptype: ", curShipType));
        displayCurrentInfo();
    }
    public virtual void setFocusedShipType()
    {
    }
    /// <summary>
    /// Resizes the widget's Image to show slot out of slotMax and keeps its height unchanged.
    /// </summary>
    public virtual void displayStatSlots(float slot, float slotMax, GameObject widget)
    {
        bool getStats = true;
        float tempn;
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode == getStats)
        {
            // Width is the share of slotMax scaled to 200 units, and the int cast drops the
            // fraction. For example, hull 30 of 120 gives 50, and 50 of 120 gives 83. Outside
            // campaign mode the bar is always full at 200.
            tempn = ((slot / slotMax) * 200f);
        }
        else
        {
            tempn = 200;
        }
        int temp = ((int)tempn);
        ((Image)((Image)widget.GetComponent(typeof(Image)))).rectTransform.sizeDelta = new Vector2(temp, ((Image)((Image)widget.GetComponent(typeof(Image)))).rectTransform.sizeDelta.y);
    }
    /// <summary>
    /// Redraws every panel for curShip. curShip must be a valid index into every shipNames,
    /// persistantSave and skirmishS array used below.
    /// </summary>
    public virtual void displayCurrentInfo()
    {
        bool eqCheck = true;
        Debug.Log("Enter DisplayCurrentInfo");
        // Looked up again here so that displayStatInfo, which runs below without its own lookup,
        // reads the current shipNames object.
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        Debug.Log(RuntimeServices.op_Addition("ShipInfo: ", MGR_ShipInformation));
        shipNames shipInfo = (shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames));
        string temp_0 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).shipName[System.Convert.ToInt32(curShip)];

        ((Text)dispFocusedShipName.GetComponent(typeof(Text))).text = temp_0;
        Image temp_1 = (Image)dispFocusedShipType.GetComponent(typeof(Image));
        var temp_2 = shipInfo.shipSprite;

        temp_1.sprite = temp_2[System.Convert.ToInt32(curShip)];
        persistantSave temp_3 = (persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave));
        float temp_4 = temp_3.Phull[System.Convert.ToInt32(curShip)];
        shipNames temp_5 = (shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames));
        float temp_6 = temp_5.hullMax[System.Convert.ToInt32(curShip)];

        displayStatSlots(temp_4, temp_6, dispFocusedShipDamage);
        Text temp_7 = (Text)dispFocusedShipSpecs[0].GetComponent(typeof(Text));
        string temp_9 = shipInfo.shipTypeVerbose[System.Convert.ToInt32(curShip)];

        temp_7.text = temp_9;
        displayStatInfo();
        Text temp_10 = (Text)dispFocusedShipSpecs[4].GetComponent(typeof(Text));
        var temp_12 = shipInfo.numMainGuns;
        int temp_13 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
        int temp_11 = System.Convert.ToInt32(temp_12[temp_13]);
        var temp_15 = shipInfo.mainGunSize;
        int temp_16 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
        float temp_14 = temp_15[temp_16];

        // Reads, for example, "4 x 12.5 cm Main Guns", with the gun size rounded to one decimal.
        temp_10.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(temp_11.ToString("#0 x "), temp_14.ToString("#0.0 cm Main Guns")), "");
        // The second spec line shows the second and third gun groups together when the third group
        // has any guns. It shows only the second group when that group alone has guns, and it is
        // hidden when neither does.
        if (!(System.Convert.ToInt32(shipInfo.numMainGuns3[UnityBuiltins.parseInt(System.Convert.ToInt32(curShip))]) <= 0))
        {
            Text temp_17 = (Text)dispFocusedShipSpecs[5].GetComponent(typeof(Text));
            var temp_19 = shipInfo.numMainGuns2;
            int temp_20 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
            int temp_18 = System.Convert.ToInt32(temp_19[temp_20]);
            var temp_22 = shipInfo.mainGunSize2;
            int temp_23 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
            float temp_21 = temp_22[temp_23];
            var temp_25 = shipInfo.numMainGuns3;
            int temp_26 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
            int temp_24 = System.Convert.ToInt32(temp_25[temp_26]);
            var temp_28 = shipInfo.mainGunSize3;
            int temp_29 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
            float temp_27 = temp_28[temp_29];

            temp_17.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(temp_18.ToString("#0 x "), temp_21.ToString("#0.0 cm Guns  ")), temp_24.ToString("#0 x ")), temp_27.ToString("#0.0 cm Guns  ")), "");
            dispFocusedShipSpecs[5].SetActive(true);
        }
        else if (!(System.Convert.ToInt32(shipInfo.numMainGuns2[UnityBuiltins.parseInt(System.Convert.ToInt32(curShip))]) <= 0))
        {
            Text temp_30 = (Text)dispFocusedShipSpecs[5].GetComponent(typeof(Text));
            var temp_32 = shipInfo.numMainGuns2;
            int temp_33 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
            int temp_31 = System.Convert.ToInt32(temp_32[temp_33]);
            var temp_35 = shipInfo.mainGunSize2;
            int temp_36 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
            float temp_34 = temp_35[temp_36];

            temp_30.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(temp_31.ToString("#0 x "), temp_34.ToString("#0.0 cm Guns")), "");
            dispFocusedShipSpecs[5].SetActive(true);
        }
        else
        {
            dispFocusedShipSpecs[5].SetActive(false);
        }
        // Pips come from the saved XP level, so they are drawn only in campaign mode.
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode == eqCheck)
        {
            persistantSave temp_37 = (persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave));
            float nextLevel = System.Convert.ToSingle(temp_37.XPLevel[System.Convert.ToInt32(curShip)]);
            // Pip i is closed while i + 1 is at most XPLevel, so level 3 closes pips 0–2 and
            // leaves pips 3–4 open. dispFocusedShipPips needs at least pipSlotsMax entries.
            // Outside campaign mode the pips keep whatever sprites they had.
            for (int i = 0; i < pipSlotsMax; i++)
            {
                if (!((i + 1) > nextLevel))
                {
                    Image temp_38 = (Image)dispFocusedShipPips[i].GetComponent(typeof(Image));

                    temp_38.sprite = spritePipClosed;
                }
                else
                {
                    Image temp_39 = (Image)dispFocusedShipPips[i].GetComponent(typeof(Image));

                    temp_39.sprite = spritePipOpen;
                }
            }
        }
        Debug.Log("DisplayUpgradeMatrix");
        displayUpgradeMatrix();
        Debug.Log("focusedupgrade");
        // Every newly shown ship starts on the first upgrade.
        focusedUpgrade = eUpgrade.plasmaAPPresent;
        showFocusedUpgrade();
    }
    /// <summary>
    /// Builds the armour and speed text from base values plus installed upgrades. It runs again
    /// after each purchase so the change shows at once.
    /// </summary>
    public virtual void displayStatInfo()
    {
        bool eqCheck = true;
        shipNames shipInfo = (shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames));
        var temp_0 = shipInfo.armorAmount;
        int temp_1 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
        float armor = System.Convert.ToSingle(temp_0[temp_1]);
        var temp_2 = shipInfo.maxSpeed;
        int temp_3 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
        int speed = System.Convert.ToInt32(temp_2[temp_3]);
        // Campaign reads flags from persistantSave and skirmish reads them from skirmishS. In
        // both, every array is indexed by ship ID.
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode == eqCheck)
        {
            if (((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PArmorPresent[System.Convert.ToInt32(curShip)])
            {
                // Armor (+1) and ablative armor (+3) stack, so a 4.0 cm base with both shows "8.0
                // cm Armor".
                armor += 1;
            }
            if (((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PablativeArmorPresent[System.Convert.ToInt32(curShip)])
            {
                armor += 3;
            }
            if (((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PcoreUpgradePresent[System.Convert.ToInt32(curShip)])
            {
                // The core upgrade adds 10 percent before conversion to int, so 50 KPS shows as
                // 55.
                speed = UnityBuiltins.parseInt(1.1f * speed);
            }
        }
        else
        {
            if (((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PArmorPresent[System.Convert.ToInt32(curShip)])
            {
                armor += 1;
            }
            if (((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PablativeArmorPresent[System.Convert.ToInt32(curShip)])
            {
                armor += 3;
            }
            if (((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PcoreUpgradePresent[System.Convert.ToInt32(curShip)])
            {
                speed = UnityBuiltins.parseInt(1.1f * speed);
            }
        }
        // Spec slot 2 holds armour and slot 3 holds weight and speed. displayCurrentInfo fills
        // slots 0, 4 and 5.
        Text temp_4 = (Text)dispFocusedShipSpecs[2].GetComponent(typeof(Text));
        var temp_7 = shipInfo.weight;
        int temp_8 = UnityBuiltins.parseInt(System.Convert.ToInt32(curShip));
        var temp_6 = temp_7[temp_8];

        temp_4.text = armor.ToString("#0.0 cm Armor");
        Text temp_9 = (Text)dispFocusedShipSpecs[3].GetComponent(typeof(Text));
        string temp_10 = temp_6.ToString("Weight #0");
        // Reads, for example, "Weight 1200 MT     Speed 55 KPS".
        string temp_5 = (((("" + temp_10) + " MT     Speed ") + speed.ToString("#0 KPS")));

        temp_9.text = ("" + temp_5);
    }
    public virtual void displayUpgradeMatrix()
    {
        // Walks every eUpgrade value by its integer. dispUpgradeMatrix needs one entry per value
        // in the same order, and the 0–13 branches in isUpgradePresent must follow that order too.
        int nLength = System.Enum.GetValues(typeof(eUpgrade)).Length;
        for (int i = 0; i < nLength; i++)
        {
            // Besides returning the flag, isUpgradePresent shows or hides the Titan missile, EMP
            // missile and repair pack counters for upgrades 3, 11 and 12. This loop therefore also
            // refreshes those counters.
            bool isPres = isUpgradePresent(i);
            dispUpgradeMatrix[i].SetActive(isPres);
        }
    }
    public virtual bool isUpgradePresent(int upgradeVar)
    {
        bool getStats = true;
        bool isPresent = false;
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode == getStats)
        {
            // Integers 0–13 follow eUpgrade order, and any other value leaves isPresent false.
            // Campaign flags come from persistantSave on MGR_SaveGame and skirmish flags from
            // skirmishS on MGR_Game. Both sets of arrays are indexed by ship ID.
            int tempswitch_0 = upgradeVar;
            if (tempswitch_0 == 0)
            {
                var temp_0 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PplasmaAPPresent;
                isPresent = System.Convert.ToBoolean(temp_0[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 1)
            {
                var temp_1 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PplasmaHEASPresent;
                isPresent = System.Convert.ToBoolean(temp_1[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 2)
            {
                var temp_2 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PplasmaSPPresent;
                isPresent = System.Convert.ToBoolean(temp_2[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 3)
            {
                var temp_3 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PmissilesPresent;
                isPresent = System.Convert.ToBoolean(temp_3[System.Convert.ToInt32(curShip)]);
                dispTitanMissiles.SetActive(isPresent);
                Debug.Log(RuntimeServices.op_Addition("Titan Missiles Present: ", isPresent));
                if (isPresent == getStats)
                {
                    Text temp_4 = (Text)dispTitanMissiles.GetComponent(typeof(Text));
                    var temp_5 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).titanMissiles;

                    // "#00" pads to two digits, so 7 missiles show as "07".
                    temp_4.text = System.Convert.ToInt32(temp_5[System.Convert.ToInt32(curShip)]).ToString("#00");
                }
            }
            else if (tempswitch_0 == 4)
            {
                var temp_6 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PradarRangePresent;
                isPresent = System.Convert.ToBoolean(temp_6[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 5)
            {
                var temp_7 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PantiMissiles;
                isPresent = System.Convert.ToBoolean(temp_7[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 6)
            {
                var temp_8 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PArmorPresent;
                isPresent = System.Convert.ToBoolean(temp_8[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 7)
            {
                var temp_9 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PablativeArmorPresent;
                isPresent = System.Convert.ToBoolean(temp_9[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 8)
            {
                var temp_10 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PcoreUpgradePresent;
                isPresent = System.Convert.ToBoolean(temp_10[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 9)
            {
                var temp_11 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PshieldsPresent;
                isPresent = System.Convert.ToBoolean(temp_11[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 10)
            {
                var temp_12 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PstealthPresent;
                isPresent = System.Convert.ToBoolean(temp_12[System.Convert.ToInt32(curShip)]);
            }
            else if (tempswitch_0 == 11)
            {
                var temp_13 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PEMPPresent;
                isPresent = System.Convert.ToBoolean(temp_13[System.Convert.ToInt32(curShip)]);
                dispEMPMissiles.SetActive(isPresent);
                if (isPresent == getStats)
                {
                    Text temp_14 = (Text)dispEMPMissiles.GetComponent(typeof(Text));
                    var temp_15 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).empMissiles;

                    temp_14.text = System.Convert.ToInt32(temp_15[System.Convert.ToInt32(curShip)]).ToString("#00");
                }
            }
            else if (tempswitch_0 == 12)
            {
                var temp_16 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PemergencyRepairsPresent;
                isPresent = System.Convert.ToBoolean(temp_16[System.Convert.ToInt32(curShip)]);
                dispRepairPacks.SetActive(isPresent);
                if (isPresent == getStats)
                {
                    Text temp_17 = (Text)dispRepairPacks.GetComponent(typeof(Text));
                    var temp_18 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).repairPacks;

                    temp_17.text = System.Convert.ToInt32(temp_18[System.Convert.ToInt32(curShip)]).ToString("#00");
                }
            }
            else if (tempswitch_0 == 13)
            {
                var temp_19 = ((persistantSave)MGR_SaveGame.GetComponent(typeof(persistantSave))).PupgradedDronePresent;
                isPresent = System.Convert.ToBoolean(temp_19[System.Convert.ToInt32(curShip)]);
            }
        }
        else
        {
            int temp_20 = upgradeVar;
            if (temp_20 == 0)
            {
                var temp_21 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PplasmaAPPresent;
                isPresent = System.Convert.ToBoolean(temp_21[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 1)
            {
                var temp_22 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PplasmaHEASPresent;
                isPresent = System.Convert.ToBoolean(temp_22[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 2)
            {
                var temp_23 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PplasmaSPPresent;
                isPresent = System.Convert.ToBoolean(temp_23[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 3)
            {
                var temp_24 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PmissilesPresent;
                isPresent = System.Convert.ToBoolean(temp_24[System.Convert.ToInt32(curShip)]);
                dispTitanMissiles.SetActive(isPresent);
                if (isPresent == getStats)
                {
                    Text temp_25 = (Text)dispTitanMissiles.GetComponent(typeof(Text));
                    var temp_26 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).titanMissiles;

                    temp_25.text = System.Convert.ToInt32(temp_26[System.Convert.ToInt32(curShip)]).ToString("#00");
                }
            }
            else if (temp_20 == 4)
            {
                var temp_27 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PradarRangePresent;
                isPresent = System.Convert.ToBoolean(temp_27[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 5)
            {
                var temp_28 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PantiMissiles;
                isPresent = System.Convert.ToBoolean(temp_28[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 6)
            {
                var temp_29 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PArmorPresent;
                isPresent = System.Convert.ToBoolean(temp_29[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 7)
            {
                var temp_30 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PablativeArmorPresent;
                isPresent = System.Convert.ToBoolean(temp_30[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 8)
            {
                var temp_31 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PcoreUpgradePresent;
                isPresent = System.Convert.ToBoolean(temp_31[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 9)
            {
                var temp_32 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PshieldsPresent;
                isPresent = System.Convert.ToBoolean(temp_32[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 10)
            {
                var temp_33 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PstealthPresent;
                isPresent = System.Convert.ToBoolean(temp_33[System.Convert.ToInt32(curShip)]);
            }
            else if (temp_20 == 11)
            {
                var temp_34 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PEMPPresent;
                isPresent = System.Convert.ToBoolean(temp_34[System.Convert.ToInt32(curShip)]);
                dispEMPMissiles.SetActive(isPresent);
                if (isPresent == getStats)
                {
                    Text temp_35 = (Text)dispEMPMissiles.GetComponent(typeof(Text));
                    var temp_36 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).empMissiles;

                    temp_35.text = System.Convert.ToInt32(temp_36[System.Convert.ToInt32(curShip)]).ToString("#00");
                }
            }
            else if (temp_20 == 12)
            {
                var temp_37 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PemergencyRepairsPresent;
                isPresent = System.Convert.ToBoolean(temp_37[System.Convert.ToInt32(curShip)]);
                dispRepairPacks.SetActive(isPresent);
                if (isPresent == getStats)
                {
                    Text temp_38 = (Text)dispRepairPacks.GetComponent(typeof(Text));
                    var temp_39 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).repairPacks;

                    temp_38.text = System.Convert.ToInt32(temp_39[System.Convert.ToInt32(curShip)]).ToString("#00");
                }
            }
            else if (temp_20 == 13)
            {
                var temp_40 = ((skirmishS)MGR_Game.GetComponent(typeof(skirmishS))).PupgradedDronePresent;
                isPresent = System.Convert.ToBoolean(temp_40[System.Convert.ToInt32(curShip)]);
            }
        }
        return isPresent;
    }
    public virtual void focusNextUpgrade(bool reverse)
    {
        bool eqCheck = true;
        if (reverse == false)
        {
            // The enum arithmetic relies on eUpgrade values being consecutive from plasmaAPPresent
            // to upgradedDronePresent. Stepping past either end wraps to the other, so forward
            // from upgradedDronePresent lands on plasmaAPPresent and back from plasmaAPPresent
            // lands on upgradedDronePresent.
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
        if (checkCanHaveFocusedUpgrade() == eqCheck)
        {
            showFocusedUpgrade();
        }
        else
        {
            // Keeps stepping in the same direction until checkCanHaveFocusedUpgrade accepts the
            // upgrade, skipping ones this ship cannot take. This recurses rather than loops, so at
            // least one of the fourteen upgrades must be allowed for curShip or the calls never
            // stop.
            focusNextUpgrade(reverse);
        }
    }
    /// <summary>
    /// Several upgrades share one permission flag. The three plasma upgrades all use canHavePlasma,
    /// and armor and ablative armor both use canHaveArmor. A value outside eUpgrade returns false.
    /// </summary>
    public virtual bool checkCanHaveFocusedUpgrade()
    {
        eUpgrade tempswitch_0 = focusedUpgrade;
        bool canHaveUpgrade = false;
        if (tempswitch_0 == eUpgrade.plasmaAPPresent)
        {
            var temp_0 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHavePlasma;
            canHaveUpgrade = System.Convert.ToBoolean(temp_0[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.plasmaHEASPresent)
        {
            var temp_1 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHavePlasma;
            canHaveUpgrade = System.Convert.ToBoolean(temp_1[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.plasmaSPPresent)
        {
            var temp_2 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHavePlasma;
            canHaveUpgrade = System.Convert.ToBoolean(temp_2[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.missilesPresent)
        {
            var temp_3 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveMissiles;
            canHaveUpgrade = System.Convert.ToBoolean(temp_3[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.radarRangePresent)
        {
            var temp_4 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveMissiles;
            canHaveUpgrade = System.Convert.ToBoolean(temp_4[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.antiMissiles)
        {
            var temp_5 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveAntiMissiles;
            canHaveUpgrade = System.Convert.ToBoolean(temp_5[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.ArmorPresent)
        {
            var temp_6 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveArmor;
            canHaveUpgrade = System.Convert.ToBoolean(temp_6[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.ablativeArmorPresent)
        {
            var temp_7 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveArmor;
            canHaveUpgrade = System.Convert.ToBoolean(temp_7[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.coreUpgradePresent)
        {
            var temp_8 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canUpgradeEngines;
            canHaveUpgrade = System.Convert.ToBoolean(temp_8[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.shieldsPresent)
        {
            var temp_9 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveShields;
            canHaveUpgrade = System.Convert.ToBoolean(temp_9[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.stealthPresent)
        {
            var temp_10 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveStealth;
            canHaveUpgrade = System.Convert.ToBoolean(temp_10[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.EMPPresent)
        {
            var temp_11 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveEMP;
            canHaveUpgrade = System.Convert.ToBoolean(temp_11[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.emergencyRepairsPresent)
        {
            var temp_12 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveRepairs;
            canHaveUpgrade = System.Convert.ToBoolean(temp_12[System.Convert.ToInt32(curShip)]);
        }
        else if (tempswitch_0 == eUpgrade.upgradedDronePresent)
        {
            var temp_13 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).canHaveUpgradedDrone;
            canHaveUpgrade = System.Convert.ToBoolean(temp_13[System.Convert.ToInt32(curShip)]);
        }
        return canHaveUpgrade;
    }
    public virtual void showFocusedUpgrade()
    {
        bool errorCheck = true;
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        Image temp_0 = (Image)dispFocusedUpgrade.GetComponent(typeof(Image));
        // spriteUpgrade, upgradeText, upgradeTextDesc and upgradeCosts are all indexed by the
        // eUpgrade value. Each needs an entry for every value, in enum order.
        temp_0.sprite = spriteUpgrade[System.Convert.ToInt32(focusedUpgrade)];
        Debug.Log(RuntimeServices.op_Addition("Focused Upgrade", focusedUpgrade));
        Text temp_1 = (Text)dispFocusedUpgradeName.GetComponent(typeof(Text));
        var temp_2 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeText;

        temp_1.text = temp_2[System.Convert.ToInt32(focusedUpgrade)];
        Text temp_3 = (Text)dispFocusedUpgradeSpecs[0].GetComponent(typeof(Text));
        var temp_4 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeTextDesc;

        temp_3.text = temp_4[System.Convert.ToInt32(focusedUpgrade)];
        // Calling isUpgradePresent here also refreshes the ammo counter for the missile, EMP and
        // repair upgrades.
        bool isPresent = isUpgradePresent(System.Convert.ToInt32(focusedUpgrade));
        if (isPresent == errorCheck)
        {
            Text temp_5 = (Text)dispInstallStatus.GetComponent(typeof(Text));

            temp_5.text = "Installed";
        }
        else
        {
            Text temp_6 = (Text)dispInstallStatus.GetComponent(typeof(Text));

            temp_6.text = "Purchase";
        }
        Text temp_7 = (Text)dispInstallCost.GetComponent(typeof(Text));
        var temp_9 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts;
        int temp_8 = System.Convert.ToInt32(temp_9[System.Convert.ToInt32(focusedUpgrade)]);

        // Shows "Cost 250 CPs" for a cost of 250, whether or not the upgrade is already installed.
        temp_7.text = "Cost " + temp_8 + " CPs";
    }
    /// <summary>
    /// Offers a confirmation only when the upgrade is absent and its cost is at most the current
    /// balance, so a cost equal to the balance is accepted. When CPs fall short, campaign offers
    /// GoToCPs only if allowInAppPurchase is set, while skirmish always offers AddCPs.
    /// </summary>
    public virtual void purchaseAreYouSure()
    {
        bool errorCheck = true;
        bool isPresent = isUpgradePresent(System.Convert.ToInt32(focusedUpgrade));
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        // An already installed upgrade gets a single dismiss popup and no cost check.
        if (isPresent == errorCheck)
        {
            ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(1, "UPGRADE ALREADY PRESENT", "OK", "OK", eFunc.Dismiss);
        }
        else
        {
            int CPsAvaliable;
            if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode == errorCheck)
            {
                // Campaign balance is MGR_GameS.commandPts and skirmish balance is
                // MGR_UI.skirmishCPs, the same fields purchaseUpgrade deducts from.
                CPsAvaliable = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts;
            }
            else
            {
                CPsAvaliable = ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).skirmishCPs;
            }
            if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode == errorCheck)
            {
                var temp_0 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts;
                int temp_1 = System.Convert.ToInt32(temp_0[System.Convert.ToInt32(focusedUpgrade)]);
                if (temp_1 <= CPsAvaliable)
                {
                    var temp_2 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts;
                    int temp_3 = System.Convert.ToInt32(temp_2[System.Convert.ToInt32(focusedUpgrade)]);

                    ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(2, "PURCHASE THIS UPGRADE FOR " + temp_3 + " CPS?", "YES", "NO", eFunc.Purchase);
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
                var temp_4 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts;
                int temp_5 = System.Convert.ToInt32(temp_4[System.Convert.ToInt32(focusedUpgrade)]);
                if (temp_5 <= CPsAvaliable)
                {
                    var temp_6 = ((shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames))).upgradeCosts;
                    int temp_7 = System.Convert.ToInt32(temp_6[System.Convert.ToInt32(focusedUpgrade)]);

                    ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(2, "PURCHASE THIS UPGRADE FOR " + temp_7 + " CPS?", "YES", "NO", eFunc.Purchase);
                }
                else
                {
                    ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).invokePopup(2, "INADEQUATE CPS FOR THIS PURCHASE", "OK", "ADD 10000 CPs", eFunc.AddCPs);
                }
            }
        }
    }
    /// <summary>
    /// Deducts the cost and grants the upgrade without rechecking funds or whether it is already
    /// installed. Those checks are made in purchaseAreYouSure before it offers the Purchase popup.
    /// Campaign spends MGR_GameS.commandPts and skirmish spends MGR_UI.skirmishCPs.
    /// </summary>
    public virtual void purchaseUpgrade()
    {
        bool errorCheck = true;
        MGR_ShipInformation = GameObject.Find("MGR_shipInformation");
        if (((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).campaignMode == errorCheck)
        {
            MGR_GameS temp_6 = (MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS));
            int temp_7 = temp_6.commandPts;
            shipNames temp_8 = (shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames));
            var temp_9 = temp_8.upgradeCosts;
            int temp_10 = System.Convert.ToInt32(temp_9[System.Convert.ToInt32(focusedUpgrade)]);

            ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts = temp_7 - temp_10;
            ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).acquireUpgrade(System.Convert.ToInt32(curShip), System.Convert.ToInt32(focusedUpgrade), true);
            // Redraws everything that depends on the balance or the upgrade flags, after
            // acquireUpgrade has run.
            displayCPs();
            displayStatInfo();
            showFocusedUpgrade();
            displayUpgradeMatrix();
        }
        else
        {
            MGR_UI temp_16 = (MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI));
            int temp_17 = temp_16.skirmishCPs;
            shipNames temp_18 = (shipNames)MGR_ShipInformation.GetComponent(typeof(shipNames));
            var temp_19 = temp_18.upgradeCosts;
            int temp_20 = System.Convert.ToInt32(temp_19[System.Convert.ToInt32(focusedUpgrade)]);

            ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).skirmishCPs = temp_17 - temp_20;
            ((MGR_UI)MGR_UIO.GetComponent(typeof(MGR_UI))).acquireUpgrade(System.Convert.ToInt32(curShip), System.Convert.ToInt32(focusedUpgrade), false);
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
