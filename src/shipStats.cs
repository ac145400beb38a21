/*
 * Holds one ship's combat stats, fitted equipment, consumable stocks and delivery and repair
 * timers, and applies damage, repair, destruction and retreat to them. Start looks up the manager
 * objects by name and applies the armor, core and XP modifiers. damageShip works out hull loss
 * from shell type against armorAmount, spawns or clears fire effects at half hull, and on zero
 * hull calls destroyShip, which updates the MGR_LevelS counts and swaps the ship for a marker
 * through transferValuesToMarker. FixedUpdate polls wall-clock time stored as DateTime binary
 * longs for delivery and repair, and owned-ship state is mirrored into persistantSave arrays
 * indexed by shipID.
 */
using UnityEngine;
using System;

[Serializable]
public class shipStats : MonoBehaviour {
    
    public string shipName = "Name of Ship";
    
    /// <summary>
    /// Cast to int, this indexes every per-ship array in persistantSave, so it must be in range for
    /// those arrays before any save write.
    /// </summary>
    public eShipID shipID;
    
    public string decalShipName; // Name as shown on ship decal with spaces
    /// <summary>
    /// nameShip writes this to both the port and the starboard number TextMesh.
    /// </summary>
    public string decalShipNumber;

    /// <summary>
    /// USF ships are counted in the level's Right lists and every other affiliation in the Left
    /// lists. damageShip also compares it with the attacker's affiliation to choose between the
    /// friendly and enemy achievements.
    /// </summary>
    public eAffiliation affiliation;
    /// <summary>
    /// transferValuesToMarker copies this and the two type fields below onto the marker that
    /// replaces the ship.
    /// </summary>
    public usfShips shipTypeUSF;
    public nanShips shipTypeNAN;
    public eShipType shipType;
    public string shipTypeVerbose;
    /// <summary>
    /// Copied to the marker when the ship is destroyed or retreats.
    /// </summary>
    public Sprite shipSprite;

    /// <summary>
    /// FixedUpdate checks delivery only while this and startTimeCountdown are both true.
    /// shipDelivered clears it.
    /// </summary>
    public bool purchasedAwaitingDelivery;
    /// <summary>
    /// Seconds after timeOrdered at which the ship counts as delivered. It is compared with whole
    /// elapsed seconds.
    /// </summary>
    public float deliveryTime;
    /// <summary>
    /// A DateTime.ToBinary value, read back with DateTime.FromBinary in FixedUpdate.
    /// </summary>
    public long timeOrdered;
    /// <summary>
    /// Set by recordRepairs from DateTime.Now.ToBinary and read back in calculateAdditionalRepairs.
    /// </summary>
    public long timeRepairStarted;
    /// <summary>
    /// damageShip uses hull / hullMax: below 0.5 the fire effects appear, and at or below zero hull
    /// the ship is destroyed.
    /// </summary>
    public float hullMax;
    public float hull;
    public float shieldsMax;
    public float shields;
    /// <summary>
    /// damageEngines passes engines / enginesMax to ShipMove.engineDamageMult.
    /// </summary>
    public float enginesMax;
    public float engines;
    public float weaponsMax;
    public float weapons;
    public float accelMax = 0.625f;
    public float decelMax = 0.625f;
    /// <summary>
    /// Start scales this by the core upgrade and the XP bonus, in that order.
    /// </summary>
    public float speedMax = 1.0f;
    public float reverseSpeedMax = 1.0f;
    /// <summary>
    /// Only the heading turn rate gets the XP bonus in Start. Pitch and roll keep their set values.
    /// </summary>
    public float turnHeadingMax = 1.0f;
    public float turnPitchMax = 1.0f;
    public float turnRollMax = 1.0f;
    public float camDist = 2.5f;
    
    public bool plasmaPresent = true;
    public bool plasmaAPPresent;
    public bool plasmaHEASPresent;
    public bool plasmaSPPresent;
    /// <summary>
    /// Cleared, and cleared in the save during a campaign, once titanMissiles falls to zero or
    /// below.
    /// </summary>
    public bool missilesPresent;
    public bool radarRangePresent;
    public bool antiMissiles;
    /// <summary>
    /// Start adds 1 to armorAmount for this and 3 for ablativeArmorPresent. With both fitted the
    /// total is 4 on top of the set value.
    /// </summary>
    public bool ArmorPresent;
    public bool ablativeArmorPresent;
    public bool coreUpgradePresent;
    public bool shieldsPresent;
    /// <summary>
    /// With this set, a real hit on a cloaked ship at half hull or more runs the uncloak calls in
    /// damageShip.
    /// </summary>
    public bool stealthPresent;
    /// <summary>
    /// Cleared when empMissiles runs out.
    /// </summary>
    public bool EMPPresent;
    /// <summary>
    /// Cleared when repairPacks runs out.
    /// </summary>
    public bool emergencyRepairsPresent;
    public bool dronePresent;
    public bool upgradedDronePresent;
    
    /// <summary>
    /// damageShip compares this with shellSize to get the extra damage for each plasma type.
    /// </summary>
    public float armorAmount;
    
    public float numMainGuns;
    public float numMainGuns2;
    public float numMainGuns3;
    public float caliberMainGuns;
    public float caliberMainGuns2;
    public float caliberMainGuns3;
    public int weight;
    /// <summary>
    /// An int, so each scaling in Start truncates. For example, 13 × 1.1 = 14.3 becomes 14.
    /// </summary>
    public int maxSpeed;
    public float weaponRange;
    /// <summary>
    /// adjustXP caps this at 5. Start uses its whole part for speed bonuses, while damageShip uses
    /// the full value, fraction included, for damage reduction.
    /// </summary>
    public float XPLevel;

    public bool shipBeingDelivered = false;
    /// <summary>
    /// Set by recordRepairs and cleared by shipRepaired. FixedUpdate advances repairs only while
    /// this and startRepairCountdown are both true.
    /// </summary>
    public bool underRepair = false;
    /// <summary>
    /// Set by adjustRepairPacks and cleared by moveHeartbeat once hull reaches hullMax.
    /// </summary>
    public bool underNanobotRepair = false;
    
