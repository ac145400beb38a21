/*
 * Stores a mission number and display object references; Start is empty.
 */
using UnityEngine;

[System.Serializable]
public class campaignMissionControl : MonoBehaviour {
	public int missionNumber = 0;
	public GameObject dispCampaignText;
	public GameObject[] dispVictorySlots;

	void Start () {
	
	}

}
