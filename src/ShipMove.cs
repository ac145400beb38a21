/*
 * Controls a ship's movement, weapons, shields and collision damage, and draws an optional helper
 * line that previews the next move. Start must run first: it caches the audio sources and the
 * mission UI object, resets the speed fields and clones the line renderer. calculateNewSpeed turns
 * the chosen speed setting into a proposed newSpeed and the helper line's length, and
 * adjustMoveLine aims that line from heading, pitch and roll inputs. SetStartMove sets startMove
 * to 1. Update then moves the ship toward the mission UI's moveTarget. On arrival it commits
 * newSpeed into moveSpeed and advances the mission phase.
 */
using UnityEngine;
using System;

[Serializable]
public class ShipMove : MonoBehaviour
{
    /// <summary>
    /// Must carry an animationControllerS, which missileDoorsOpen drives.
    /// </summary>
    public GameObject animObject;
    public float moveSpeed = 1f;
    public float rotationSpeed = 20.01f;
    /// <summary>
    /// pitch, yaw and roll hold the rotation rates that SetStartMove derives from the mission UI
    /// inputs.
    /// </summary>
    public float pitch;
    public float yaw;
    public float roll;
    public float weaponHeading;
    public float weaponPitch;
    public float weaponPitchDown;
    public float missileHeading;
    public float missilePitch = 0.4f;
    public float sliderHeading = 0.5f;
    public float sliderPitch = 0.5f;
    public float sliderRoll = 0.5f;
    public float sliderWeaponHeading = 0.5f;
    public float sliderWeaponPitch;
    public float sliderWeaponPitchDown;
    public float sliderMissileHeading = 0.5f;
    public float sliderMissilePitch = 0.4f;
    /// <summary>
    /// Built by SetStartMove as (-pitch, yaw, -roll).
    /// </summary>
    public Vector3 rotation;
    public float lerpTime = 2.5f;
    public Vector3 start;
    public float dist = 2f;
    public float moveDist = 2f;
    public Vector3 end;
    /// <summary>
    /// Selects the branch taken in both calculateNewSpeed and setNewSpeed.
    /// </summary>
    public speedSetting currentSpeed = speedSetting.stnd;
    public weaponSettingDD currentWeapon = weaponSettingDD.plasma;
    public AudioSource thruster;
    public AudioSource fireguns;
    public AudioSource explode;
    /// <summary>
    /// 1 while Update is steering the ship to the move target; Update sets it back to 0 on arrival.
    /// </summary>
    public int startMove;
    public Rigidbody clone;
    public Transform target;
    public GameObject[] rearThrusters;
    public GameObject[] fwdThrusters;
    public GameObject[] missileDoors;
    public GameObject missSpawnPt;
    public Rigidbody missTitan;
    public Rigidbody missEMP;
    public GameObject missionUI;
    public GameObject shieldBubble;
    /// <summary>
    /// 0 selects the plain arrival branch in Update.
    /// </summary>
    public int retreatActive ;
    public int retreatPhase;
    public int selfDestructActive;
    public int selfDestructPhase;
    public float moveSpeedMult = 1f;
    public float engineDamageMult = 1f;
    float missSpeed = 0.0002f;
    /// <summary>
    /// The last state sent to the animation controller, so repeated requests for the same state are
    /// not replayed.
    /// </summary>
    public bool missileDoorsOpened;
    float rotCoefficient = 0.0625f;
    public GameObject moveMaster;
    public GameObject moveEmit;
    public GameObject moveTgt;
    public LineRenderer moveRenderer;
    public LineRenderer mRenderer;
    public bool moveLineVisible;
    /// <summary>
    /// How far ahead of moveMaster moveTgt is placed; calculateNewSpeed sets it to 2.2 times the
    /// magnitude of newSpeed.
    /// </summary>
    public float moveTgtOffset = 2.2f;
    public GameObject moveCollider;
    public Rigidbody parentRigidBody;
    /// <summary>
    /// Counts contact steps in OnCollisionStay; every tenth spawns an explosion.
    /// setMoveCollider(true) resets it to zero.
    /// </summary>
    public int hitCounter;
    public int hitShieldCounter;
    public GameObject exp;
    /// <summary>
    /// The speed proposed by calculateNewSpeed; Update copies it into moveSpeed when a move
    /// finishes.
    /// </summary>
    public float newSpeed = 1;
    /// <summary>
    /// Latch that cuts moveSpeed to the stealth-halved cap only on the first calculateNewSpeed call
    /// after stealth turns on; it clears when stealth is off.
    /// </summary>
    public bool moveSpeedDiminished;
    /// <summary>
    /// Slots for the missiles of the latest salvo, read by detonateMissile.
    /// </summary>
    public GameObject[] missileObj;
    public bool attachedToProjectile;

