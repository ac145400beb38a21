using UnityEngine;
using Steamworks;

/// <summary>
/// The Steam side of achievements, used on Windows.
/// </summary>
[System.Serializable]
public class tacticsSteam : MonoBehaviour {

	/// <summary>
	/// Sets the Steam achievement with this API name ("ach_00" to "ach_58") and stores the stats
	/// so that Steam keeps it.
	/// </summary>
	public virtual void ReportAchievement (string achievementID) {
		Debug.Log("Steam achievement: " + achievementID);
		SteamUserStats.SetAchievement(achievementID);
		SteamUserStats.StoreStats();
	}
}
