/*
 * Builds achievement IDs and progress values from the saved achievement count and signs the local
 * user in to the platform's social service. It then sends each award to Game Center on iPhone, or
 * to the tacticsSteam component on Windows. Start must run first, because it fills both arrays and
 * finds MGR_Game by name, and ReportAchievement uses all three.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

[System.Serializable]
public class achievements : MonoBehaviour
{
    public GameObject MGR_Game;
    public GameObject saveGame;
    public GameObject MGR_Steam;
    public string[] achievementID;
    public int[] pointsAwarded;
    public float  points = 3000f;

    public void Start()
    {
        saveGame = GameObject.Find("SaveGame");
        MGR_Game = GameObject.Find("MGR_Game_Test");

        //Create Achievement Stringns
        int val = saveGame.GetComponent<persistantSave>().totalAchievements;
        // Both arrays have the length of totalAchievements, so an index passed to
        // ReportAchievement must be below that count.
        achievementID = new string[val];
        pointsAwarded = new int[val];
        for (int i = 0; i < val; i++)
        {
            // The #00 format pads to at least two digits: index 5 gives ach_05 and index 12 gives
            // ach_12.
            achievementID[i] = "ach_" + i.ToString("#00");
            // Social.ReportProgress reads this value as a percentage, so 100 reports each
            // achievement as complete.
            pointsAwarded[i] = 100;
        }

        // On success the username, ID and underage flag are joined into one string and stored on
        // the MGR_GameS component.
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                Debug.Log("Authentication successful");
                string userInfo = "Username: " + Social.localUser.userName +
                    "\nUser ID: " + Social.localUser.id +
                    "\nIsUnderage: " + Social.localUser.underage;
                Debug.Log(userInfo);
                MGR_Game.GetComponent<MGR_GameS>().userInfo = userInfo;
            }
            else
                Debug.Log("Authentication failed");
        });

        // Shows the banner to the user when an
        // achievement has already been gained.
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                string userInfo = "Username: " + Social.localUser.userName +
                    "\nUser ID: " + Social.localUser.id +
                    "\nIsUnderage: " + Social.localUser.underage;
                Debug.Log(userInfo);
                MGR_Game.GetComponent<MGR_GameS>().userInfo = userInfo;
                Debug.Log("User authenticated");
            }
            else
                Debug.Log("Failed to authenticate");
        });
    }

    public void ReportAchievement(int idx)
    {
        Debug.Log("Awarded Achievement: " + idx);
        // On platforms other than iPhone and Windows, the award is only logged.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            Social.ReportProgress(achievementID[idx], pointsAwarded[idx], result =>
            {
                Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
            });
        if ((Application.platform == RuntimePlatform.WindowsEditor)||(Application.platform == RuntimePlatform.WindowsPlayer))
            MGR_Game.GetComponent<tacticsSteam>().ReportAchievement(achievementID[idx]);
    }

    public void ResetAllAchievements()
    {
        Debug.Log("Reset Achievements");
        GameCenterPlatform.ResetAllAchievements(resetResult =>
        {
            Debug.Log(resetResult ? "Reset done." : "Reset failed.");
        });
    }
}