    // Use this for initialization
    public virtual void Start () {


        // Caches the starting local position.
        start = gameObject.transform.localPosition;
        // Looked up by name; when absent, Start only hides moveMaster and no helper line is
        // created.
        missionUI = GameObject.Find("MGR_Mission_UI");

        // Expects at least three AudioSource components on this GameObject, and their order
        // decides which one is thruster, fireguns and explode; with fewer, the indexing below
        // throws.
        Component[] audios = GetComponents(typeof(AudioSource));
        thruster = (AudioSource)audios[0];
        fireguns = (AudioSource)audios[1];
        explode = (AudioSource)audios[2];


        // Overrides any inspector values, so every ship starts at speed 1 on the standard setting.
        moveSpeed = 1f;
        newSpeed = 1;
		
		moveDist = 2f;
		dist = 2f;

        sliderHeading = 0.5f;
        sliderPitch = 0.5f;
        sliderRoll = 0.5f;
        sliderWeaponHeading = 0.5f;
        sliderWeaponPitch = 0;

        currentSpeed = speedSetting.stnd;
		

        // Three slots, matching the most missiles fireMissiles can launch at once.
        missileObj = new GameObject[3];

        // Needs a shipStats component. With moveSpeed 1 on stnd, newSpeed becomes 1 + accelMax
        // clamped into [-rtMax, ftMax], which also sets moveTgtOffset before the target is placed
        // below.
        calculateNewSpeed();


 
        if (missionUI != null)
        {


            // moveRenderer stays null without a prefab, and the null checks in activateMoveLine
            // and adjustMoveLine then skip all line work.
            if (mRenderer != null)
            {
                moveRenderer = (LineRenderer)Instantiate(mRenderer, transform.position, transform.rotation);
                moveTgt.transform.position = moveMaster.transform.position;
                // Translate works in moveTgt's own space by default, so the target moves
                // moveTgtOffset units along its own forward axis.
                moveTgt.transform.Translate(Vector3.forward * moveTgtOffset);
                // Hidden until activateMoveLine(true) is called.
                moveMaster.SetActive(false);
            }

        }
        else
        {

            if (moveMaster != null)
            moveMaster.SetActive(false);
            
        }

  
	
	}