    /// <summary>
    /// Start overwrites this with the third AudioSource on the object.
    /// </summary>
    public AudioSource expSound;
    
    /// <summary>
    /// Start fills all five manager references with GameObject.Find. MGR_Game comes from the object
    /// named MGR_Game_Test, and any manager absent from the scene stays null.
    /// </summary>
    public GameObject MGR_Game;
    public GameObject MGR_Level;
    public GameObject MGR_Mission_UI;
    public GameObject MGR_SpaceDock;
    public GameObject saveGame;
    public GameObject colliderController;
    /// <summary>
    /// stealthText shows or hides these four decal texts together, and nameShip fills them.
    /// </summary>
    public GameObject textNamePort;
    public GameObject textNameStbd;
    public GameObject textNumberPort;
    public GameObject textNumberStbd;
    
    /// <summary>
    /// Index of this ship's slot in the level's per-side arrays. It is used to clear the type slot
    /// and to put the marker in its place.
    /// </summary>
    public int whichSlot;
    public int whichPlayer;
    
    /// <summary>
    /// Latched true on the first hit that takes hull to zero or below, so a later hit during the
    /// one-second delay before removal does not call destroyShip again.
    /// </summary>
    public bool noMoreDamage;
    /// <summary>
    /// Shows that fire effects have been spawned. damageShip spawns them only while this is false.
    /// </summary>
    public bool onFire;
    /// <summary>
    /// Where the first fire effect spawns. If it is null, the ship's own position and rotation are
    /// used. firePt2 adds a second effect only when it is set.
    /// </summary>
    public GameObject firePt;
    public GameObject firePt2;
    /// <summary>
    /// Holds the most recently spawned fire effect. When firePt2 is set, that is the second one.
    /// Every effect is parented to the ship either way.
    /// </summary>
    public GameObject fieryShip;
    /// <summary>
    /// Prefab that spawnDamage instantiates.
    /// </summary>
    public GameObject fieryShipObj;
    /// <summary>
    /// Loop object returned by playFireLoop and parented to the ship. It is destroyed when the fire
    /// is cleared or the ship is destroyed.
    /// </summary>
    public GameObject fireLoopObj;
    /// <summary>
    /// Position at which launchDrone instantiates the drone.
    /// </summary>
    public GameObject launchPt;
    
    public bool startTimeCountdown;
    public bool startRepairCountdown;
    /// <summary>
    /// Snapshot taken by recordRepairs. calculateAdditionalRepairs sets hull, weapons and engines
    /// to this snapshot plus additionalRepairs, so repeated calls recompute from the snapshot
    /// instead of adding up.
    /// </summary>
    public float origHull;
    public float origWeapons;
    public float origEngines;
    public float additionalRepairs;
    
    public int titanMissiles;
    public int empMissiles;
    public int repairPacks;
    
    /// <summary>
    /// Cleared on the next call to weaponsHeartbeat whose early flag is false.
    /// </summary>
    public bool affectedByEMP;
    
    public GameObject extraGun;
    
    public int section;
    public eSizeSlip sizeSlip;
    public int slipNo;
    /// <summary>
    /// Passed to playGfxExplosion in destroyShip to choose the explosion graphic.
    /// </summary>
    public eExplosion sizeExplosion;


    // Use this for initialization
    public virtual void Start()
    {
        // Each later branch on MGR_Mission_UI or MGR_SpaceDock relies on these lookups. A null one
        // marks a scene without that manager.
        MGR_Mission_UI = GameObject.Find("MGR_Mission_UI");
        MGR_Game = GameObject.Find("MGR_Game_Test");
        MGR_Level = GameObject.Find("MGR_Level");
        MGR_SpaceDock = GameObject.Find("MGR_SpaceDock");
        saveGame = GameObject.Find("SaveGame");

        // Shields start full each time the component starts, whatever value was set.
        shields = shieldsMax;

        // A zero-damage call with damageCheck true changes no stats. Its only effect is to spawn
        // the fire effects when the ship starts below half hull, and it runs only when a battle or
        // dock manager exists.
        if (MGR_Mission_UI != null)
            damageShip(0, 0, eProjectileType.none, true);
        else
            if (MGR_SpaceDock != null)
                damageShip(0, 0, eProjectileType.none, true);

        // Start runs once per component, so the armor bonuses are added once.
        if (ArmorPresent)
            armorAmount += 1;

        if (ablativeArmorPresent)
            armorAmount += 3;

        if (coreUpgradePresent)
        {
            // Gives a 10% speed bonus. The int field truncates after multiplying.
            maxSpeed = (int) (1.1f * maxSpeed);
            speedMax *= 1.1f;
        }

        // Adds 2% per whole XP level. For XPLevel 3.7, (int)3 gives × 1.06, so speedMax 1.1 after
        // the core upgrade becomes 1.166 and maxSpeed 14 becomes (int)14.84 = 14.
        if (XPLevel >= 1)
        {
            speedMax *= 1 + (.02f * (int)XPLevel);
            maxSpeed = (int) (maxSpeed*(1+ (.02f) * (int) XPLevel));
            turnHeadingMax *= 1 + (.02f * (int)XPLevel);
        }

        var audioSources = GetComponents<AudioSource>();
        // The object needs at least three AudioSource components, because index 2 is read
        // directly.
        expSound = audioSources[2];
    }

    /// <summary>
    /// Acts only on an early call while nanobot repair is running. Each such call raises hull,
    /// weapons and engines by 10% of their current value, each clamped to its max. For example,
    /// hull 50/100 goes to 55, then 60.5. The first early call that finds hull at max ends the
    /// repair.
    /// </summary>
    public virtual void moveHeartbeat(bool early)
    {
        if (early)
            if (underNanobotRepair)
                if (hull < hullMax)
                {
                    hull *= 1.1f;
                    if (hull > hullMax)
                        hull = hullMax;
                    weapons *= 1.1f;
                    if (weapons > weaponsMax)
                        weapons = weaponsMax;
                    engines *= 1.1f;
                    if (engines > enginesMax)
                        engines = enginesMax;
                }
                else
                    underNanobotRepair = false;
    }
    
