/*
 * Shows one-time tutorial screens and a paged hint viewer on a shared canvas, in whichever scene
 * is loaded. gameAwareness finds the scene's manager object by name and sets gameMode, and
 * showScreen and dismissTutorial re-run it before branching. Each tutorial screen is shown only
 * while its flag in the manager's audioControl tutorialProgress array is false; showing it sets
 * the flag, and dismissing hands control back to the manager and saves the flags. nextHint and
 * dismissHints page forward and back through hintText, with currentHint 0 meaning closed.
 */
using UnityEngine;

[System.Serializable]
public class tutorialS : MonoBehaviour {

	public GameObject MGR_UIO;
	public GameObject MGR_Mission_UI;
	public GameObject MGR_SpaceDock;
	public GameObject Canvas_Tutorial;
	public GameObject textScreen;
	public GameObject characterDisplay;
	public Sprite [] characterImage;
	/// <summary>
	/// Set by showScreen and handed back to the scene manager by dismissTutorial.
	/// </summary>
	public eTutorialProgress calledFrom;
	public GameObject buttonLeft;
	public GameObject buttonRight;
	public GameObject buttonLeftText;
	public GameObject buttonRightText;
	public eGameMode gameMode;
	public GameObject groupHint;
	public GameObject buttonHintLeftText;
	public GameObject buttonHintRightText;
	public GameObject buttonHintRight;
	public GameObject buttonHintLeft;
	public GameObject hintCounter;
	/// <summary>
	/// 1-based page number of the open hint, or 0 when the hint viewer is closed.
	/// </summary>
	public int currentHint;
	/// <summary>
	/// Reset to hintText.Length on every nextHint call.
	/// </summary>
	public int totalHints = 8;
	public string [] hintText = {"When using plasma weapons, line up the laser sighting first, then tap on the enemy target. Use fine adjustment to seal the deal",
								"When requisitioning your ships, pay close attention to the specifications, an extra gun or extra armor or speed can make a huge difference in combat",
								"You gain Command Points by completing campaign missions successfully, but you also gain points with successful skirmish missions",
								"Asteroids can be used as weapons if impacted the right way with plasma weapons or missiles",
								"Tapping on any ship will give quick access to its statistics",
								"Tap on the help icon to toggle a help overlay",
								"To change speed, tap on the bottom right blue box while in MOVE phase",
								"To select weapons, tap on the bottom right blue box while in WEAPONS phase"
								};
	/// <summary>
	/// Allocated by nextHint and filled by setupCharacters, so dismissHints depends on nextHint
	/// having run first.
	/// </summary>
	public eCharacter [] hintCharacter;

	public virtual void Start () {
		
		gameAwareness();
	}
	
	/// <summary>
	/// The first manager found wins: MGR_UI means fe, then MGR_Mission_UI means inGame. Spacedock
	/// is chosen whenever neither is found.
	/// </summary>
	public virtual void gameAwareness() {
		MGR_UIO = GameObject.Find("MGR_UI");
		
		if (MGR_UIO == null) {
			MGR_Mission_UI = GameObject.Find("MGR_Mission_UI");
			if (MGR_Mission_UI == null) {
				MGR_SpaceDock = GameObject.Find("MGR_SpaceDock");
				gameMode = eGameMode.spacedock;
			} else gameMode = eGameMode.inGame;
		} else gameMode = eGameMode.fe;
	}
	
	/// <summary>
	/// Writes indices 0 to 7, so hintCharacter needs at least eight entries. nextHint sizes it from
	/// hintText, which holds eight by default.
	/// </summary>
	public virtual void setupCharacters() {
		hintCharacter[0] = eCharacter.Petrovich;
		hintCharacter[1] = eCharacter.Johnson;
		hintCharacter[2] = eCharacter.Heyerdahl;
		hintCharacter[3] = eCharacter.Petrovich;
		hintCharacter[4] = eCharacter.Petrovich;
		hintCharacter[5] = eCharacter.Petrovich;
		hintCharacter[6] = eCharacter.Petrovich;
		hintCharacter[7] = eCharacter.Petrovich;
	}
	
