/*
 * Shifts the object along world Z by dist every frame.
 */
using UnityEngine;

[System.Serializable]
public class FE_MoveTargetShipFwd : MonoBehaviour 
{
	public float		moveSpeed		  = 5.0f;
	public Vector3		end;
	public float		dist			= 1.0F;
	
	public void Start () {}
	
	public void Update () 
	{
		// The step is per frame, so speed follows the frame rate.
		end = gameObject.transform.position + new Vector3(0, 0, dist); 
		gameObject.transform.position = end;
	}
}
