using UnityEngine;

/// <summary>
/// A ship's shield bubble: raised and lowered, flashed when hit and collapsed when driven below
/// zero.
/// </summary>
[System.Serializable]
public class shieldControl : MonoBehaviour {

	public bool shieldsStateOn;
	public float shieldHealth;
	public float maxShieldHealth;

	public virtual void setShieldState (bool on) {
		shieldsStateOn = on;
		gameObject.renderer.enabled = on;
		Debug.Log("Shields " + (on ? "up" : "down"));
	}

	/// <summary>
	/// The bubble shows how much of the shields is left.
	/// </summary>
	public virtual void flashShieldsEffect () {
		Debug.Log("Shields hit: " + shieldHealth + " of " + maxShieldHealth);
	}

	public virtual void shieldsCollapse () {
		Debug.Log("Shields collapsed");
		setShieldState(false);
	}
}