	/// <summary>
	/// Hides the hint controls first, so a tutorial screen replaces any open hint page. The three
	/// cases differ only in which manager supplies the audioControl.
	/// </summary>
	public virtual void showScreen(eTutorialProgress which,eAffiliation affiliation, eCharacter charImage, bool twoButtons) {
		
		gameAwareness();
		buttonHintRight.SetActive(false);
		buttonHintLeft.SetActive(false);
		groupHint.SetActive(false);
		
		MGR_UI MGR_UI;
		MGR_MissionUI MGR_MissionUI;
		MGR_SpaceDockS spaceDock;
		switch (gameMode) {
			case eGameMode.fe:
			Debug.Log("Game Mode : "+gameMode);
				MGR_UI = (MGR_UI) MGR_UIO.GetComponent(typeof(MGR_UI));
				// The enum value indexes tutorialProgress. Once the flag is true, later calls show
				// nothing and leave calledFrom unchanged.
				if (((audioControl)MGR_UI.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[(int)which] == false) {
		 
					Canvas_Tutorial.SetActive(true);
			
					// Only the USF affiliation sets the text. Any other affiliation keeps whatever
					// text is already showing.
					if (affiliation == eAffiliation.USF) textScreen.GetComponent<UnityEngine.UI.Text>().text = ((audioControl)MGR_UI.MGR_Game.GetComponent(typeof(audioControl))).tutStringUSF[(int)which];
			
					((audioControl)MGR_UI.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[(int)which] = true;
					// Showing either intro screen also marks the other one as seen, so only one of
					// them ever appears.
					if (which == eTutorialProgress.intro) ((audioControl)MGR_UI.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[1] = true;
					if (which == eTutorialProgress.introSkirmish) ((audioControl)MGR_UI.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[0] = true;
			
					// charImage indexes characterImage, so the eCharacter values must match the
					// sprite order.
					characterDisplay.GetComponent<UnityEngine.UI.Image>().sprite = characterImage[(int)charImage];
			
					buttonLeftText.GetComponent<UnityEngine.UI.Text>().text = "SKIP TRAINING";
					buttonRightText.GetComponent<UnityEngine.UI.Text>().text = "CONTINUE";
					buttonRight.SetActive(true);
					// The SKIP TRAINING button appears only when twoButtons is true.
					buttonLeft.SetActive(twoButtons);
					
					calledFrom = which;
				}
			break;
			case eGameMode.inGame:
			 		Debug.Log("Game Mode : "+gameMode);
				MGR_MissionUI = (MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI));
				if (((audioControl)MGR_MissionUI.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[(int)which] == false) {
		
					Canvas_Tutorial.SetActive(true);
			
					if (affiliation == eAffiliation.USF) textScreen.GetComponent<UnityEngine.UI.Text>().text = ((audioControl)MGR_MissionUI.MGR_Game.GetComponent(typeof(audioControl))).tutStringUSF[(int)which];
			
					((audioControl)MGR_MissionUI.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[(int)which] = true;
					if (which == eTutorialProgress.intro) ((audioControl)MGR_MissionUI.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[1] = true;
					if (which == eTutorialProgress.introSkirmish) ((audioControl)MGR_MissionUI.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[0] = true;
			
					characterDisplay.GetComponent<UnityEngine.UI.Image>().sprite = characterImage[(int)charImage];
			
					buttonLeftText.GetComponent<UnityEngine.UI.Text>().text = "SKIP TRAINING";
					buttonRightText.GetComponent<UnityEngine.UI.Text>().text = "CONTINUE";
					buttonRight.SetActive(true);
					buttonLeft.SetActive(twoButtons);
					
					calledFrom = which;
				}
			break;
			case eGameMode.spacedock:
			 		Debug.Log("Game Mode : "+gameMode);
				spaceDock = (MGR_SpaceDockS) MGR_SpaceDock.GetComponent(typeof(MGR_SpaceDockS));
				if (((audioControl)spaceDock.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[(int)which] == false) {
		
					Canvas_Tutorial.SetActive(true);
			
					if (affiliation == eAffiliation.USF) textScreen.GetComponent<UnityEngine.UI.Text>().text = ((audioControl)spaceDock.MGR_Game.GetComponent(typeof(audioControl))).tutStringUSF[(int)which];
			
					((audioControl)spaceDock.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[(int)which] = true;
					if (which == eTutorialProgress.intro) ((audioControl)spaceDock.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[1] = true;
					if (which == eTutorialProgress.introSkirmish) ((audioControl)spaceDock.MGR_Game.GetComponent(typeof(audioControl))).tutorialProgress[0] = true;
			
					characterDisplay.GetComponent<UnityEngine.UI.Image>().sprite = characterImage[(int)charImage];
			
					buttonLeftText.GetComponent<UnityEngine.UI.Text>().text = "SKIP TRAINING";
					buttonRightText.GetComponent<UnityEngine.UI.Text>().text = "CONTINUE";
					buttonRight.SetActive(true);
					buttonLeft.SetActive(twoButtons);
					
					calledFrom = which;
				}
			break;
		}
	}
	
	/// <summary>
	/// Swaps the tutorial buttons for the hint buttons and fills in the text, portrait and button
	/// labels passed in.
	/// </summary>
	public virtual void showHintScreen(int whichHint,eCharacter charImage,string hintText,string button01,string button02) {
		
				Canvas_Tutorial.SetActive(true);
				groupHint.SetActive(true);
				
				
				textScreen.GetComponent<UnityEngine.UI.Text>().text = hintText;
				// The counter reads from the fields, for example "3 of 8".
				hintCounter.GetComponent<UnityEngine.UI.Text>().text = currentHint.ToString()+" of "+totalHints.ToString();
				characterDisplay.GetComponent<UnityEngine.UI.Image>().sprite = characterImage[(int)charImage];
				
				buttonHintLeftText.GetComponent<UnityEngine.UI.Text>().text = button01;
				buttonHintRightText.GetComponent<UnityEngine.UI.Text>().text = button02;
				buttonHintRight.SetActive(true);
				buttonHintLeft.SetActive(true);
				buttonRight.SetActive(false);
				buttonLeft.SetActive(false);
	}
	
	/// <summary>
	/// Rebuilds the page count and portraits, then advances one page or closes the viewer when
	/// going past the last one.
	/// </summary>
	public virtual void nextHint() {
		totalHints = hintText.Length;
		hintCharacter = new eCharacter [totalHints];
		setupCharacters();
		currentHint++;
		Debug.Log("Next Hint"+currentHint);
		// Example: at page 8 of 8, currentHint becomes 9, so the viewer closes and the counter
		// resets to 0, and the next call opens page 1.
		if (currentHint > totalHints) {
			Debug.Log("Hide Hints"+totalHints);
			groupHint.SetActive(false);
			buttonRight.SetActive(true);
			buttonLeft.SetActive(true);
			Canvas_Tutorial.SetActive(false);
			currentHint = 0;
		} else {
			// The first page offers EXIT and NEXT, the last offers BACK and EXIT, and the rest
			// offer BACK and NEXT; currentHint - 1 turns the page number into an array index.
			if (currentHint == 1) showHintScreen(currentHint,hintCharacter[currentHint-1],hintText[currentHint-1],"EXIT","NEXT");
				else if (currentHint == totalHints) showHintScreen(currentHint,hintCharacter[currentHint-1],hintText[currentHint-1],"BACK","EXIT");
				else showHintScreen(currentHint,hintCharacter[currentHint-1],hintText[currentHint-1],"BACK","NEXT");
		}
	}
	
	/// <summary>
	/// Steps back one page, closing the viewer from page 1. It expects a page to be open, since it
	/// indexes at currentHint - 1 after decrementing.
	/// </summary>
	public virtual void dismissHints() {
		Debug.Log("Current Hint for Dismiss "+currentHint);
		if (currentHint == 1) {
			groupHint.SetActive(false);
			Canvas_Tutorial.SetActive(false);
			buttonRight.SetActive(true);
			buttonLeft.SetActive(true);
			currentHint = 0;
		} else {
			// Going back to page 1 restores its EXIT label in place of BACK.
			if (currentHint == 2) {   
				currentHint = currentHint-1;
				showHintScreen(currentHint,hintCharacter[currentHint-1],hintText[currentHint-1],"EXIT","NEXT");
			} else { 
				currentHint = currentHint-1;
				showHintScreen(currentHint,hintCharacter[currentHint-1],hintText[currentHint-1],"BACK","NEXT");
			}
		}
	}
	
	/// <summary>
	/// Re-detects the scene, then has its manager close the tutorial canvas for calledFrom and save
	/// the tutorial flags. A missing manager component makes this do nothing.
	/// </summary>
	public virtual void dismissTutorial(eTutorialScreen screen) {
		gameAwareness();
		MGR_UI MGR_UI;
		MGR_MissionUI missionUI;
		MGR_SpaceDockS spaceDock;
		switch (gameMode) {
			case eGameMode.fe:
				MGR_UI = (MGR_UI) MGR_UIO.GetComponent(typeof(MGR_UI));
				if (MGR_UI != null) {
					MGR_UI.dismissTutorialCanvas(true,calledFrom);
					((audioControl)MGR_UI.MGR_Game.GetComponent(typeof(audioControl))).saveTutorialValues();
				}
			break;
			case eGameMode.inGame:
				missionUI = (MGR_MissionUI) MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI));
				if (missionUI != null) {
					missionUI.dismissTutorialCanvas(true,calledFrom);
					((audioControl)missionUI.MGR_Game.GetComponent(typeof(audioControl))).saveTutorialValues();
				}
			break;
			case eGameMode.spacedock:
				spaceDock = (MGR_SpaceDockS) MGR_SpaceDock.GetComponent(typeof(MGR_SpaceDockS));
				if (spaceDock != null) {
					spaceDock.dismissTutorialCanvas(true,calledFrom);
					((audioControl)spaceDock.MGR_Game.GetComponent(typeof(audioControl))).saveTutorialValues();
				}
			break;
		}
	}
} 