    /// <summary>
    /// Only the late call acts: it ends the EMP effect, so an EMP lasts until the next late weapons
    /// heartbeat.
    /// </summary>
    public virtual void weaponsHeartbeat(bool early)
    {
        if (early)
            return;

        if (affectedByEMP)
            affectedByEMP = false;
    }

    /// <summary>
    /// Negative amounts lower XP. Only the upper bound of 5 is enforced.
    /// </summary>
    public virtual void adjustXP(float amount)
    {
        XPLevel += amount;

        if (XPLevel > 5)
            XPLevel = 5;
    }
    
    public virtual void adjustTitanMissiles(int num)
    {
        // num is subtracted, so pass a positive count to spend missiles. In a campaign the save
        // array, indexed by shipID, is written to disk on every call; a skirmish ship's stock is
        // its own.
        titanMissiles -= num;
        // campaignStock clears the live flag before reporting the mode, so a skirmish ship also
        // loses the flag when its stock is used up.
        if (!campaignStock(titanMissiles, ref missilesPresent))
            return;
        
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).titanMissiles[(int)shipID] = titanMissiles;
        
        // missilesPresent was already cleared by campaignStock when the stock is zero or below.
        // This block also writes that cleared flag into the save.
        if (titanMissiles <= 0)
        {
            missilesPresent = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PmissilesPresent[(int)shipID] = false;
        }
        
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();
    }
    
    public virtual void adjustEmpMissiles(int num)
    {
        // Same pattern as the Titan missiles: subtract, clear the flag at zero or below, and
        // persist only in campaign mode.
        empMissiles -= num;
        if (!campaignStock(empMissiles, ref EMPPresent))
            return;
        
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).empMissiles[(int)shipID] = empMissiles;
        
        if (empMissiles <= 0)
        {
            EMPPresent = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PEMPPresent[(int)shipID] = false;
        }
        
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();
    }
    
    public virtual void adjustRepairPacks(int num)
    {
        // underNanobotRepair is set on every call, before the stock and mode checks, so
        // moveHeartbeat starts regrowth in skirmish as well.
        repairPacks -= num;
        underNanobotRepair = true;
        if (!campaignStock(repairPacks, ref emergencyRepairsPresent))
            return;
        
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).repairPacks[(int)shipID] = repairPacks;

        if (repairPacks <= 0)
        {
            emergencyRepairsPresent = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PemergencyRepairsPresent[(int)shipID] = false;
        }
        
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();
    }

    // An emptied stock clears its flag; only a campaign ship's stock is kept in the save.
    bool campaignStock(int stock, ref bool present)
    {
        // A stock at or below zero counts as empty. An overdrawn value such as -1 also clears the
        // flag.
        if (stock <= 0)
            present = false;
        // MGR_Game must have been found in Start, because its MGR_GameS component is read
        // directly.
        return ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).campaignMode;
    }

    public virtual void launchDrone(eDrone droneType, GameObject curTarget)
    {
        GameObject prefab = null;
        GameObject go = null;
        
        // The prefab for each drone type comes from the MGR_MissionUI component, so a mission UI
        // must be present.
        switch(droneType)
        {
            case eDrone.aegis: prefab = ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).aegisPrefab; break;
            case eDrone.protector: prefab = ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).protectorPrefab; break;
            case eDrone.alquam: prefab = ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).alQuamPrefab; break;
            default: break;
        }
        
        // The drone spawns at launchPt with the ship's own rotation. The mission UI's drone
        // reference then points at this newest drone before droneS.launchDrone receives the
        // target, this ship and the type.
        go = (GameObject)Instantiate(prefab, launchPt.transform.position, this.transform.rotation);

        ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).drone = go.gameObject;

        
        ((droneS)go.gameObject.GetComponent(typeof(droneS))).launchDrone(curTarget, this.gameObject, droneType);
    }
    
   /// <summary>
   /// With damageCheck true, the call is a refresh: no attacker is looked up, and only the fire
   /// visuals are brought in line with the hull ratio. With damageCheck false, it is a real hit
   /// that can trigger uncloaking, fire spawning, achievements and destruction.
   /// </summary>
   public virtual void damageShip(float amount, float shellSize, eProjectileType shellType, bool damageCheck)
    {
        GameObject attacker = null;
        if (!damageCheck)
        {
            // The attacker is not passed in. It is taken to be whichever ship the mission UI
            // currently controls.
            attacker = ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).currentControlledShip;

            if (attacker != null)
                Debug.Log("Attacker that damaged ship: " + attacker);
        }

        // armorDifference is extra damage added to amount. Types other than the four plasma types,
        // such as none, impact or selfDestruct, add nothing.
        float armorDifference = 0;
        
        switch(shellType)
        {
            case eProjectileType.plasma:
                // All or nothing. A shellSize of 2 against armor 1 adds 2, a shellSize of 1
                // against armor 4 adds 0, and equal values count as a penetration.
                if (shellSize >= armorAmount)
                    armorDifference = shellSize;
                else
                    armorDifference = 0;
            break;
            case eProjectileType.plasmaHEAS:
                // Adds 1.5 × shellSize once the shell reaches the armor. For example, shell 4
                // against armor 4 adds 6.
                if (shellSize >= armorAmount)
                    armorDifference = shellSize*1.5f;
                else
                    armorDifference = 0;
                break;
            case eProjectileType.plasmaAP:
                // Subtracts a quarter of the armor excess. Shell 2 against armor 4 gives 2 − 0.5 =
                // 1.5. Armor below the shell makes the excess negative and raises the bonus: shell
                // 4 against armor 0 gives 5. The result is at least 1.
                armorDifference = shellSize - ((armorAmount - shellSize) * .25f);
                if (armorDifference <= 0)
                    armorDifference = 1;
                break;
            case eProjectileType.plasmaSP:
                // Half the shell minus a quarter of the armor excess. Shell 2 against armor 4
                // gives 1 − 0.5 = 0.5, and the result is at least 1.
                armorDifference = shellSize * .5f - ((armorAmount - shellSize) * .25f);
                if (armorDifference <= 0)
                    armorDifference = 1;
                break;

        }
        
        // Above XP 1, the total is cut by 2% per XP level, fraction included. For amount 10, extra
        // 2 and XP 3: d = 12, xpDefense = −0.72, and hull loses 11.28.
        if (XPLevel > 1)
        {
            float d = amount + armorDifference;
            float xpDefense = d * (-.02f*XPLevel);
            Debug.Log("XP Damage Decrease: " + d + "/" + xpDefense);
            hull -= d + xpDefense;
        }
        else
            hull -= amount + armorDifference;

        // Weapons lose a random amount between 0 and half of the raw amount. The armor extra is
        // not included, so a zero-amount refresh leaves weapons unchanged.
        weapons -= UnityEngine.Random.Range(0, amount/2);

        // Checked on the ratio after this hit. Below half hull, a cloaked ship is left as it is.
        if ((hull/hullMax) >= .5f)
        if (!damageCheck && stealthPresent)
            if (gameObject.GetComponent<shipRenderer>().stealthActive)
            {
                // Runs the shipRenderer and ShipMove stealth calls, shows the four decal texts,
                // and plays the stealth effect when a mission UI exists.
                gameObject.GetComponent<shipRenderer>().cloakShip(true);
                gameObject.GetComponent<shipRenderer>().stealthControl(false);
                gameObject.GetComponent<ShipMove>().stealthThrusters(true);
                stealthText(true);
                if (MGR_Mission_UI != null)
                {
                    ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).playStealth(gameObject.transform.position, gameObject.transform.rotation);
                }
            }

        GameObject loopObj = null;
        // Real-hit path. It uses MGR_Mission_UI without a null check, so real hits assume the
        // battle scene.
        if (!damageCheck)
        {
            // Fire starts when the ratio falls below 0.5 and no fire is present. For example,
            // hullMax 100 with hull 49 starts it.
            if ((hull/hullMax) < .5f)
            if (!onFire)
            {
                if (firePt != null)
                {
                    fieryShip = spawnDamage(firePt.transform.position, firePt.transform.rotation);
                    Debug.Log("SPAWN DAMAGE");
                }
                else
                {
                    fieryShip = spawnDamage(transform.position, transform.rotation);
                }
                
                // Parenting keeps the effect moving with the ship and removes it along with the
                // ship's GameObject.
                fieryShip.transform.parent = transform;
                
                if (firePt2 != null)
                {           
                    fieryShip = spawnDamage(firePt2.transform.position, firePt2.transform.rotation);
                    fieryShip.transform.parent = transform;
                }

                // The fire loop is placed at the last spawned effect, which is the firePt2 one
                // when that exists.
                loopObj = ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).playFireLoop(fieryShip.transform.position, fieryShip.transform.rotation);
                loopObj.transform.parent = transform;
                fireLoopObj = loopObj;
                onFire = true;
            }
            // Independent of the fire check, so a hit that takes a ship from above half straight
            // to zero still spawns fire first and then destroys it.
            if (hull <= 0)
            {
                if (!noMoreDamage)
                {
                    noMoreDamage = true;
                    
                    // No attacker means no achievement. These checks are independent of each
                    // other, so one kill can award more than one achievement.
                    if (attacker != null)
                    {
                        // The attacker must carry a shipStats component, because its affiliation
                        // is read directly.
                        if (((shipStats)attacker.GetComponent(typeof(shipStats))).affiliation == ((shipStats)gameObject.GetComponent(typeof(shipStats))).affiliation)
                        {
                            // Friendly Fire
                            if (shellType == eProjectileType.impact)
                                if (attacker != this.gameObject)
                                {
                                    Debug.Log("Ship was destroyed by being rammed by friendly vessel");
                                    ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(48);
                                }
                        }
                        else
                        {
                            // Ramming by the other side awards 47.
                            if (shellType == eProjectileType.impact)
                                if (attacker != this.gameObject)
                                {
                                    Debug.Log("Ship was destroyed by being rammed by enemy vessel");
                                    ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(47);
                                }

                            // A self-destruct blast from the other side awards 49. destroyShip
                            // passes selfDestruct as the shell type for every ship in the blast.
                            if (shellType == eProjectileType.selfDestruct)
                                if (attacker != this.gameObject)
                                {
                                    Debug.Log("Ship was destroyed by an enemy vessel self-destructing");
                                    ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(49);
                                }

                            // Decided by the mission UI's current weapon setting, not by the shell
                            // type.
                            if (((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).currentWeapon ==
                                weaponSettingDD.droneLaunch)
                            {
                                Debug.Log("Ship was destroyed by an enemy drone");
                                ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(50);
                            }
                        }
                    }
                    // An ordinary kill, so destroyShip takes its non-self-destruct path and the
                    // marker gets status 1.
                    destroyShip(false);
                }
            }
        }
        else
        {
            // Spawns fire only when below half and not burning. Every other state, including a
            // ship already on fire, goes to the else branch, which removes the effects and clears
            // onFire.
            if ((hull/hullMax) < .5f && !onFire)
                {
                // The managers are looked up again here, because this refresh path also runs
                // outside battle, from Start, FixedUpdate and shipRepaired.
                MGR_Mission_UI = GameObject.Find("MGR_Mission_UI");
                MGR_SpaceDock = GameObject.Find("MGR_SpaceDock");

                // Check for Mission UI (Battle Mode)
                if (MGR_Mission_UI != null)
                {
                    if (firePt != null)
                    {
                        fieryShip = spawnDamage(firePt.transform.position, firePt.transform.rotation);
                        Debug.Log("SPAWN DAMAGE CHECK");
                    }
                    else
                    {
                        fieryShip = spawnDamage(transform.position, transform.rotation);
                    }

                    fieryShip.transform.parent = transform;
                
                    if (firePt2 != null)
                    {           
                        fieryShip = spawnDamage(firePt2.transform.position, firePt2.transform.rotation);
                        fieryShip.transform.parent = transform;
                    }
                
                    loopObj = ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).playFireLoop(fieryShip.transform.position, fieryShip.transform.rotation);
                
                    loopObj.transform.parent = transform;
                    fireLoopObj = loopObj;
                    onFire = true;
                }

                // In the space dock, the loop comes from MGR_SpaceDockS.playFireLoop instead of
                // the mission UI.
                if (MGR_SpaceDock != null)
                {
                    if (firePt != null)
                        fieryShip = spawnDamage(firePt.transform.position, firePt.transform.rotation);
                    else
                        fieryShip = spawnDamage(transform.position, transform.rotation);
                
                    fieryShip.transform.parent = transform;
                
                    if (firePt2 != null)
                    {           
                        fieryShip = spawnDamage(firePt2.transform.position, firePt2.transform.rotation);
                        fieryShip.transform.parent = transform;
                    }
                
                    loopObj = ((MGR_SpaceDockS)MGR_SpaceDock.GetComponent(typeof(MGR_SpaceDockS))).playFireLoop(fieryShip.transform.position, fieryShip.transform.rotation);
                
                    loopObj.transform.parent = transform;
                    fireLoopObj = loopObj;
                    onFire = true;
                }
            }
            else
            {
                Debug.Log("DESTROY FIERYSHIP");
                // Removes the held fire effect and the stored loop object, then marks the ship as
                // not burning.
                if (fieryShip != null)
                    Destroy(fieryShip);
                if (loopObj != null)
                    Destroy(loopObj);
                if (fireLoopObj != null)
                {
                    Debug.Log("FireLoop Exists" + fireLoopObj);
                    Destroy(fireLoopObj);
                }
                onFire = false;
            }
        }
    }

    /// <summary>
    /// The position and rotation arrive boxed as object and are unboxed to Vector3 and Quaternion.
    /// Any other type throws InvalidCastException. The new effect is unparented until the caller
    /// sets its parent.
    /// </summary>
    public virtual GameObject spawnDamage(object tp, object tr)
    {
        return (GameObject) Instantiate(fieryShipObj, (Vector3) tp, (Quaternion) tr);
    }

    public virtual void damageEngines(float amount, float shellSize, eProjectileType shellType)
    {
        // Only amount is applied. The ratio goes to ShipMove, so engines 30 of 60 gives a
        // multiplier of 0.5.
        engines -= amount;
        GetComponent<ShipMove>().engineDamageMult = engines/enginesMax;
    }
    
    public virtual void damageShields(float amount, float shellSize, eProjectileType shellType)
    {
        // The shield bubble's health and max are synced, and it flashes before any overflow is
        // handled.
        shields -= amount;

        
        gameObject.GetComponent<ShipMove>().shieldBubble.GetComponent<shieldControl>().shieldHealth = shields;
        gameObject.GetComponent<ShipMove>().shieldBubble.GetComponent<shieldControl>().maxShieldHealth = shieldsMax;
        gameObject.GetComponent<ShipMove>().shieldBubble.GetComponent<shieldControl>().flashShieldsEffect();
        // Overflow passes to the hull as a real hit with the same shell size and type. Shields 5
        // hit for 8 leaves shields at 0 and sends 3 to damageShip before the bubble collapses.
        if (shields < 0)
        {
            float shieldOverDamage = 0 - shields;
            shields = 0;
            damageShip(shieldOverDamage, shellSize, shellType, false);
            gameObject.GetComponent<ShipMove>().shieldBubble.GetComponent<shieldControl>().shieldsCollapse();
        }
    }
    
    public virtual void regenShields()
    {
        // Each call adds 0.5, capped at shieldsMax. This happens only when the ship has shields
        // and its shieldControl reports them on.
        if (shieldsMax > 0)
            if (this.gameObject.GetComponent<ShipMove>().shieldBubble.GetComponent<shieldControl>().shieldsStateOn)
                {
                    shields += .5f;
                    if (shields >= shieldsMax)
                        shields = shieldsMax;
                }
    }

    public virtual void stealthText(bool on)
    {
        // All four decal texts switch together. A stealth reveal in damageShip calls this with
        // true.
        textNamePort.SetActive(on);
        textNameStbd.SetActive(on);
        textNumberPort.SetActive(on);
        textNumberStbd.SetActive(on);
    }

    public virtual void nameShip()
    {
            ((TextMesh) textNamePort.GetComponent(typeof(TextMesh))).text = decalShipName;
            ((TextMesh) textNameStbd.GetComponent(typeof(TextMesh))).text = decalShipName;
            ((TextMesh) textNumberPort.GetComponent(typeof(TextMesh))).text = decalShipNumber;
            ((TextMesh) textNumberStbd.GetComponent(typeof(TextMesh))).text = decalShipNumber;
    }

    public virtual void destroyShip(bool selfDestruct)
    {
        // The controlled ship is only logged here. It plays no part in the damage or scoring
        // below.
        GameObject attacker = ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).currentControlledShip;

        if (attacker != null)
            Debug.Log("Ship Destroyed by: " + attacker);
        
        ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).playExplode(transform.position, transform.rotation);
        ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).playGfxExplosion(sizeExplosion, transform.position, transform.rotation);

        // The self-destruct blast covers slots 0 to maxSlots − 1 on both sides and skips empty
        // slots and marker-tagged entries.
        if (selfDestruct)
        {
             for (int curSlot = 0; curSlot < ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).maxSlots; curSlot++)
             {
                GameObject curShipRight = ((MGR_LevelS) MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsRight[curSlot];
                GameObject curShipLeft = ((MGR_LevelS) MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsLeft[curSlot];

                if (curShipRight != null)
                     if (curShipRight.tag != "shipMarker")
                     {
                        float myDist = Mathf.Abs(Vector3.Distance(this.gameObject.transform.position, curShipRight.transform.position));
                        Debug.Log("Friendly Distance: " + myDist);
                        // Blast falloff over 10 units. A ship 4 units away gets a factor of 0.6
                        // and takes a random 30–45, while 10 units or more takes nothing.
                        if (myDist < 10)
                        {
                            myDist = (10 - myDist)/10;
                            float damageAmount = UnityEngine.Random.Range(50*myDist, 75*myDist);
                            // A ship with shields up takes the blast on its shields, where any
                            // overflow still reaches the hull. Otherwise it takes a real hit,
                            // which can destroy it and award achievement 49.
                            if (curShipRight.GetComponent<ShipMove>().getShieldState())
                            {
                                ((shipStats) curShipRight.GetComponent(typeof(shipStats))).damageShields(damageAmount,
                                                                                                         0f,
                                                                                                         eProjectileType.
                                                                                                             selfDestruct);
                                ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).playShieldImpact(
                                                                                                                     curShipRight.
                                                                                                                         transform.
                                                                                                                         position,
                                                                                                                     curShipRight.
                                                                                                                         transform.
                                                                                                                         rotation);
                            }
                            else
                            {
                                ((shipStats) curShipRight.GetComponent(typeof(shipStats))).damageShip(damageAmount, 0f,
                                                                                                      eProjectileType.
                                                                                                          selfDestruct,
                                                                                                      false);
                                ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).playImpact(
                                    curShipRight.transform.position, curShipRight.transform.rotation);
                            }
                        }
                     }

                if (curShipLeft != null)
                    if (curShipLeft.tag != "shipMarker")
                    {
                        float myDist = Mathf.Abs(Vector3.Distance(this.gameObject.transform.position, curShipLeft.transform.position));
                        Debug.Log("Enemy Distance: " + myDist);
                        if (myDist < 10)
                        {
                            myDist = (10 - myDist)/10;
                            float damageAmount = UnityEngine.Random.Range(50*myDist, 75*myDist);
                            if (curShipLeft.GetComponent<ShipMove>().getShieldState())
                            {
                                ((shipStats) curShipLeft.GetComponent(typeof(shipStats))).damageShields(damageAmount,
                                                                                                        0f,
                                                                                                        eProjectileType.
                                                                                                            selfDestruct);
                                ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).playShieldImpact(
                                                                                                                    curShipLeft.
                                                                                                                        transform.
                                                                                                                        position,
                                                                                                                    curShipLeft.
                                                                                                                        transform.
                                                                                                                        rotation);
                            }
                            else
                            {
                                ((shipStats) curShipLeft.GetComponent(typeof(shipStats))).damageShip(damageAmount, 0f,
                                                                                                     eProjectileType.
                                                                                                         selfDestruct,
                                                                                                     false);
                                ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).playImpact(
                                    curShipLeft.transform.position, curShipLeft.transform.rotation);
                            }
                        }
                    }
            }

            // re-tabulate list of ships
            if (affiliation == eAffiliation.USF)
            {
                ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsRight = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsRight - 1;
                ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLevelShipRight[whichSlot] = eShipType.none;
            }
            else
            {
                ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsLeft = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsLeft - 1;
                ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLevelShipLeft[whichSlot] = eShipType.none;
            }

            // The mission ends as soon as either side's count reaches zero.
            if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsLeft == 0 ||
                   ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsRight == 0)
                ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).setEndOfMission();
            
            Debug.Log("Transfer values to marker");
            // Status 3 marks a self-destruct. The ordinary path uses 1 and shipRetreated uses 2.
            transferValuesToMarker(3);
        }
        else
        {
            // Removes this ship from its side's count and type slot, the same way the
            // self-destruct path does.
            if (affiliation == eAffiliation.USF)
            {
                ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsRight = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsRight - 1;
                ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLevelShipRight[whichSlot] = eShipType.none;
            }
            else
            {
                ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsLeft = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsLeft - 1;
                ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLevelShipLeft[whichSlot] = eShipType.none;
            }

            // In a campaign, each ordinary destruction adds one to targetsNeutralized whatever the
            // ship's side, and awards 42.
            if ((((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).campaignMode))
            {
                ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).targetsNeutralized = ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).targetsNeutralized + 1;
                ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(42);
                // Exact-equality checks, so each milestone at 20, 50 and 100 fires once as the
                // counter steps through it.
                if (((persistantSave)saveGame.GetComponent(typeof(persistantSave))).targetsNeutralized == 20)
                    ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(43);

                if (((persistantSave)saveGame.GetComponent(typeof(persistantSave))).targetsNeutralized == 50)
                    ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(44);

                if (((persistantSave)saveGame.GetComponent(typeof(persistantSave))).targetsNeutralized == 100)
                    ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(45);
            }

            if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsLeft == 0 ||
                   ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numLevelShipsRight == 0)
                ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).setEndOfMission();
            
            Debug.Log("Transfer values to marker");
            transferValuesToMarker(1);
        }

        // When the destroyed ship was the controlled one, control passes to the first live ship in
        // slot order. Player 0 looks in the Left list and any other player in the Right list, and
        // the break stops at the first match.
        if (this.gameObject == ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).currentControlledShip)
        {
                    for (int curSlot = 0; curSlot < ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).maxSlots;
                         curSlot++)
                        if (((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).currentPlayer == 0)
                        {
                            if ((((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).levelShipsLeft[curSlot] != null))
                                if (((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).levelShipsLeft[curSlot].tag != "shipMarker")
                                    {
                                        ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).
                                            advanceToTargetInc(curSlot);
                                        break;
                                    }
                        }
                        else
                        {
                            if (((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).levelShipsRight[curSlot] != null)
                                if (((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).levelShipsRight[curSlot].tag != "shipMarker")
                                    {
                                        ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).
                                            advanceToTargetInc(curSlot);
                                        break;
                                    }
                        }
        }

        // In a campaign, a player ship's loss wipes its upgrades, XP and stocks from the save. An
        // AI_Control component must be present. The ownership flag is not touched here, unlike in
        // shipReturned.
        if (((MGR_GameS) MGR_Game.GetComponent(typeof (MGR_GameS))).campaignMode)
        {
        if (!GetComponent<AI_Control>().aiActive)
        {
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PplasmaAPPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PplasmaHEASPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PplasmaSPPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PmissilesPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PradarRangePresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PantiMissiles[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PArmorPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PablativeArmorPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PcoreUpgradePresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PshieldsPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PstealthPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PEMPPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PemergencyRepairsPresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PdronePresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PupgradedDronePresent[(int)shipID] = false;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).XPLevel[(int)shipID] = 0;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).titanMissiles[(int)shipID] = 0;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).empMissiles[(int)shipID] = 0;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).repairPacks[(int)shipID] = 0;
            ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();
        } }

        // The fire effects go after 0.25 s and the ship after 1 s, so the code below still runs on
        // the live object.
        if (fireLoopObj != null)
            Destroy(fireLoopObj, 0.25f);

        Destroy(this.gameObject, 1.0f);

        Destroy(fieryShip, 0.25f);

        // Runs after the retargeting above and reads the mission UI's current ship again. In phase
        // 0, it also advances past the destroyed ship.
        if (((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).currentControlledShip == gameObject)
        {
            ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).activateMoveTarget(false,
                                                                                                     transform.position,
                                                                                                     transform.rotation);
            if (((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).currentPhase == 0)
                ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).advancePastCurrentShip();
        }
    }

    /// <summary>
    /// Spawns a marker at the ship's pose and copies its identity and slot onto it, with status
    /// cast to eStatus. The level slot then holds the marker, and the slot loops in destroyShip
    /// skip entries tagged shipMarker.
    /// </summary>
    public virtual void transferValuesToMarker(int status)
    {
        // create a shipMarker and set the transfer variables
        var myMarker = ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).spawnMarker(transform.position, transform.rotation);

        // update ship marker values with data from currentship
        var mySet = (markerStats) myMarker.gameObject.GetComponent(typeof (markerStats));
        mySet.shipID = shipID;
        // The marker's name comes from the decal name, not from shipName.
        mySet.shipName = decalShipName;
        mySet.affiliation = affiliation;
        mySet.shipTypeUSF = shipTypeUSF;
        mySet.shipTypeNAN = shipTypeNAN;
        mySet.shipType = shipType;
        mySet.shipSprite = shipSprite;
        mySet.whichSlot = whichSlot;
        mySet.whichPlayer = whichPlayer;
        mySet.finalStatus = (eStatus) status;

        // update level manager with reference to shipmarker now replacing ship
        if (affiliation == eAffiliation.USF)
            ((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).levelShipsRight[whichSlot] = myMarker.gameObject;
        else
            ((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).levelShipsLeft[whichSlot] = myMarker.gameObject;
    }

    /// <summary>
    /// Unlike destruction, there is no explosion, blast or save wipe. Only this ship's own side is
    /// checked for the end of the mission.
    /// </summary>
    public virtual void shipRetreated()
    {
        Debug.Log("Ship Withdrew");

        if (affiliation == eAffiliation.USF)
        {
            ((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).numLevelShipsRight =
                ((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).numLevelShipsRight - 1;
            ((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).typeLevelShipRight[whichSlot] = eShipType.none;
            if (((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).numLevelShipsRight == 0)
                ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).setEndOfMission();
        }
        else
        {
            ((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).numLevelShipsLeft =
                ((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).numLevelShipsLeft - 1;
            ((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).typeLevelShipLeft[whichSlot] = eShipType.none;
            if (((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).numLevelShipsLeft == 0)
                ((MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof (MGR_MissionUI))).setEndOfMission();
        }

        // Status 2 marks a retreat. The marker must be in place before the ship object is
        // destroyed.
        transferValuesToMarker(2);

        ((MGR_LevelS) MGR_Level.GetComponent(typeof (MGR_LevelS))).spawnRetreatERPoint(this.gameObject);

        // Destroy takes effect at the end of the frame, so the following line still runs.
        Destroy(this.gameObject);

        Destroy(fieryShip);
    }

    /// <summary>
    /// The ship turns transparent and ShipMove's stealthThrusters is called with false, whatever
    /// the argument. shipDelivered undoes the transparency.
    /// </summary>
    public virtual void startCountdown(bool start)
    {
        startTimeCountdown = start;
        GetComponent<shipRenderer>().changeToTransparent(true);
        GetComponent<ShipMove>().stealthThrusters(false);
    }

    public virtual void startRepairs(bool start)
    {
        startRepairCountdown = start;
    }

    /// <summary>
    /// Moves the ship from purchased to owned in the save and writes it. In the dock, it tells the
    /// requisition canvas only when this is the focused ship, then checks achievements.
    /// </summary>
    public virtual void shipDelivered()
    {
        purchasedAwaitingDelivery = false;
        GetComponent<shipRenderer>().changeToTransparent(false);
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PshipPurchased[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PshipOwned[(int)shipID] = true;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();

        if (MGR_SpaceDock != null)
        {
            if (this.gameObject == ((MGR_SpaceDockS)MGR_SpaceDock.GetComponent(typeof(MGR_SpaceDockS))).currentFocusedShip)
                ((cRequisitionS)((MGR_SpaceDockS)MGR_SpaceDock.GetComponent(typeof(MGR_SpaceDockS))).Canvas_RequisitionFleet.GetComponent(typeof(cRequisitionS))).messageShipDelivered(this.gameObject);

            Debug.Log("Check for achievements");
            ((MGR_SpaceDockS)MGR_SpaceDock.GetComponent(typeof(MGR_SpaceDockS))).checkForAchievements();
        }
    }

    /// <summary>
    /// Clears ownership and every upgrade flag, XP and stock for this shipID, writes the save, and
    /// then removes the ship.
    /// </summary>
    public virtual void shipReturned()
    {
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PshipOwned[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PplasmaAPPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PplasmaHEASPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PplasmaSPPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PmissilesPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PradarRangePresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PantiMissiles[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PArmorPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PablativeArmorPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PcoreUpgradePresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PshieldsPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PstealthPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PEMPPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PemergencyRepairsPresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PdronePresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PupgradedDronePresent[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).XPLevel[(int)shipID] = 0;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).titanMissiles[(int)shipID] = 0;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).empMissiles[(int)shipID] = 0;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).repairPacks[(int)shipID] = 0;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();

        // Destroy is deferred to the end of the frame, so the log and the fire cleanup below still
        // run.
        Destroy(gameObject);
        
        Debug.Log("Ship (Stats) Decommissioned");

        if (fieryShip != null)
            Destroy(fieryShip);
    }

    /// <summary>
    /// Stats are restored before the refresh call, so the ratio is 1. damageShip then takes its
    /// else branch and clears any fire.
    /// </summary>
    public virtual void shipRepaired()
    {       
        Debug.Log("Ship is Repaired" + shipID);
        weapons = weaponsMax;
        engines = enginesMax;
        hull = hullMax;
        underRepair = false;
        // With hull at max, this refresh takes damageShip's else branch and removes any fire
        // effects.
        damageShip(0, 0, eProjectileType.none, true);
        
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).Phull[(int)shipID] = hull;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).Pweapons[(int)shipID] = weapons;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).Pengines[(int)shipID] = engines;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).underRepair[(int)shipID] = false;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();
        startRepairCountdown = false;
        // Only the focused ship in the dock notifies the requisition canvas.
        if (MGR_SpaceDock != null)
            if (this.gameObject == ((MGR_SpaceDockS) MGR_SpaceDock.GetComponent(typeof (MGR_SpaceDockS))).currentFocusedShip)
                ((cRequisitionS)((MGR_SpaceDockS) MGR_SpaceDock.GetComponent(typeof (MGR_SpaceDockS))).Canvas_RequisitionFleet.GetComponent(typeof (cRequisitionS))).messageShipRepaired(this.gameObject);
    }

    public virtual void recordRepairs()
    {
        Debug.Log("Record Repairs" + shipID);
        // Local time in binary form, so FromBinary in calculateAdditionalRepairs restores the same
        // moment.
        long repairStarted = System.DateTime.Now.ToBinary();
        timeRepairStarted = repairStarted;
        underRepair = true;
        // Snapshot of the current damage. Repair progress is measured from these values.
        origHull = hull;
        origWeapons = weapons;
        origEngines = engines;

        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).underRepair[(int)shipID] = true;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).Phull[(int)shipID] = hull;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).Pweapons[(int)shipID] = weapons;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).Pengines[(int)shipID] = engines;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).timeRepairStarted[(int)shipID] = repairStarted;
        ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();
    }
    
    /// <summary>
    /// Restarts the delivery countdown for a ship still awaiting delivery, for example one just
    /// loaded from the save.
    /// </summary>
    public virtual void isShipDelivered()
    {
        if (purchasedAwaitingDelivery)
            startTimeCountdown = true;
    }

    public virtual void calculateAdditionalRepairs()
    {
        if (underRepair)
        {
            System.DateTime now = System.DateTime.Now;
            System.DateTime repairStart = System.DateTime.FromBinary(timeRepairStarted);

            System.TimeSpan elapsed = now.Subtract(repairStart);
                
            // Elapsed seconds are the whole time passed, days included: 1 h 2 m 5 s gives 3725.
            int timeCheck = (int)elapsed.TotalSeconds;

            // With a positive waitTime, repairs add one point per 120 seconds, so 3725 s gives
            // 31.04. Otherwise each second adds 10 points.
            if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).waitTime > 0)
            {
                additionalRepairs = timeCheck/120f;
            }
            else
            {
                additionalRepairs = timeCheck/0.1f;

            }

            // The same amount is added to all three stats without clamping. FixedUpdate clamps
            // weapons and engines and ends the repair when hull reaches max.
            hull = origHull + additionalRepairs;
            weapons = origWeapons + additionalRepairs;
            engines = origEngines + additionalRepairs;
        }
    }
    
    public virtual void FixedUpdate()
    {

        // Both flags are needed. Elapsed time is cut to whole seconds: with deliveryTime 600 and
        // an order 540 s ago, 60 s remain.
        if (startTimeCountdown && purchasedAwaitingDelivery)
        {
            System.DateTime now = System.DateTime.Now;
            System.DateTime ordered = System.DateTime.FromBinary(timeOrdered);

            System.TimeSpan elapsed = now.Subtract(ordered);

            int timeCheck = (int)elapsed.TotalSeconds;

            float timeLeft = deliveryTime - timeCheck;
            
            // Delivery fires once, because startTimeCountdown is cleared right after it.
            if (timeLeft <= 0)
            {
                shipDelivered();
                startTimeCountdown = false;
            }
        }
        if (startRepairCountdown)
            if (underRepair)
            {
                calculateAdditionalRepairs();

                if (weapons > weaponsMax)
                    weapons = weaponsMax;
                if (engines > enginesMax)
                    engines = enginesMax;
                // Once hull is above half, a refresh runs on every fixed step. This keeps the fire
                // effects cleared while repairs continue.
                if (hull > hullMax/2)
                    damageShip(0, 0, eProjectileType.none, true);

                // Reaching full hull completes the repair. shipRepaired resets the stats to max
                // and also clears startRepairCountdown.
                if (hull >= hullMax)
                {
                    shipRepaired();
                    startRepairCountdown = false;
                }
            }
    }
}
