using UnityEngine;

/// <summary>
/// What is left in a level slot of a ship that was destroyed, withdrew or self-destructed.
/// </summary>
[System.Serializable]
public class markerStats : MonoBehaviour {

	public eShipID shipID;
	public string shipName;
	public eAffiliation affiliation;
	public usfShips shipTypeUSF;
	public nanShips shipTypeNAN;
	public eShipType shipType;
	public Sprite shipSprite;
	public int whichSlot;
	public int whichPlayer;
	public eStatus finalStatus;
}
