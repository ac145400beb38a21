/*
 * Keeps the camera aimed at a target while orbiting it, when scriptActive.
 */
using UnityEngine;

[System.Serializable]
public class FE_CameraOrbitaroundShip : MonoBehaviour
{
	public GameObject	target;
	public float		speedMod 		= 0.05F;
	public bool			scriptActive	= true;

	public void Start () 
	{
		transform.LookAt(target.transform.position);
	}
	
	public void Update()
	{
		if (scriptActive)
		{
			transform.LookAt(target.transform.position);
			// Rotates around world Y; at speedMod 0.05 that is 20 × 0.05 = 1 degree per second.
			transform.RotateAround (target.transform.position, new Vector3(0, 1, 0), 20 * Time.deltaTime * speedMod);
		}
	}
}
