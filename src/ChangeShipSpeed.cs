/*
 * Finds the ShipMove component on another object in Awake, then sets its startMove to one in
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class ChangeShipSpeed : MonoBehaviour
{
	ShipMove	anotherScript;
	public GameObject	otherGameObject;


	public void Awake () 
	{
		
     	// If otherGameObject has no ShipMove, anotherScript stays null and Start throws.
     	anotherScript = (ShipMove) otherGameObject.GetComponent(typeof(ShipMove));
     	Debug.Log("othership is" + otherGameObject);
     	Debug.Log("otherscript is" + anotherScript);
     	         
  	}
     public void Start () 
     {
		float	speed 	= 1.0F;

     	 // The float 1.0 truncates to the int 1.
     	 anotherScript.startMove = (int) speed;
     	         
     }
}
