/*
 * Moves a repair vehicle between its attach point and a ship's repair point, toggling sparks and
 * recording the assignment. repairShip with true places it offset from the target, tilts it 45
 * degrees and stores section, slip and ship; with false it returns to attachPt and levels its
 * tilt. FixedUpdate releases it through repairShip(false) once the assigned ship's shipStats
 * reports underRepair as false.
 */
using UnityEngine;

[System.Serializable]
public class MCVControl : MonoBehaviour
{
	public GameObject	sparks;
	public GameObject	attachPt;

	public bool			assigned = false;

	public GameObject	shipAssigned;
	public int			section;
	public eSizeSlip	sizeSlip;
	public int			slipNo;
	
	public void activateSparks (bool onState) { sparks.SetActive(onState); }
	
	public void repairShip ( bool		onState,
							GameObject	targetPt,
							int			sectionNo,
							int			slip,
							eSizeSlip	size,
							GameObject	shipToAssign)
	{
		activateSparks(onState);
		if (onState == true)
		{
			Debug.Log("MCV Assigned");
			transform.position = targetPt.transform.position;
			// Offsets are applied in local space after copying the target's world position.
			Vector3	localPosition	= transform.localPosition;
			localPosition.y			+= 0.35f;
			localPosition.z			-= 0.2f;
			transform.localPosition	= localPosition;

			Quaternion	rotation	= transform.rotation;
			Vector3	angles			= rotation.eulerAngles;
			angles.x				= 45;
			rotation.eulerAngles	= angles;
			transform.rotation		= rotation;
					
			section			= sectionNo;
			slipNo			= slip;
			sizeSlip		= size; 
			shipAssigned	= shipToAssign;

			assigned		= true;
		}
		else
		{
			transform.position = attachPt.transform.position;

			Quaternion	rotation	= transform.rotation;
			Vector3	angles			= rotation.eulerAngles;
			angles.x				= 0;
			rotation.eulerAngles	= angles;
			transform.rotation		= rotation;
			assigned				= false;
		}
	}

	public void FixedUpdate()
	{
		if (shipAssigned != null && assigned == true) 
		{
			// Looked up each physics step; the assigned ship must carry shipStats.
			shipStats script = shipAssigned.GetComponent (typeof(shipStats)) as shipStats;
			if (script.underRepair == false)
			{
				assigned = false;
				repairShip(false, attachPt, 0, 0, eSizeSlip.DD, null);
			}
		}
	}
}
