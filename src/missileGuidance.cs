using UnityEngine;

/// <summary>
/// A guided missile. Once launched it homes on its target; a titan missile damages the target as a
/// shell does, an EMP missile puts it under EMP. detonateMissile blows it up where it is.
/// </summary>
[System.Serializable]
public class missileGuidance : MonoBehaviour {

	public eMissileType type;
	public bool canAttachCamera;
	public Transform target;
	public float speed = 4f;
	/// <summary>
	/// Titan damage before armour is weighed.
	/// </summary>
	public float damage = 20f;
	public GameObject launcher;

	public virtual void launchMissile (Transform tgt, bool bayFire) {
		MGR_MissionUI missionUI = (MGR_MissionUI)GameObject.Find("MGR_Mission_UI").GetComponent(typeof(MGR_MissionUI));
		target = tgt;
		launcher = missionUI.currentControlledShip;
		if (canAttachCamera)
			((mouseOrbitS)missionUI.mainCamera.GetComponent(typeof(mouseOrbitS))).setFocusProjectile(gameObject, launcher, tgt.gameObject);
		Debug.Log("Missile launched at " + tgt.gameObject);
	}

	public virtual void FixedUpdate () {
		// With its target gone, the missile is spent.
		if (target == null)
			Destroy(gameObject);
		else
			transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
	}

	public virtual void OnCollisionEnter (Collision hit) {
		if (target == null || hit.gameObject != target.gameObject)
			return;
		shipStats stats = (shipStats)hit.gameObject.GetComponent(typeof(shipStats));
		if (type == eMissileType.EMP) {
			stats.affectedByEMP = true;
			Debug.Log("EMP hit " + hit.gameObject);
		}
		else
			stats.damageShip(damage, 0, eProjectileType.missileTitan, false);
		detonateMissile();
	}

	public virtual void detonateMissile () {
		MGR_MissionUI missionUI = (MGR_MissionUI)GameObject.Find("MGR_Mission_UI").GetComponent(typeof(MGR_MissionUI));
		missionUI.playGfxExplosion(eExplosion.small, transform.position, transform.rotation);
		target = null;
		Destroy(gameObject);
	}
}
