/*
 * Aims a ship turret, draws its sighting line and fires its shells. rotateTurrets yaws the body
 * and pitches the gun within set limits. checkTargetRendererViability repeats those limit tests to
 * set okToFire, which fireProjectile checks before it spawns anything. Shells are physics bodies
 * pushed by a force that scales with the ship's calibre, and the follow camera may be pointed at
 * them. Calibres of 12 or more arm a second salvo, which Update fires half a second later using
 * the shared fields fireTwice, fireTime, fireDelayTime and holdShellType.
 */
using UnityEngine;

[System.Serializable]
public class turretControl : MonoBehaviour {

	public GameObject MGR_Mission_UI;

	/// <summary>
	/// turretBody yaws about its local Y axis and gunCenter pitches about its local X axis, and
	/// rotateTurrets resets both to identity at the start of every call.
	/// </summary>
	public GameObject turretBody;
	public GameObject gunCenter;
	public GameObject [] barrel;
	public GameObject laserEmit;
	public GameObject laserTgt;
	/// <summary>
	/// Inclusive yaw limits in degrees. A starboard turret (portSide 0) accepts
	/// body_minZ..body_maxZ, and a port turret accepts the mirrored range -body_maxZ..-body_minZ.
	/// </summary>
	public float body_maxZ = 180.0f;
	public float body_minZ;
	/// <summary>
	/// Inclusive pitch limits in degrees. Outside them the gun stays level and okToFire is cleared.
	/// </summary>
	public float gun_minX = 21.5f;
	public float gun_maxX = 50.0f;
	public int turretNo;
	public Rigidbody [] projectile;
	/// <summary>
	/// Force magnitude passed to AddForce, recomputed from calibre in fireProjectile for shell
	/// types 1 to 4.
	/// </summary>
	private float speed = 100.0f;
	/// <summary>
	/// Sideways spacing of the two outer shells in the three-shell spread.
	/// </summary>
	public float turretOffset = 0.02f;
	/// <summary>
	/// 0 aims the turret when rotateTurrets gets up true, and 1 aims it when up is false, with the
	/// pitch negated.
	/// </summary>
	public int reverseDirection;
	/// <summary>
	/// 0 fires a three-shell spread from barrel[0], and any other value fires one projectile from
	/// each barrel.
	/// </summary>
	public int discreteBarrels;
	public int pitchOffset;
	public Rigidbody clone;
	public LineRenderer targetRenderer;
	public LineRenderer tRenderer;
	public bool targetLineVisible;
	public int portSide;
	/// <summary>
	/// Calibre, which also scales the sighting range: laserTgt and the probe raycasts reach 3 *
	/// gunSize, which is 24 units at the default of 8.
	/// </summary>
	public float gunSize = 8.0f;
	public int weaponPriority = 1; 
	/// <summary>
	/// Written by checkTargetRendererViability and read first by fireProjectile, which does nothing
	/// while it is false.
	/// </summary>
	public bool okToFire = true;
	public bool lineVisible;
	public bool bothSides;
	/// <summary>
	/// This field and the three below carry the delayed second salvo from fireProjectile to Update.
	/// </summary>
	public int holdShellType;
	public bool fireTwice;
	public float fireTime;
	public float fireDelayTime;
	public bool attachedToProjectile;
	

	/// <summary>
	/// Only turrets whose parent ShipMove has a missionUI get a sighting line. rotateTurrets,
	/// activateTargetLine and Update all use targetRenderer, so they rely on this having run.
	/// laserTgt is placed 3 * gunSize ahead of the emitter using gunSize as it stands now, before
	/// any determineGunSize call.
	/// </summary>
	public virtual void Start () {
			
		if (((ShipMove)GetComponentInParent(typeof(ShipMove))).missionUI != null) {

			Debug.Log("Instantiate targetRenderer");
			targetRenderer = Instantiate(tRenderer, transform.position, transform.rotation) as LineRenderer;
	
			laserTgt.transform.position = laserEmit.transform.position;
			laserTgt.transform.rotation = laserEmit.transform.rotation;
			laserTgt.transform.Translate(Vector3.forward * 3.0f * gunSize);

		}
	}

