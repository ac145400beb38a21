using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dock's requisition canvas: tells the player when the ship in focus is delivered or
/// repaired.
/// </summary>
[System.Serializable]
public class cRequisitionS : MonoBehaviour {

	public GameObject dispMessage;

	public virtual void messageShipDelivered (GameObject ship) {
		dispMessage.GetComponent<Text>().text = ((shipStats)ship.GetComponent(typeof(shipStats))).shipName + " DELIVERED";
	}

	public virtual void messageShipRepaired (GameObject ship) {
		dispMessage.GetComponent<Text>().text = ((shipStats)ship.GetComponent(typeof(shipStats))).shipName + " REPAIRED";
	}
}