    /// <summary>
    /// Shows or hides the helper line, and when showing it sets both endpoints at once.
    /// </summary>
    public virtual void activateMoveLine(bool vis)
    {

        if (moveRenderer != null)
        {

            moveLineVisible = vis;
            moveRenderer.enabled = vis;
            moveMaster.SetActive(vis);

            if (vis)
            {
                // If the audioControl on the mission UI's MGR_Game has helperActive false, the
                // line and marker are hidden again. moveLineVisible stays true, so Update still
                // moves the line's end point.
                if (!((audioControl)((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).MGR_Game.GetComponent(typeof(audioControl))).helperActive)
                {

                    moveMaster.SetActive(false);
                    moveRenderer.enabled = false;
                }

                // This local shadows the start field, which stays unchanged.
                Vector3 start = moveEmit.transform.position;
                // SetWidth sets the start and end widths in the older LineRenderer API.
                moveRenderer.SetWidth(0.005f, 0.005f);
                moveRenderer.SetPosition(0, start);

                Vector3 end = moveTgt.transform.position;
                moveRenderer.SetPosition(1, end);

            }

        }
    }


    /// <summary>
    /// Inputs are fractions scaled by the ship's turn limits; for example, heading 0.5 with
    /// turnHeadingMax 40 becomes 20 degrees.
    /// </summary>
    public virtual void adjustMoveLine(float heading, float pitch, float roll)
    {

        shipStats stats = (shipStats)GetComponent(typeof(shipStats));
        float hMax = stats.turnHeadingMax;
        float pMax = stats.turnPitchMax;
        float rMax = stats.turnRollMax;
        heading = heading * hMax;
        pitch = pitch * pMax;
        roll = roll * rMax;

        // Refreshes newSpeed first. When it is negative the ship will reverse, so the heading is
        // turned 180 degrees away from zero: 20 becomes 200 and -20 becomes -200.
        calculateNewSpeed();
        if (newSpeed < 0)
        {
            if (heading > 0)
                heading = heading + 180;
            else
                heading = heading - 180;
        }

	
		

        if (moveRenderer != null)
        {

            // Roll turns moveMaster around z, while pitch and heading turn moveEmit, which is
            // where the line starts.
            moveMaster.transform.localRotation = Quaternion.Euler(0, 0, -roll);
            moveEmit.transform.localRotation = Quaternion.Euler(-pitch, heading, 0);

            if (moveLineVisible)
            {
                Vector3 start = moveEmit.transform.position;
                moveRenderer.SetWidth(0.005f, 0.005f);
                moveRenderer.SetPosition(0, start);


                // The target is placed again on every call because moveTgtOffset depends on the
                // newSpeed just computed.
                moveTgt.transform.position = moveMaster.transform.position;
                moveTgt.transform.Translate(Vector3.forward * moveTgtOffset);

                Vector3 end = moveTgt.transform.position;
                moveRenderer.SetPosition(1, end);
            }
        }

    }

    /// <summary>
    /// Only acts while the mission UI's moveButton is active; needs missionUI and moveRenderer to
    /// be set.
    /// </summary>
    public virtual void moveHelperActivate(bool vis)
    {

        if (((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).moveButton.activeSelf)
        {
            moveMaster.SetActive(vis);
            moveRenderer.enabled = vis;
        }
    }

	// Update is called once per frame
	public virtual void Update () {

        // Keeps the line's end pinned to moveTgt each frame.
        if (moveLineVisible)
        {
            Vector3 end = moveTgt.transform.position;
            moveRenderer.SetPosition(1, end);
        }

        if (startMove == 1)
        {
            
            activateMoveLine(false);

            // This local newSpeed shadows the field. Travel speed is 0.6 times speedMax whatever
            // the speed setting, so speedMax 2 gives 1.2 units per second.
            float maxMveSpeed = ((shipStats)GetComponent(typeof(shipStats))).speedMax;
            float newSpeed = 0.6f * maxMveSpeed;
            float rotSpeed = 1.2f;

            if (((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).moveTarget != null)
            {
                // MoveTowards never overshoots, which lets the exact position test below
                // eventually pass.
                transform.position = Vector3.MoveTowards(transform.position, ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).moveTarget.transform.position, Time.deltaTime * newSpeed);
                transform.rotation = Quaternion.Slerp(transform.rotation, ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).moveTarget.transform.rotation, Time.deltaTime * rotSpeed);
            }

            //check for both position and whether the parent body has stopped moving	
            bool falling = false;

            // With no parent rigidbody, falling stays false; with one, any nonzero velocity holds
            // off arrival.
            if (parentRigidBody != null)
                if (parentRigidBody.velocity != new Vector3(0, 0, 0))
                {
                    falling = true;
                }
                else
                {
                    falling = false;
                }

            // Arrival needs an exact position match and a parent body at rest.
            if (((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).moveTarget != null)
                if (transform.position == ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).moveTarget.transform.position && falling == false)
            {

                startMove = 0;
                // this.newSpeed is the field from calculateNewSpeed, not the local travel rate
                // above.
                moveSpeed = this.newSpeed;
                ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).activateGlobalMoveCollision(false);

                // All three branches call setNextPhase(1) and activateMoveTarget(false, ...); they
                // differ only in call order and logging.
                if (retreatActive == 0)
                {
                    ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).setNextPhase(1);
                    ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).activateMoveTarget(false, transform.position, transform.rotation);
                }

                else if (((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).currentPhase == 0)
                {

                    ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).activateMoveTarget(false, transform.position, transform.rotation);
                    ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).setNextPhase(1);
                }
                else
                {
                    Debug.Log("OTHER MOVE CASE - RETREAT");
                    ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).setNextPhase(1);
                    ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).activateMoveTarget(false, transform.position, transform.rotation);

                }
            }
        }
	
	}

    /// <summary>
    /// Turning the collider on also resets both hit counters for the new move.
    /// </summary>
    public virtual void setMoveCollider(bool state)
    {

        if (moveCollider != null)
        {
            moveCollider.SetActive(state);

            if (state)
            {

                hitCounter = 0;
                hitShieldCounter = 0;

            }
        }

    }

    public virtual void OnCollisionEnter(Collision hit)
    {
        // Plays the impact effect only for ship and asteroid tags.
        if (hit.gameObject.tag == "NAN" || hit.gameObject.tag == "USF" || hit.gameObject.tag == "Asteroid")
            ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).playImpact(transform.position, transform.rotation);
    }

    /// <summary>
    /// Runs on every physics step while contact lasts, so damage adds up for as long as the bodies
    /// touch.
    /// </summary>
    public virtual void OnCollisionStay(Collision hit)
    {

        Debug.Log("MOVEHitTagCollision:" + hit.gameObject.tag);
        float amount;
        // This local shadows the explode AudioSource field.
        GameObject explode;

        if (((hit.gameObject.tag == "NAN" || hit.gameObject.tag == "USF")))
        {
            
            // Against tagged ships, both sides take the same random damage in [0.2, 0.4]. The
            // other object must have a shipStats component.
            hitCounter++;
            amount = UnityEngine.Random.Range(0.2f, 0.4f);

            ((shipStats)hit.gameObject.GetComponent(typeof(shipStats))).damageShip(amount, 0, eProjectileType.impact, false);
            ((shipStats)GetComponent(typeof(shipStats))).damageShip(amount, 0, eProjectileType.impact, false);

           Debug.Log("MOVEHIT");

            // Every tenth counted contact, for example counts 10 and 20, spawns an exp instance
            // that is destroyed after 3 seconds.
            if (hitCounter % 10 == 0)
            {

                explode = (GameObject)Instantiate(exp, transform.position, transform.rotation);
                Destroy(explode.gameObject, 3);
            }
        }

        if (((hit.gameObject.tag == "Asteroid")))
        {

            // Asteroids damage only this ship, but they share hitCounter with ship contacts.
            hitCounter++;
            amount = UnityEngine.Random.Range(0.2f, 0.4f);

            ((shipStats)GetComponent(typeof(shipStats))).damageShip(amount, 0, eProjectileType.impact, false);

            Debug.Log("Asteroid Impact");

            if (hitCounter % 10 == 0)
            {

                explode = (GameObject)Instantiate(exp, transform.position, transform.rotation);
                Destroy(explode.gameObject, 3);
            }
        }



    }

    
    
    public virtual speedSetting getCurrentSpeed()
    {

        return currentSpeed;
    }

    public virtual void setCurrentSpeed(speedSetting curSpeed)
    {
        currentSpeed = curSpeed;
    }

    public virtual weaponSettingDD getCurrentWeapon()
    {

        return currentWeapon;
    }

    public virtual void setCurrentWeapon(weaponSettingDD curWeapon)
    {

        currentWeapon = curWeapon;
    }

    public virtual void playExplode()
    {

        explode.Play();
    }

    /// <summary>
    /// Proposes newSpeed from moveSpeed and the setting. Only the caps below change moveSpeed
    /// itself.
    /// </summary>
    public virtual void calculateNewSpeed()
    {
        shipStats stats = (shipStats)GetComponent(typeof(shipStats));
        //first factor in damage of engines-->return values from 0 for full damage to 1 for no damage
        float engines = stats.engines / stats.enginesMax;

        float accelMax = stats.accelMax * engines;
        float decelMax = stats.decelMax * engines;
        float ftMax = stats.speedMax * engines;
        float rtMax = stats.reverseSpeedMax * engines;

        // Caps the live speed to the damaged forward maximum.
        if (moveSpeed > ftMax)
            moveSpeed = ftMax;

        // Stealth halves all limits again unless the core upgrade is present; it needs a
        // shipRenderer component.
        if (!stats.coreUpgradePresent)
        {
            if (((shipRenderer)GetComponent(typeof(shipRenderer))).stealthActive)
            {
                accelMax *= .5f;
                decelMax *= .5f;
                ftMax *= .5f;
                rtMax *= .5f;

                if (!moveSpeedDiminished)
                {
                    moveSpeedDiminished = true;
                    if (moveSpeed > ftMax)
                        moveSpeed = ftMax;
                }
            }
            else
            {
                moveSpeedDiminished = false;
            }
        }

        // Each ahead setting has a cap. If moveSpeed minus decelMax is still above the cap, the
        // ship slows by one step; otherwise it speeds up and is clamped to the cap. For stnd with
        // ftMax 2 and accelMax 0.3, 1.5 becomes 1.8 and 1.9 is clamped to 2.
        switch (currentSpeed)
        {

            // Full astern slows by decelMax and is floored at -rtMax.
            case speedSetting.bfull:
                newSpeed = Mathf.Clamp(moveSpeed - decelMax, -1f * rtMax, 1.5f * ftMax);
                thrusterMoveDirection(eThrust.rev);
                break;

            case speedSetting.btwothirds:
                // Partial astern has a floor. If even one acceleration step leaves the speed below
                // the floor, the ship speeds up; otherwise it slows and is clamped at the floor.
                // With rtMax 3 the floor is about -2.0, so -3 with accelMax 0.3 becomes -2.7.
                if (moveSpeed + accelMax < -0.667f * rtMax)
                {
                    newSpeed = moveSpeed + accelMax;
                    thrusterMoveDirection(eThrust.fwd);
                }
                else
                {
                    newSpeed = Mathf.Clamp(moveSpeed - decelMax, -0.667f * rtMax, 1.5f * ftMax);
                    thrusterMoveDirection(eThrust.rev);
                }
                break;

            case speedSetting.bonethird:
                if (moveSpeed + accelMax < -0.333f * rtMax)
                {
                    newSpeed = moveSpeed + accelMax;
                    thrusterMoveDirection(eThrust.fwd);
                }
                else
                {
                    newSpeed = Mathf.Clamp(moveSpeed - decelMax, -0.333f * rtMax, 1.5f * ftMax);
                    thrusterMoveDirection(eThrust.rev);
                }
                break;

            case speedSetting.stop:

                // Stop steps toward zero by decelMax from above or accelMax from below, and snaps
                // to 0 once within one step.
                if (moveSpeed > 0)
                {
                    thrusterMoveDirection(eThrust.rev);
                    if (moveSpeed > decelMax)
                        newSpeed = moveSpeed - decelMax;
                    else
                        newSpeed = 0;
                }
                else if (moveSpeed < 0)
                {

                    thrusterMoveDirection(eThrust.fwd);

                    if (moveSpeed > -accelMax)
                        newSpeed = 0;
                    else
                        newSpeed = moveSpeed + accelMax;
                }
                else
                {
                    newSpeed = 0;
                    thrusterMoveDirection(eThrust.stop);
                }
                break;

            case speedSetting.aonethird:
                if (moveSpeed - decelMax > (0.333f * ftMax))
                {
                    newSpeed = moveSpeed - decelMax;
                    thrusterMoveDirection(eThrust.rev);
                }
                else
                {
                    newSpeed = Mathf.Clamp(moveSpeed + accelMax, -1f * rtMax, 0.333f * ftMax);
                    thrusterMoveDirection(eThrust.fwd);
                }
                break;

            case speedSetting.atwothirds:
                if (moveSpeed - decelMax > (0.667f * ftMax))
                {
                    newSpeed = moveSpeed - decelMax;
                    thrusterMoveDirection(eThrust.rev);
                }
                else
                {
                    newSpeed = Mathf.Clamp(moveSpeed + accelMax, -1 * rtMax, 0.667f * ftMax);
                    thrusterMoveDirection(eThrust.fwd);
                }
                break;

            case speedSetting.stnd:
                if (moveSpeed - decelMax > (1f * ftMax))
                {
                    newSpeed = moveSpeed - decelMax;
                    thrusterMoveDirection(eThrust.rev);
                }
                else
                {
                    newSpeed = Mathf.Clamp(moveSpeed + accelMax, -1 * rtMax, 1 * ftMax);
                    thrusterMoveDirection(eThrust.fwd);
                }
                break;

            case speedSetting.full:
                if (moveSpeed - decelMax > (1.2f * ftMax))
                {
                    newSpeed = moveSpeed - decelMax;
                    thrusterMoveDirection(eThrust.rev);
                }
                else
                {
                    newSpeed = Mathf.Clamp(moveSpeed + accelMax, -1 * rtMax, 1.2f * ftMax);
                    thrusterMoveDirection(eThrust.fwd);
                }
                break;

            case speedSetting.flank:
                {
                    newSpeed = Mathf.Clamp(moveSpeed + accelMax, -1 * rtMax, 1.5f * ftMax);
                    thrusterMoveDirection(eThrust.fwd);
                    break;
                }
        }

        // The helper line length follows the speed magnitude, so newSpeed -1 gives an offset of
        // 2.2.
        moveTgtOffset = Mathf.Abs(newSpeed) * 2.2f;
    }

    /// <summary>
    /// Applies one step straight to moveSpeed using the undamaged shipStats limits, with no engine
    /// or stealth scaling and no slow-down branch: ahead settings only accelerate and clamp, and
    /// astern settings only decelerate and clamp.
    /// </summary>
    public virtual void setNewSpeed()
    {

        shipStats stats = (shipStats)GetComponent(typeof(shipStats));
        float accelMax = stats.accelMax;
        float decelMax = stats.decelMax;
        float ftMax = stats.speedMax;
        float rtMax = stats.reverseSpeedMax;
        
        switch (currentSpeed)
        {

            //====== BACK STOP	
            case speedSetting.bfull:
                moveSpeed = Mathf.Clamp(moveSpeed - decelMax, -1f * rtMax, 1.5f * ftMax);
                thrusterMoveDirection(eThrust.rev);
                break;

            case speedSetting.btwothirds:
                moveSpeed = Mathf.Clamp(moveSpeed - decelMax, -0.667f * rtMax, 1.5f * ftMax);
                thrusterMoveDirection(eThrust.rev);
                break;

            case speedSetting.bonethird:
                moveSpeed = Mathf.Clamp(moveSpeed - decelMax, -0.333f * rtMax, 1.5f * ftMax);
                thrusterMoveDirection(eThrust.rev);
                break;

            //====== STOP	
            case speedSetting.stop:

                // With decelMax 0.5, a speed of -0.4 snaps to 0, while -1 becomes -1 plus
                // accelMax, clamped to at most 0.
                if (Mathf.Abs(moveSpeed) <= decelMax)
                {
                    moveSpeed = 0;
                    thrusterMoveDirection(eThrust.stop);
                }
                else if (moveSpeed > decelMax)
                {
                    moveSpeed = Mathf.Clamp(moveSpeed - decelMax, 0, 1.5f * ftMax);
                    thrusterMoveDirection(eThrust.rev);
                }
                else
                {
                    moveSpeed = Mathf.Clamp(moveSpeed + accelMax, -1f * rtMax, 0);
                    thrusterMoveDirection(eThrust.fwd);
                }
                break;

            //====== AHEAD	
            case speedSetting.aonethird:
                moveSpeed = Mathf.Clamp(moveSpeed + accelMax, -1f * rtMax, 0.333f * ftMax);
                thrusterMoveDirection(eThrust.fwd);
                break;

            case speedSetting.atwothirds:
                moveSpeed = Mathf.Clamp(moveSpeed + accelMax, -1f * rtMax, 0.667f * ftMax);
                thrusterMoveDirection(eThrust.fwd);
                break;

            case speedSetting.stnd:
                moveSpeed = Mathf.Clamp(moveSpeed + accelMax, -1f * rtMax, 1f * ftMax);
                thrusterMoveDirection(eThrust.fwd);
                break;

            case speedSetting.full:
                moveSpeed = Mathf.Clamp(moveSpeed + accelMax, -1f * rtMax, 1.2f * ftMax);
                thrusterMoveDirection(eThrust.fwd);
                break;
            case speedSetting.flank:
                moveSpeed = Mathf.Clamp(moveSpeed + accelMax, -1f * rtMax, 1.5f * ftMax);
                thrusterMoveDirection(eThrust.fwd);
                break;
        }

    }



    public virtual void setNewWeapon()
    {

    }

    /// <summary>
    /// Switches the thruster GameObjects themselves on or off, not only their emission.
    /// </summary>
    public virtual void stealthThrusters(bool on)
    {

        int i= 0;

        for (i = 0; i < fwdThrusters.Length; i++)
        {
            fwdThrusters[i].SetActive(on);
        }
        for (i = 0; i < rearThrusters.Length; i++)
        {
            rearThrusters[i].SetActive(on);

        }
    }

    /// <summary>
    /// fwd emits from the rear thrusters only, rev from the forward ones only, and stop emits from
    /// none. Every thruster object needs a legacy particleEmitter.
    /// </summary>
    public virtual void thrusterMoveDirection(eThrust rear)
    {

        for (int i = 0; i < fwdThrusters.Length; i++)
        {
            if (rear == eThrust.fwd)
            {
                fwdThrusters[i].particleEmitter.emit = false;
            }
            else if (rear == eThrust.rev)
            {

                fwdThrusters[i].particleEmitter.emit = true;
            }
            else
                fwdThrusters[i].particleEmitter.emit = false;

        }
        for (int i = 0; i < rearThrusters.Length; i++)
        {
            if (rear == eThrust.fwd)
            {
                rearThrusters[i].particleEmitter.emit = true;
            }
            else if (rear == eThrust.rev)
            {
                rearThrusters[i].particleEmitter.emit = false;

            }
            else
                rearThrusters[i].particleEmitter.emit = false;
        }

    }

    /// <summary>
    /// Every turretControl on this object or its children fires the same shellType, and then one
    /// gun sound plays.
    /// </summary>
    public virtual void fireWeapons(int shellType)
    {
        attachedToProjectile = false;
        Component[] turrets = null;
        turrets = GetComponentsInChildren(typeof(turretControl)) as Component[];

        foreach (turretControl TC in turrets)
        {

            TC.fireProjectile(shellType);

        }
        fireguns.Play();
    }

    public virtual void fireMissiles(Transform tgt, int num, bool titan)
    {

        Debug.Log("Fire Missiles Tracker");

        // Clears the slots first so that detonateMissile only reaches this salvo.
        for (int j = 0; j < missileObj.Length; j++)
        {

            missileObj[j] = null;

        }

        // Any num above 0 launches one missile, Titan or EMP. Only Titans add second and third
        // missiles, so an EMP salvo is at most one.
        if (num > 0)
        {
            if (titan)
            {
                clone = (Rigidbody)Instantiate(missTitan, missSpawnPt.transform.position, missSpawnPt.transform.rotation);
                ((missileGuidance)clone.GetComponent(typeof(missileGuidance))).type = eMissileType.titan;
                missileObj[0] = clone.gameObject;


            }
            else
            {

                clone = (Rigidbody)Instantiate(missEMP, missSpawnPt.transform.position, missSpawnPt.transform.rotation);
                ((missileGuidance)clone.GetComponent(typeof(missileGuidance))).type = eMissileType.EMP;
                Debug.Log("Firing missEMP");
                missileObj[0] = clone.gameObject;

            }

            // Only this first missile can attach the camera, and only while the follow camera is
            // active.
            if (((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).curCamera == eCurCamera.followCam)
                ((missileGuidance)clone.GetComponent(typeof(missileGuidance))).canAttachCamera = true;

            // The launch push is along the missile's own up axis.
            clone.AddForce(clone.transform.up * 25);
            ((missileGuidance)clone.GetComponent(typeof(missileGuidance))).launchMissile(tgt, true);
        }

        if (titan)
        {

            if (num > 1)
            {
                // Extra Titans spawn offset by plus or minus (0.075, 0, 0.075) from the first one
                // and get slightly stronger pushes.
                clone = (Rigidbody)Instantiate(missTitan, missSpawnPt.transform.position + new Vector3(0.075f, 0f, 0.075f), missSpawnPt.transform.rotation);
                clone.AddForce(clone.transform.up * 25.2f);
                ((missileGuidance)clone.GetComponent(typeof(missileGuidance))).launchMissile(tgt, true);
                missileObj[1] = clone.gameObject;
            }
            if (num > 2)
            {
                clone = (Rigidbody)Instantiate(missTitan, missSpawnPt.transform.position - new Vector3(0.075f, 0f, 0.075f), missSpawnPt.transform.rotation);
                clone.AddForce(clone.transform.up * 25.5f);
                ((missileGuidance)clone.GetComponent(typeof(missileGuidance))).launchMissile(tgt, true);

                missileObj[2] = clone.gameObject;
            }
        }
    }

    /// <summary>
    /// Hides the missile canvas, then detonates each missile still held in a slot.
    /// </summary>
    public virtual void detonateMissile()
    {
        ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).Canvas_Missile.SetActive(false);

        for (int j = 0; j < missileObj.Length; j++)
        {

            if (missileObj[j] != null)
                ((missileGuidance)missileObj[j].GetComponent(typeof(missileGuidance))).detonateMissile();


        }
    }

    /// <summary>
    /// Forwards the state to the shieldControl on shieldBubble.
    /// </summary>
    public virtual void shieldsActive(bool on)
    {

        ((shieldControl)shieldBubble.GetComponent(typeof(shieldControl))).setShieldState(on);

    }

    public virtual bool getShieldState()
    {

       // Reads the state from the same shieldControl that shieldsActive sets.
       bool state =  ((shieldControl)shieldBubble.GetComponent(typeof(shieldControl))).shieldsStateOn ;

       Debug.Log("ShieldState" + state);

       return state;

    }

    public virtual void missileDoorsOpen(bool openState, string playing)
    {

        // The door effect plays on every open request, but the animation plays only when the state
        // changes.
        if (openState)
            ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).playMissileDoors(transform.position, transform.rotation);

        if (missileDoorsOpened != openState)
        {
            ((animationControllerS)animObject.GetComponent(typeof(animationControllerS))).missileDoorsOpen(openState, playing);
            missileDoorsOpened = openState;
        }
    }


    /// <summary>
    /// dist is fixed at 1, so moveDist equals the magnitude of moveSpeed, and the thruster sound
    /// plays only when the ship is moving.
    /// </summary>
    public virtual void SetStartMove()
    {
        dist = 1f;
        moveDist = Mathf.Abs((dist * moveSpeed));

        if (moveDist > 0)
            thruster.Play();

        float heading = ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).heading;
        float pitch = ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).pitch;
        float roll = ((MGR_MissionUI)missionUI.GetComponent(typeof(MGR_MissionUI))).roll;

        if (moveDist > 0)
        {
            // Rotation rates shrink as speed grows. With heading 20, rotationSpeed 20.01 and
            // moveSpeed 2, yaw is 20 × 10.005 × 0.0625, about 12.5.
            yaw = heading * (rotationSpeed / moveDist) * rotCoefficient;
            this.pitch = pitch * (rotationSpeed / moveDist) * rotCoefficient;
            this.roll = roll * (rotationSpeed / moveDist) * rotCoefficient;
        }
        else
        {
            // At zero speed the division is skipped, and moveDist is set to 1.
            yaw = heading * rotationSpeed * rotCoefficient;
            this.pitch = pitch * rotationSpeed * rotCoefficient;
            this.roll = roll * rotationSpeed * rotCoefficient;
            moveDist = 1f;
        }

       
        rotation = new Vector3(-this.pitch, yaw, -this.roll);	
		
		// Hands control to Update, which moves the ship toward the move target.
		startMove = 1;

        // Unlike setMoveCollider, this does not reset the hit counters.
        if (moveCollider != null)
        moveCollider.SetActive(true);

	}

    
}
