using UnityEngine;

/// <summary>
/// The battle and dock camera: orbits its focus at distance, glides to targetDistance while
/// translateView is on, follows a shell or missile that carries it, and turns with the player's
/// drag while it may.
/// </summary>
[System.Serializable]
public class mouseOrbitS : MonoBehaviour {

	public GameObject focus;
	/// <summary>
	/// Where the camera goes back to when a shell it follows is gone.
	/// </summary>
	public GameObject returnFocus;
	public GameObject enemyLookAt;
	public bool scriptActive = true;
	public bool canInteract;
	public bool oktoOrbit = true;
	public bool translateView;
	public float distance = 10f;
	public float targetDistance = 2.5f;
	public float glideSpeed = 5f;
	public float scrollSpeed = 2f;
	// Orbit angles in degrees, around the focus.
	public float xAngle;
	public float yAngle = 15f;
	public Vector3 lastMouse;

	public virtual GameObject getFocus () {
		return focus;
	}

	public virtual void setFocus (GameObject target) {
		focus = target;
	}

	/// <summary>
	/// Rides the projectile; when it is gone the camera goes back to the attacker.
	/// </summary>
	public virtual void setFocusProjectile (GameObject projectile, GameObject attacker, GameObject target) {
		focus = projectile;
		returnFocus = attacker;
		Debug.Log("Camera follows shell at " + target);
	}

	public virtual void LateUpdate () {
		if (!scriptActive)
			return;

		if (focus == null && returnFocus != null) {
			focus = returnFocus;
			returnFocus = null;
		}

		if (translateView) {
			float step = glideSpeed * Time.deltaTime;
			if (Mathf.Abs(distance - targetDistance) <= step) {
				distance = targetDistance;
				translateView = false;
				enemyLookAt = null;
			}
			else if (distance > targetDistance)
				distance -= step;
			else
				distance += step;
		}

		// A drag turns the camera around its focus, scrollSpeed degrees per pixel.
		if (canInteract && oktoOrbit && Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0)) {
			xAngle += (Input.mousePosition.x - lastMouse.x) * scrollSpeed;
			yAngle = Mathf.Clamp(yAngle - (Input.mousePosition.y - lastMouse.y) * scrollSpeed, -80f, 80f);
		}
		lastMouse = Input.mousePosition;

		if (focus == null)
			return;
		transform.rotation = Quaternion.Euler(yAngle, xAngle, 0);
		transform.position = focus.transform.position;
		transform.Translate(Vector3.forward * -distance);
		if (enemyLookAt != null)
			transform.LookAt(enemyLookAt.transform.position);
	}
}
