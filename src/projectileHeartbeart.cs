using UnityEngine;

/// <summary>
/// A shell from a turret. When it hits a ship other than the one firing, it damages that ship by
/// its type and calibre, on the shields while they are up and else on the hull, and goes. A shell
/// that carried the camera hands it back to the firing ship.
/// </summary>
[System.Serializable]
public class projectileHeartbeart : MonoBehaviour {

	public eProjectileType shellType;
	public float shellSize;
	public bool camAttached;
	/// <summary>
	/// The ship whose turret fired it.
	/// </summary>
	public GameObject firedBy;
	/// <summary>
	/// Damage every shell does before its type and calibre are weighed against the armour.
	/// </summary>
	public float baseDamage = 1f;

	public virtual void OnCollisionEnter (Collision hit) {
		MGR_MissionUI missionUI = (MGR_MissionUI)GameObject.Find("MGR_Mission_UI").GetComponent(typeof(MGR_MissionUI));
		shipStats target = (shipStats)hit.gameObject.GetComponentInParent(typeof(shipStats));
		if (target != null && target.gameObject == firedBy)
			return;

		if (target != null) {
			Debug.Log("Shell hit " + target.gameObject);
			if (((ShipMove)target.GetComponent(typeof(ShipMove))).getShieldState())
				target.damageShields(baseDamage, shellSize, shellType);
			else
				target.damageShip(baseDamage, shellSize, shellType, false);
			missionUI.playImpact(transform.position, transform.rotation);
		}
		else if (hit.gameObject.tag != "Asteroid")
			return;

		if (camAttached) {
			((mouseOrbitS)missionUI.mainCamera.GetComponent(typeof(mouseOrbitS))).setFocus(missionUI.currentControlledShip);
			((ShipMove)missionUI.currentControlledShip.GetComponent(typeof(ShipMove))).attachedToProjectile = false;
		}
		Destroy(gameObject);
	}
}