	/// <summary>
	/// Aims only when up matches reverseDirection (0 with up true, 1 with up false), then refreshes
	/// and colours the sighting line if it is shown.
	/// </summary>
	public virtual void rotateTurrets (float heading,float pitch,bool up) {
	
		// Resetting first means that a heading or pitch outside its limits, or a call whose up
		// flag doesn't match, leaves that part at rest.
		turretBody.transform.localRotation = Quaternion.Euler(0, 0, 0);
		gunCenter.transform.localRotation = Quaternion.Euler(0, 0, 0);

		if (reverseDirection == 0 && up != false) {
			if (portSide == 0) {
				if (!(heading < body_minZ) && !(heading > body_maxZ)) 
					turretBody.transform.localRotation	= Quaternion.Euler(0, heading, 0);
			} else {
				 // Example: with limits 0 and 180 and portSide 1, a heading of -90 is accepted and
				 // a heading of 90 is rejected.
				 if (!(heading < -body_maxZ) && !(heading > -body_minZ))
				 	turretBody.transform.localRotation	= Quaternion.Euler(0, heading, 0);
			}
			
			// bothSides adds a test on magnitude after the side test. With limits 0 and 180,
			// headings of 90 and -90 both pass.
			if (bothSides) {
				if (!(Mathf.Abs(heading) < Mathf.Abs(body_minZ)) && !(Mathf.Abs(heading) > Mathf.Abs(body_maxZ))) 
						turretBody.transform.localRotation	= Quaternion.Euler(0, heading, 0);
			}
	
			// Example: a pitch of 30 with a pitchOffset of 5 gives an X rotation of 35.
			if (!(pitch < gun_minX) && !(pitch > gun_maxX)) 
					gunCenter.transform.localRotation 	= Quaternion.Euler(pitch+pitchOffset, 0, 0);
		} else {
		// In reversed mode the pitch is negated, so a pitch of 30 with an offset of 5 gives -25.
		if (reverseDirection == 1 && !up) {
			if (portSide == 0){
				if (!(heading < body_minZ) && !(heading > body_maxZ)) 
					turretBody.transform.localRotation	= Quaternion.Euler(0, heading, 0);
				else 
					turretBody.transform.localRotation	= Quaternion.Euler(0, 0, 0);
			} else {
				 if (!(heading < -body_maxZ) && !(heading > -body_minZ))
				 	turretBody.transform.localRotation	= Quaternion.Euler(0, heading, 0);
				 else 
					 turretBody.transform.localRotation	= Quaternion.Euler(0, 0, 0);
			}
			
			if (bothSides) {
				if (!(Mathf.Abs(heading) < Mathf.Abs(body_minZ)) && !(Mathf.Abs(heading) > Mathf.Abs(body_maxZ))) 
						turretBody.transform.localRotation	= Quaternion.Euler(0, heading, 0);
			}
	
			if (!(pitch < gun_minX) && !(pitch > gun_maxX)) 
					gunCenter.transform.localRotation 	= Quaternion.Euler(-pitch+pitchOffset, 0, 0);
		}
		}
		// The line runs from laserEmit to laserTgt. The viability check may then hide it and clear
		// okToFire, even though the turret was just aimed.
		if (targetLineVisible) {
			
			targetRenderer.enabled = true;
			
			Vector3 lineStart = laserEmit.transform.position;
			targetRenderer.SetWidth(0.005f,0.005f);
			
		    targetRenderer.SetPosition(0, lineStart);
	
			Vector3 lineEnd = laserTgt.transform.position;

			targetRenderer.SetPosition(1, lineEnd);
			checkTargetRendererViability(heading, pitch);
	
			MGR_Mission_UI = ((ShipMove)GetComponentInParent(typeof(ShipMove))).missionUI;
			RaycastHit probeLaserHit;
			probeLaserHit = new RaycastHit();
			// The line is red by default. It turns green only when a ray from gunCenter along its
			// forward axis hits any collider within 3 * gunSize.
			targetRenderer.renderer.material = ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).matRed;
			if (Physics.Raycast(gunCenter.transform.position,gunCenter.transform.forward,out probeLaserHit,3.0f*gunSize)) 
				targetRenderer.renderer.material = ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).matGreen;
				

		} else targetRenderer.enabled = false;


	} 

	/// <summary>
	/// Shows or hides the sighting line. On show it places the endpoints and runs the viability
	/// check, which can hide the line again and set okToFire. Hiding leaves okToFire as it was.
	/// </summary>
	public virtual void activateTargetLine(bool vis, float heading, float pitch) {

		targetLineVisible = vis;
		targetRenderer.enabled = vis;
		if (vis) {
			Vector3 lineStart = laserEmit.transform.position;
			targetRenderer.SetWidth(0.005f,0.005f);
			
		    targetRenderer.SetPosition(0, lineStart);
	
			Vector3 lineEnd = laserTgt.transform.position;
			targetRenderer.SetPosition(1, lineEnd);
			checkTargetRendererViability(heading, pitch);
		}
	}
	
	/// <summary>
	/// Each frame, moves the line endpoints while the line is shown (without rechecking viability)
	/// and counts down a pending second salvo.
	/// </summary>
	public virtual void Update () {
			
		if (targetLineVisible) {
			Vector3 lineStart = laserEmit.transform.position;

			targetRenderer.SetPosition(0, lineStart);
			
			Vector3 lineEnd = laserTgt.transform.position;

			targetRenderer.SetPosition(1, lineEnd);
		}
		// fireTwice is still true during this call, so fireProjectile skips the camera handling
		// and clears it itself. If okToFire is false by then, no shell spawns, but the salvo is
		// still cancelled here.
		if (fireTwice) {
			fireTime += Time.deltaTime;
			if (fireTime > fireDelayTime) {
					fireProjectile(holdShellType);
					fireTime = 0;
					((ShipMove)GetComponentInParent(typeof(ShipMove))).fireguns.Play();
					fireTwice = false;
			}	
		}
	}
	
	/// <summary>
	/// Starts from hidden and not ready, enables both on a passing heading test, then lets the
	/// pitch test veto them. The up flag is not consulted.
	/// </summary>
	public virtual void checkTargetRendererViability(float heading, float pitch) {
			
			targetRenderer.enabled = false;
			okToFire = false;
			// Both branches apply the same tests, so the result depends only on portSide,
			// bothSides and the limits.
			if (reverseDirection == 0) {
				if (portSide == 0) {
					if (!(heading < body_minZ) && !(heading > body_maxZ)) { 
									targetRenderer.enabled = true;
									okToFire = true;
					}
				} else {
					if (!(heading < -body_maxZ) && !(heading > -body_minZ)) {
									targetRenderer.enabled = true;
									okToFire = true;
					}
				}
			
				if (bothSides) {
					if (!(Mathf.Abs(heading) < Mathf.Abs(body_minZ)) && !(Mathf.Abs(heading) > Mathf.Abs(body_maxZ))) {
									targetRenderer.enabled = true;
									okToFire = true;
					}
				}

				// Checked last so that an out-of-range pitch overrides any heading result.
				if (pitch < gun_minX || pitch > gun_maxX){ 
									targetRenderer.enabled = false;
									okToFire = false;
				}
			} else {

				if (portSide == 0) {
					if (!(heading < body_minZ) && !(heading > body_maxZ)) { 
									targetRenderer.enabled = true;
									okToFire = true;
					}
				} else {
					if (!(heading < -body_maxZ) && !(heading > -body_minZ)) {
									targetRenderer.enabled = true;
									okToFire = true;
					}
				}
			
				if (bothSides) {
					if (!(Mathf.Abs(heading) < Mathf.Abs(body_minZ)) && !(Mathf.Abs(heading) > Mathf.Abs(body_maxZ))) {
									targetRenderer.enabled = true;
									okToFire = true;
					}
				}

				if (pitch < gun_minX || pitch > gun_maxX){ 
									targetRenderer.enabled = false;
									okToFire = false;
				}
			}

	} 
	
	/// <summary>
	/// Picks the calibre from the parent shipStats by weaponPriority (1 to 3). Any other value
	/// returns 0, which makes the speed and the probe range 0.
	/// </summary>
	public virtual float determineGunSize() {
		float result = 0;
		switch (weaponPriority) {
			case 1:
				result = ((shipStats)GetComponentInParent(typeof(shipStats))).caliberMainGuns;
			break;
			case 2:
				result = ((shipStats)GetComponentInParent(typeof(shipStats))).caliberMainGuns2;
			break;
			case 3:
				result = ((shipStats)GetComponentInParent(typeof(shipStats))).caliberMainGuns3;
			break;
			
		}
		
		return result;
	}
	
	public virtual void fireProjectile (int shellType) {
		 
		// An early return here also skips arming the second salvo.
		if (!okToFire) return;
		
		 
		// Speed uses this ship's calibre: 12.5 gives 100 * 12.5 * 0.25 = 312.5.
		gunSize = determineGunSize();
		switch (shellType) {
			case 1: 
				// A shellType outside 1..4 keeps the previous speed.
				speed = 100.0f*gunSize*0.25f;
			break;
			case 2:
				speed = 100.0f*gunSize*0.25f;
			break;
			case 3:
				speed = 100.0f*gunSize*0.25f;
			break;
			case 4:
				speed = 100.0f*gunSize*0.25f;
			break;
		}
		
		int destroyTime;
		RaycastHit probeHit;
		// Spread mode: the camera logic below looks only at the centre shell.
		if (discreteBarrels == 0) {
			Debug.Log("Speed:"+speed);
			
				// shellType 1 picks element 0, so shellType must run from 1 to projectile.Length.
				// Each shell is tagged with its type, its calibre and the firing ship's
				// GameObject, pushed along the barrel's forward axis, and destroyed after 6
				// seconds.
				clone = Instantiate(projectile[shellType-1],barrel[0].transform.position,barrel[0].transform.rotation) as Rigidbody;
				((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).shellType = (eProjectileType)shellType;
				gunSize = determineGunSize();
				((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).shellSize = gunSize;
				((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).firedBy = GetComponentInParent(typeof(ShipMove)).gameObject;
				clone.AddForce(barrel[0].transform.forward*speed);

				destroyTime = 6;
				Destroy(clone.gameObject,destroyTime);
				
				MGR_Mission_UI = ((ShipMove)GetComponentInParent(typeof(ShipMove))).missionUI;
				 
				
				// The camera follows only with the follow camera active, and never on the delayed
				// second salvo, when fireTwice is true.
				if (((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).curCamera == eCurCamera.followCam
				&& !fireTwice) {
					probeHit = new RaycastHit();
					// Any collider within 3 * gunSize counts as a hit here. The camera then tracks
					// the shell toward the hit object, and the shell and ship are marked attached.
					if (Physics.Raycast(gunCenter.transform.position,gunCenter.transform.forward,out probeHit,3.0f*gunSize)) {
						Debug.Log("Tag Probe Hit:"+probeHit.collider.tag);
						Debug.Log("Probe Hit Obj : "+probeHit.collider.gameObject);
						Debug.Log("Probe Hit Collider : "+probeHit.collider);
						((mouseOrbitS)((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).mainCamera.GetComponent(typeof(mouseOrbitS))).setFocusProjectile(clone.gameObject,((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).currentControlledShip,probeHit.collider.gameObject);
						 
						Debug.Log("Enemy Target: "+probeHit.collider.gameObject);
						Debug.Log("Friendly Attacker: "+((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).currentControlledShip);
						((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).camAttached = true;
						((ShipMove)GetComponentInParent(typeof(ShipMove))).attachedToProjectile = true;
						
					}
					// This flag lives on ShipMove, and this method only ever sets it to true, so a
					// flag still set from an earlier shot also skips the plain focus.
					if (!((ShipMove)GetComponentInParent(typeof(ShipMove))).attachedToProjectile) {
						Debug.Log("Shot misses");
						((mouseOrbitS)((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).mainCamera.GetComponent(typeof(mouseOrbitS))).setFocus(clone.gameObject);
					}
				}
				
				// The side shells are offset along the barrel's own right axis.
				clone = Instantiate(projectile[shellType-1],barrel[0].transform.position+(barrel[0].transform.right*turretOffset),barrel[0].transform.rotation) as Rigidbody;
				((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).shellType = (eProjectileType)shellType;
				gunSize = determineGunSize();
				((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).shellSize = gunSize;
				((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).firedBy = GetComponentInParent(typeof(ShipMove)).gameObject;
				clone.AddForce(barrel[0].transform.forward*speed);
				Destroy(clone.gameObject,6);
				
				clone = Instantiate(projectile[shellType-1],barrel[0].transform.position-(barrel[0].transform.right*turretOffset),barrel[0].transform.rotation) as Rigidbody;
				((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).shellType = (eProjectileType)shellType;
				gunSize = determineGunSize();
				((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).shellSize = gunSize;
				((projectileHeartbeart)clone.GetComponent(typeof(projectileHeartbeart))).firedBy = GetComponentInParent(typeof(ShipMove)).gameObject;
				clone.AddForce(barrel[0].transform.forward*speed);
				Destroy(clone.gameObject,6);
				
		} else {
		
				// Torpedo mode: one projectile per barrel, each with the same force, lifetime and
				// tags as the spread shells.
				Rigidbody thisTorpedo = null;
				MGR_Mission_UI = ((ShipMove)GetComponentInParent(typeof(ShipMove))).missionUI;
			for (int i = 0;i<barrel.Length;i++) {
		 
			
				thisTorpedo = Instantiate(projectile[shellType-1],barrel[i].transform.position,barrel[i].transform.rotation) as Rigidbody;
				((projectileHeartbeart)thisTorpedo.GetComponent(typeof(projectileHeartbeart))).shellType = (eProjectileType)shellType;
				gunSize = determineGunSize();
				((projectileHeartbeart)thisTorpedo.GetComponent(typeof(projectileHeartbeart))).shellSize = gunSize;
				((projectileHeartbeart)thisTorpedo.GetComponent(typeof(projectileHeartbeart))).firedBy = GetComponentInParent(typeof(ShipMove)).gameObject;
				thisTorpedo.AddForce(barrel[i].transform.forward*speed);
				Destroy(thisTorpedo.gameObject,6);
				
				if (((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).curCamera == eCurCamera.followCam
				&& !fireTwice) {
					// The ray starts from gunCenter, not the barrel, so it gives the same result
					// for every barrel. On an enemy hit each torpedo in turn is passed to
					// setFocusProjectile and marked camAttached.
					if (Physics.Raycast(gunCenter.transform.position,gunCenter.transform.forward,out probeHit,3.0f*gunSize)) {
						Debug.Log("Tag Probe Hit:"+probeHit.collider.tag);
						// Asteroid hits neither track nor attach, and neither does a hit on anything
						// but an enemy ship; those leave the plain focus on the torpedo below.
						if (probeHit.collider.tag != "Asteroid") {
							shipStats probeShip = (shipStats)probeHit.collider.gameObject.GetComponentInParent(typeof(shipStats));
							// A ship counts as an enemy when its shipStats affiliation differs
							// from that of the ship currently under control.
							if (probeShip != null && ((shipStats)((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).currentControlledShip.GetComponent(typeof(shipStats))).affiliation!=probeShip.affiliation) {
								
								((mouseOrbitS)((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).mainCamera.GetComponent(typeof(mouseOrbitS))).setFocusProjectile(thisTorpedo.gameObject,((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).currentControlledShip,probeHit.collider.gameObject);
								 
							Debug.Log("Enemy Target2: "+probeHit.collider.gameObject);
						Debug.Log("Friendly Attacker2: "+((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).currentControlledShip);
					
							((ShipMove)GetComponentInParent(typeof(ShipMove))).attachedToProjectile = true;
							((projectileHeartbeart)thisTorpedo.GetComponent(typeof(projectileHeartbeart))).camAttached = true;
							}
						}
					}
					if (!((ShipMove)GetComponentInParent(typeof(ShipMove))).attachedToProjectile) {
						Debug.Log("Shot misses");
						((mouseOrbitS)((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).mainCamera.GetComponent(typeof(mouseOrbitS))).setFocus(thisTorpedo.gameObject);
					}
				}

			}
		}
		
		
		// Example: a calibre of 12.5 arms a repeat of the same shell type 0.5 seconds later, and
		// Update fires it. That second call finds fireTwice true and clears it, so salvos come in
		// pairs. A calibre of 8 fires once.
		if (gunSize >= 12.0f) {
			if (!fireTwice) {
				fireTwice = true;
				fireTime = 0;
				fireDelayTime = 0.5f;
				holdShellType = shellType;
			} else {
				fireTwice = false;
			}
		} 
	}
	
} 
