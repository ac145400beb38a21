using UnityEngine;

/// <summary>
/// A drone launched by a ship. It flies at its target and, on reaching it, strikes it by its kind.
/// </summary>
[System.Serializable]
public class droneS : MonoBehaviour {

	public GameObject target;
	public GameObject launcher;
	public eDrone droneType;
	public float speed = 3f;
	/// <summary>
	/// Damage per kind, in eDrone order.
	/// </summary>
	public float[] damage = {10f, 5f, 15f};

	public virtual void launchDrone (GameObject curTarget, GameObject launchedBy, eDrone type) {
		target = curTarget;
		launcher = launchedBy;
		droneType = type;
		Debug.Log("Drone " + type + " launched at " + curTarget);
	}

	public virtual void Update () {
		// With its target gone, the drone is spent.
		if (target == null) {
			Destroy(gameObject);
			return;
		}
		transform.LookAt(target.transform.position);
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target.transform.position) < 0.5f) {
			Debug.Log("Drone struck " + target);
			((shipStats)target.GetComponent(typeof(shipStats))).damageShip(damage[(int)droneType], 0, eProjectileType.none, false);
			target = null;
			Destroy(gameObject);
		}
	}
}
