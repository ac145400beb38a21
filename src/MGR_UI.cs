using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Front-end menu manager: campaign or skirmish mode, the skirmish CP wallet, the popup and what
/// its buttons do, upgrades bought from the front end and the front-end lights.
/// </summary>
[System.Serializable]
public class MGR_UI : MonoBehaviour {

	public GameObject MGR_Game;
	public GameObject MGR_CampaignUSF;

	// Set by the menu's buttons: campaign or skirmish, and which side's campaign.
	public bool campaignMode;
	public eAffiliation curCampaign;
	public int skirmishCPs;
	public bool canShowRemoveUpgradesPopup;

	public GameObject Canvas_Popup;
	public GameObject dispPopupText;
	/// <summary>
	/// The popup's two buttons; the second is hidden for a one-button popup.
	/// </summary>
	public GameObject[] Button_Popup;
	public eFunc popupFunc;
	public GameObject Canvas_Upgrades;
	public GameObject Canvas_PurchaseCPs;
	public GameObject Canvas_CampaignScreen;

	public GameObject[] sceneLights;
	public bool[] excludedLight;
	public float[] lightIntensityDefault;

	public virtual void Start () {
		MGR_Game = GameObject.Find("MGR_Game_Test");
		MGR_CampaignUSF = GameObject.Find("MGR_CampaignUSF");
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).setInitialValues();
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).showTutorial(eTutorialProgress.intro);
	}

	/// <summary>
	/// The balance of the current mode: the campaign's command points, or the skirmish wallet.
	/// </summary>
	public virtual int getCPs () {
		if (campaignMode)
			return MGR_Game.GetComponent<MGR_GameS>().commandPts;
		return skirmishCPs;
	}

	/// <summary>
	/// The full stock that comes with buying titan missiles, EMP missiles or emergency repairs.
	/// </summary>
	public const int titanMissileStock = 6;
	public const int empMissileStock = 2;
	public const int repairPackStock = 2;

	/// <summary>
	/// Upgrade codes 0 to 13 follow eUpgrade. true marks it in the save and saves, through the
	/// campaign's own acquireUpgrade; false marks it in the skirmish data. Missiles, EMP missiles
	/// and emergency repairs give the ship a full stock in the same table.
	/// </summary>
	public virtual void acquireUpgrade (int shipID, int upgrade, bool writeToSaveFile) {
		persistantSave save = GameObject.Find("SaveGame").GetComponent<persistantSave>();
		skirmishS add = MGR_Game.GetComponent<skirmishS>();
		if (upgrade == (int)eUpgrade.missilesPresent)
			(writeToSaveFile ? save.titanMissiles : add.titanMissiles)[shipID] = titanMissileStock;
		else if (upgrade == (int)eUpgrade.EMPPresent)
			(writeToSaveFile ? save.empMissiles : add.empMissiles)[shipID] = empMissileStock;
		else if (upgrade == (int)eUpgrade.emergencyRepairsPresent)
			(writeToSaveFile ? save.repairPacks : add.repairPacks)[shipID] = repairPackStock;
		if (writeToSaveFile) {
			MGR_CampaignUSF.GetComponent<MGR_CampaignS>().acquireUpgrade(shipID, upgrade, true);
			return;
		}
		bool[][] upgradeFlags = {add.PplasmaAPPresent, add.PplasmaHEASPresent, add.PplasmaSPPresent, add.PmissilesPresent,
			add.PradarRangePresent, add.PantiMissiles, add.PArmorPresent, add.PablativeArmorPresent, add.PcoreUpgradePresent,
			add.PshieldsPresent, add.PstealthPresent, add.PEMPPresent, add.PemergencyRepairsPresent, add.PupgradedDronePresent};
		if (upgrade >= 0 && upgrade < upgradeFlags.Length)
			upgradeFlags[upgrade][shipID] = true;
	}

	/// <summary>
	/// Saves the game's own values under the tags the mission outcome writes them with.
	/// </summary>
	public virtual void saveGameData () {
		MGR_GameS game = MGR_Game.GetComponent<MGR_GameS>();
		ES2.Save(game.commandPts, "starlighttactics.dat?tag=commandPts");
		ES2.Save(game.gamePoints, "starlighttactics.dat?tag=gamePoints");
		ES2.Save(game.USFGamePts, "starlighttactics.dat?tag=USFGamePts");
		ES2.Save(game.NANGamePts, "starlighttactics.dat?tag=NANGamePts");
		Debug.Log("Game Data Saved");
	}

	public virtual void invokePopup (int numButtons, string message, string button1, string button2, eFunc action) {
		Canvas_Popup.SetActive(true);
		dispPopupText.GetComponent<Text>().text = message;
		Button_Popup[0].GetComponent<Text>().text = button1;
		Button_Popup[1].GetComponent<Text>().text = button2;
		Button_Popup[1].SetActive(numButtons == 2);
		popupFunc = action;
	}

	/// <summary>
	/// A popup button (0 or 1). The one labelled OK or NO closes the popup; the other runs the
	/// popup's function, so "YES", "SPACEDOCK", "GO PURCHASE CPS" and "ADD 10000 CPs" confirm.
	/// </summary>
	public virtual void buttonPopup (int button) {
		string label = Button_Popup[button].GetComponent<Text>().text;
		eFunc action = (label == "OK" || label == "NO") ? eFunc.Dismiss : popupFunc;
		Canvas_Popup.SetActive(false);

		switch (action) {
		case eFunc.Purchase:
			Canvas_Upgrades.GetComponent<cUpgradeS>().purchaseUpgrade();
			break;
		case eFunc.AddCPs:
			skirmishCPs += 10000;
			Canvas_Upgrades.GetComponent<cUpgradeS>().displayCPs();
			break;
		case eFunc.GoToSpaceDock:
			loadSpaceDock();
			break;
		case eFunc.GoToCPs:
			Canvas_PurchaseCPs.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// The campaign screen's access to the SpaceDock.
	/// </summary>
	public virtual void loadSpaceDock () {
		Application.LoadLevel("starlightSpaceDock");
	}

	/// <summary>
	/// Closes the options, keeping what was set, by reloading the front end.
	/// </summary>
	public virtual void reloadFE () {
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).saveVolumeLevels();
		((audioControl)MGR_Game.GetComponent(typeof(audioControl))).Canvas_Options.SetActive(false);
		Application.LoadLevel("starlightFE");
	}

	/// <summary>
	/// Enters the campaign: the intro news report of the mission in hand, if it has one not yet
	/// played, whose dismissal comes back here; then the campaign screen.
	/// </summary>
	public virtual void loadGameScreenCampaign () {
		audioControl audio = (audioControl)MGR_Game.GetComponent(typeof(audioControl));
		int mission = MGR_Game.GetComponent<MGR_GameS>().lastMissionReachedUSF;
		if (audio.introReportUSF[mission] && !audio.introReportUSFPlayed[mission]) {
			audio.playNewsReport(mission, eGameMode.fe);
			return;
		}
		campaignMode = true;
		Canvas_CampaignScreen.SetActive(true);
		audio.showTutorial(eTutorialProgress.campaignUSF);
	}

	/// <summary>
	/// Closes the tutorial screen and goes on in the menus, with the screen that follows it.
	/// </summary>
	public virtual void dismissTutorialCanvas (bool accept, eTutorialProgress calledFrom) {
		audioControl audio = (audioControl)MGR_Game.GetComponent(typeof(audioControl));
		audio.Canvas_Tutorial.SetActive(false);
		Debug.Log("Tutorial dismissed: " + calledFrom);
		if (calledFrom == eTutorialProgress.intro)
			audio.showTutorial(eTutorialProgress.chooseSide);
		else if (calledFrom == eTutorialProgress.campaignUSF)
			audio.showTutorial(eTutorialProgress.campaignCPs);
		else if (calledFrom == eTutorialProgress.skirmishSetup1 || calledFrom == eTutorialProgress.skirmishSetup2)
			audio.showTutorial(calledFrom + 1);
	}
}
