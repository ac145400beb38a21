using UnityEngine;

/////////////////
/////////
/// This class deals more with the actual spawning of the Ship - where they are stationed, which objects around them they use, and their initial actions


[System.Serializable]
public class shipSpawn : MonoBehaviour {
	//GameObject configuration
	public GameObject turretObj;
	/// <summary>
	/// Placement points for turretObj; this class never reads either field.
	/// </summary>
	public GameObject[] turretPts;
	
	public int amtOfTurrets;
	
	public void Awake(){
	}
}
