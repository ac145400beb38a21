/*
 * Component holding one serializable flag, false by default, for AI activity.
 */
using UnityEngine;

[System.Serializable]
public class AI_Control : MonoBehaviour
{
	public bool	aiActive = false;
}
