/*
 * Builds the end-of-battle results screen for two opposing sides, shown as a right and a left
 * column, and scores the battle in command points. loadOutcome finds the game, level and mission
 * UI managers by object name and labels each column. It then walks every fleet slot, filling that
 * slot's image, name, status and points texts and calling tallyCommandPts to build a running
 * total. After the slot pass it settles the outcome from the destroyed-ship counts, plays outcome
 * music, awards achievements and any first-time difficulty bonus, then adds the points to the
 * manager totals and saves them. rightPlayerisPlayer1, the destroyed counters and commandPtTally
 * are set during the slot pass and read afterwards, so that order must hold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

/// <summary>
/// Results panel component: it needs its text, frame and image objects wired in the inspector, and
/// needs the named manager objects to exist in the scene when loadOutcome runs.
/// </summary>
[System.Serializable]
public class cOutcomeS : MonoBehaviour
{
	/// <summary>
	/// Single UI objects and manager references. loadOutcome reassigns the four manager fields and
	/// shipInformation with GameObject.Find, so any inspector values for those are replaced.
	/// </summary>
	public GameObject
		MGR_Game,
		MGR_Level,
		MGR_Mission_UI,
		saveGame,
		shipInformation,
		//buttons
		Button_SpaceDock,
		Button_Back,
		//text
		text_OutcomeLeft,
		text_OutcomeRight,
		text_CommandPts,
		text_LeftPlayer,
		text_RightPlayer,
		//objects
		masterRight,
		masterLeft;

	/// <summary>
	/// Per-slot UI arrays indexed by fleet slot. Each needs at least maxSlots entries. In skirmish
	/// mode the two frame arrays also need at least six entries, because slots 3 to 5 are switched
	/// off directly.
	/// </summary>
	public GameObject[]
		//images
		imageRightPlayer,
		imageLeftPlayer,
		//frames
		frameRightPlayer,
		frameLeftPlayer,
		//text ship names
		text_ShipNameRightPlayer,
		text_ShipNameLeftPlayer,
		//text status
		text_StatusRightPlayer,
		text_StatusLeftPlayer,
		//text CPs
		text_CPsRightPlayer,
		text_CPsLeftPlayer;

	/// <summary>
	/// Becomes true only when the level's right player type is human1. Nothing in loadOutcome sets
	/// it back to false. It flips the sign of every point award and picks which column is treated
	/// as Player 1 in the outcome texts.
	/// </summary>
	public bool rightPlayerisPlayer1 = false;
	/// <summary>
	/// Result from the Player 1 side: the right column when rightPlayerisPlayer1 is true, otherwise
	/// the left column. It is left unset when the battle was interrupted.
	/// </summary>
	public eOutcome outcome;
	/// <summary>
	/// Running counters. loadOutcome adds to them without zeroing them first, so their values carry
	/// over if it runs more than once on the same instance. commandPtTally is the only one reset,
	/// and only when the battle was interrupted.
	/// </summary>
	public int
		shipsDestroyedRight = 0,
		shipsDestroyedLeft = 0,
		maxSlots = 0,
		commandPtTally = 0;

	//---------------------------------------------- misc. supporting methods

	public virtual void tallyCommandPts(int amount, bool adjustRight, int idx)
	{
		// Both branches add the signed amount to the same commandPtTally. adjustRight only chooses
		// which column's text at slot idx shows it. The slot text shows this ship's own amount,
		// not the running total. For example, -5 displays as "-5".
		if (adjustRight)
		{
			commandPtTally += amount;
			((Text)text_CPsRightPlayer[idx].GetComponent(typeof(Text))).text = amount.ToString("#0");
		}
		else
		{
			commandPtTally += amount;
			((Text)text_CPsLeftPlayer[idx].GetComponent(typeof(Text))).text = amount.ToString("#0");
		}
	}

	/// <summary>
	/// Runs the whole results sequence in one call: column labels, per-slot display and scoring,
	/// outcome and music, achievements and bonus, and point totals and saving. It expects
	/// MGR_Level, MGR_Mission_UI and SaveGame objects in the scene, because their components are
	/// used without null checks.
	/// </summary>
	public virtual void loadOutcome()
	{
		bool					v = true;

		// Looks up the game manager by the object name MGR_Game_Test. That name differs from the
		// component type MGR_GameS that is read from it throughout.
		MGR_Game = GameObject.Find("MGR_Game_Test");
		MGR_Level = GameObject.Find("MGR_Level");
		MGR_Mission_UI = GameObject.Find("MGR_Mission_UI");
		saveGame = GameObject.Find("SaveGame");
		int i;

		// The right column is labelled from the level's right player type. A CPU player gets a USF
		// AI rank taken from the level's difficulty. Any other type leaves the label text as it
		// was.
		eTypePlayer tempTypeRightPlayer = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeRightPlayer;
		if (tempTypeRightPlayer == eTypePlayer.human1)
		{
			((Text)text_RightPlayer.GetComponent(typeof(Text))).text = "Player 1";
			// This is the only place the Player 1 orientation is set. When the left side is
			// human1, orientation is decided by this flag staying false, not by any check on the
			// left side.
			rightPlayerisPlayer1 = true;
		}
		else if (tempTypeRightPlayer == eTypePlayer.human2)
		{
			((Text)text_RightPlayer.GetComponent(typeof(Text))).text = "Player 2";
		}
		else if (tempTypeRightPlayer == eTypePlayer.CPU)
		{
			// The AI rank comes from the level manager's difficultyLevel. The bonus later reads
			// the game manager's difficultyLevel instead. A difficulty matching none of the four
			// cases leaves the label unchanged.
			eDifficulty tempDifficulty = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).difficultyLevel;

			if (tempDifficulty == eDifficulty.easy)
			{
				((Text)text_RightPlayer.GetComponent(typeof(Text))).text = "USF AI ENSIGN";
			}
			else if (tempDifficulty == eDifficulty.medium)
			{
				((Text)text_RightPlayer.GetComponent(typeof(Text))).text = "USF AI LIEUTENANT";
			}
			else if (tempDifficulty == eDifficulty.hard)
			{
				((Text)text_RightPlayer.GetComponent(typeof(Text))).text = "USF AI CAPTAIN";
			}
			else if (tempDifficulty == eDifficulty.impossible)
			{
				((Text)text_RightPlayer.GetComponent(typeof(Text))).text = "USF AI ADMIRAL";
			}
		}

		// Mirrors the right-column labelling for the left column, using a NAN AI prefix for CPU
		// ranks.
		eTypePlayer tempTypeLeftPlayer = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLeftPlayer;
		if (tempTypeLeftPlayer == eTypePlayer.human1)
		{
			((Text)text_LeftPlayer.GetComponent(typeof(Text))).text = "Player 1";
		}
		else if (tempTypeLeftPlayer == eTypePlayer.human2)
		{
			((Text)text_LeftPlayer.GetComponent(typeof(Text))).text = "Player 2";
		}
		else if (tempTypeLeftPlayer == eTypePlayer.CPU)
		{
			eDifficulty tempDifficulty = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).difficultyLevel;

			if (tempDifficulty == eDifficulty.easy)
			{
				((Text)text_LeftPlayer.GetComponent(typeof(Text))).text = "NAN AI ENSIGN";
			}
			else if (tempDifficulty == eDifficulty.medium)
			{
				((Text)text_LeftPlayer.GetComponent(typeof(Text))).text = "NAN AI LIEUTENANT";
			}
			else if (tempDifficulty == eDifficulty.hard)
			{
				((Text)text_LeftPlayer.GetComponent(typeof(Text))).text = "NAN AI CAPTAIN";
			}
			else if (tempDifficulty == eDifficulty.impossible)
			{
				((Text)text_LeftPlayer.GetComponent(typeof(Text))).text = "NAN AI ADMIRAL";
			}
		}

		// maxSlots sets how many fleet slots the loop visits. It falls back to 3 when no game
		// manager object is found.
		if (MGR_Game != null)
		{
			maxSlots = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).maxSlots;
		}
		else
		{
			maxSlots = 3;
		}

		Debug.Log("Begin Outcome Display");
		// Skirmish hides frames 3 to 5 on both sides before the loop runs. The loop below only
		// switches frames off, never on, so this hiding stays in place.
		if (!((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).campaignMode) //If skirmish, then deactivate the unused frames.
		{
			for (i = 3; i < 6; i++)
			{
				frameLeftPlayer[i].SetActive(false);
				frameRightPlayer[i].SetActive(false);
			}
		}

		// For each slot, the left ship is handled first, then the right. A null slot hides its
		// frame. A live ship is scored on damage, and a "shipMarker" object is scored on its final
		// status. With the Player 1 side as "own", scoring runs as follows. An own undamaged ship
		// adds its full value and an own damaged ship subtracts half. An own ship destroyed or
		// self-destructed subtracts its full value, and one that withdrew subtracts half. For the
		// opposing side, an undamaged ship subtracts its full value and a damaged ship adds half.
		// A destroyed opposing ship adds its full value, a self-destructed one adds half, and one
		// that withdrew adds a quarter.
		for (i = 0; i < maxSlots; i++)
		{
			//Display NAN Ships.
			if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsLeft[i] != null)
			{
				// Objects tagged "shipMarker" stand for ships that left play. They carry
				// markerStats with a finalStatus, while live ships carry shipStats. The two
				// branches read different components for that reason.
				if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsLeft[i].tag != "shipMarker")
				{
					// A live object whose slot type is eShipType.none hides the frame and scores
					// nothing.
					if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLevelShipLeft[i] == eShipType.none)
					{
						frameLeftPlayer[i].SetActive(false);
					}
					else
					{
						Debug.Log("Display NAN Ship: " + i);
						GameObject curShipLeft = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsLeft[i];

						shipInformation = GameObject.Find("MGR_shipInformation");
						// A ship's point value is looked up in shipNames.shipPointValue by its
						// shipID cast to int. The table needs an entry for every ID that appears
						// in a fleet.
						int curValue = ((shipNames)shipInformation.GetComponent(typeof(shipNames))).shipPointValue[(int)((shipStats)curShipLeft.GetComponent(typeof(shipStats))).shipID];
						((Image)imageLeftPlayer[i].GetComponent(typeof(Image))).sprite = ((shipStats)curShipLeft.GetComponent(typeof(shipStats))).shipSprite;
						((Text)text_ShipNameLeftPlayer[i].GetComponent(typeof(Text))).text = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).nanShipName[i];

						// Any single stat below its maximum marks the ship DAMAGED. Only hull,
						// engines and weapons all at or above their maximums count as UNDAMAGED.
						if (((shipStats)curShipLeft.GetComponent(typeof(shipStats))).hull < ((shipStats)curShipLeft.GetComponent(typeof(shipStats))).hullMax || ((shipStats)curShipLeft.GetComponent(typeof(shipStats))).engines < ((shipStats)curShipLeft.GetComponent(typeof(shipStats))).enginesMax || !(((shipStats)curShipLeft.GetComponent(typeof(shipStats))).weapons >= ((shipStats)curShipLeft.GetComponent(typeof(shipStats))).weaponsMax))
						{
							((Text)text_StatusLeftPlayer[i].GetComponent(typeof(Text))).text = "DAMAGED";
							if (rightPlayerisPlayer1)
							{
								// Half values go through UnityBuiltins.parseInt, which truncates
								// the float. For example, a value of 5 gives 2.5 and scores 2.
								tallyCommandPts(UnityBuiltins.parseInt(curValue * 0.5f), false, i);
							}
							else
							{
								tallyCommandPts(-UnityBuiltins.parseInt(curValue * 0.5f), false, i);
							}

						}
						else
						{
							((Text)text_StatusLeftPlayer[i].GetComponent(typeof(Text))).text = "UNDAMAGED";
							if (rightPlayerisPlayer1)
							{
								tallyCommandPts(-curValue, false, i);
							}
							else
							{
								tallyCommandPts(curValue, false, i);
							}

						}
					}
				}
				else
				{
					((Image)((Image)imageLeftPlayer[i].GetComponent(typeof(Image)))).color = UnityEngine.Color.red;
					// Marker slot. The image is tinted red before the sprite is set, and the name
					// comes from the marker itself instead of the level's nanShipName list.
					GameObject curShipLeft = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsLeft[i];

					shipInformation = GameObject.Find("MGR_shipInformation");
					int curValue = ((shipNames)shipInformation.GetComponent(typeof(shipNames))).shipPointValue[(int)((markerStats)curShipLeft.GetComponent(typeof(markerStats))).shipID];
					((Image)imageLeftPlayer[i].GetComponent(typeof(Image))).sprite = ((markerStats)curShipLeft.GetComponent(typeof(markerStats))).shipSprite;
					((Text)text_ShipNameLeftPlayer[i].GetComponent(typeof(Text))).text = ((markerStats)curShipLeft.GetComponent(typeof(markerStats))).shipName;

					// Only destroyed, withdrew and selfDestruct are handled. Any other finalStatus
					// leaves the status text unchanged and adds no points.
					eStatus curStatus = ((markerStats)curShipLeft.GetComponent(typeof(markerStats))).finalStatus;
					if (curStatus == eStatus.destroyed)
					{
						((Text)text_StatusLeftPlayer[i].GetComponent(typeof(Text))).text = "DESTROYED";
						// Destroyed and self-destructed ships count toward shipsDestroyedLeft.
						// Withdrawn ships do not, so a side that withdrew ships cannot reach the
						// all-destroyed outcome through them.
						shipsDestroyedLeft++;
						if (rightPlayerisPlayer1)
						{
							tallyCommandPts(curValue, false, i);
						}
						else
						{
							tallyCommandPts(-curValue, false, i);
						}
					}
					else if (curStatus == eStatus.withdrew)
					{
						((Text)text_StatusLeftPlayer[i].GetComponent(typeof(Text))).text = "WITHDREW";
						if (rightPlayerisPlayer1)
						{
							// A withdrawn opposing ship credits a quarter, and an own withdrawal
							// costs half. For example, a value of 10 gives +2 here, and -5 in the
							// mirrored branch.
							tallyCommandPts(UnityBuiltins.parseInt(curValue * 0.25f), false, i);
						}
						else
						{
							tallyCommandPts(-UnityBuiltins.parseInt(curValue * 0.5f), false, i);
						}

					}
					else if (curStatus == eStatus.selfDestruct)
					{
						((Text)text_StatusLeftPlayer[i].GetComponent(typeof(Text))).text = "SELF DESTRUCT";
						shipsDestroyedLeft++;
						if (rightPlayerisPlayer1)
						{
							tallyCommandPts(UnityBuiltins.parseInt(curValue * 0.5f), false, i);
						}
						else
						{
							tallyCommandPts(-curValue, false, i);
						}

					}
				}
			}
			else
			{
				frameLeftPlayer[i].SetActive(false);
			}
				
			if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsRight[i] != null)
			{
				if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsRight[i].tag != "shipMarker")
				{
					if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLevelShipRight[i] == eShipType.none)
					{
						frameRightPlayer[i].SetActive(false);
					}
					else
					{
						GameObject curShipRight = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsRight[i];

						shipInformation = GameObject.Find("MGR_shipInformation");
						int curValue = ((shipNames)shipInformation.GetComponent(typeof(shipNames))).shipPointValue[(int)((shipStats)curShipRight.GetComponent(typeof(shipStats))).shipID];

						// In campaign mode, a surviving right-column ship's hull, engines,
						// weapons, missile counts, repair packs and XP level are copied into
						// persistantSave arrays indexed by shipID. SetSaveInfo runs once per such
						// ship. Left-column ships are never written.
						if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).campaignMode == v) //campaign mode stats
						{
							eShipID tempShipID = ((shipStats)curShipRight.GetComponent(typeof(shipStats))).shipID;
							((persistantSave)saveGame.GetComponent(typeof(persistantSave))).Phull[(int)tempShipID] = ((shipStats)curShipRight.GetComponent(typeof(shipStats))).hull;
							Debug.Log(("Hull Health"+((shipStats)curShipRight.GetComponent(typeof(shipStats))).hull));
							((persistantSave)saveGame.GetComponent(typeof(persistantSave))).Pengines[(int)tempShipID] = ((shipStats)curShipRight.GetComponent(typeof(shipStats))).engines;
							((persistantSave)saveGame.GetComponent(typeof(persistantSave))).Pweapons[(int)tempShipID] = ((shipStats)curShipRight.GetComponent(typeof(shipStats))).weapons;
							((persistantSave)saveGame.GetComponent(typeof(persistantSave))).titanMissiles[(int)tempShipID] = ((shipStats)curShipRight.GetComponent(typeof(shipStats))).titanMissiles;
							((persistantSave)saveGame.GetComponent(typeof(persistantSave))).empMissiles[(int)tempShipID] = ((shipStats)curShipRight.GetComponent(typeof(shipStats))).empMissiles;
							((persistantSave)saveGame.GetComponent(typeof(persistantSave))).repairPacks[(int)tempShipID] = ((shipStats)curShipRight.GetComponent(typeof(shipStats))).repairPacks;
							((persistantSave)saveGame.GetComponent(typeof(persistantSave))).XPLevel[(int)tempShipID] = ((shipStats)curShipRight.GetComponent(typeof(shipStats))).XPLevel;
							((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();
						}

						((Image)imageRightPlayer[i].GetComponent(typeof(Image))).sprite = ((shipStats)curShipRight.GetComponent(typeof(shipStats))).shipSprite;
						((Text)text_ShipNameRightPlayer[i].GetComponent(typeof(Text))).text = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).usfShipName[i];

						// Same damage test as the left column, with the signs mirrored through
						// rightPlayerisPlayer1.
						if (((shipStats)curShipRight.GetComponent(typeof(shipStats))).hull < ((shipStats)curShipRight.GetComponent(typeof(shipStats))).hullMax || ((shipStats)curShipRight.GetComponent(typeof(shipStats))).engines < ((shipStats)curShipRight.GetComponent(typeof(shipStats))).enginesMax || !(((shipStats)curShipRight.GetComponent(typeof(shipStats))).weapons >= ((shipStats)curShipRight.GetComponent(typeof(shipStats))).weaponsMax))
						{
							((Text)text_StatusRightPlayer[i].GetComponent(typeof(Text))).text = "DAMAGED";
							if (rightPlayerisPlayer1)
							{
								tallyCommandPts(-UnityBuiltins.parseInt(curValue * 0.5f), true, i);
							}
							else
							{
								tallyCommandPts(UnityBuiltins.parseInt(curValue * 0.5f), true, i);
							}
						}
						else
						{
							((Text)text_StatusRightPlayer[i].GetComponent(typeof(Text))).text = "UNDAMAGED";
							if (rightPlayerisPlayer1)
							{
								tallyCommandPts(curValue, true, i);
							}
							else
							{
								tallyCommandPts(-curValue, true, i);
							}
						}
					}
				}
				else
				{
					((Image)((Image)imageRightPlayer[i].GetComponent(typeof(Image)))).color = UnityEngine.Color.red;
					// A right-column marker that did not withdraw is treated as lost in campaign
					// mode. Its ship is marked not owned, and the lost flag is set for the current
					// campaign's affiliation. A withdrawn ship keeps its ownership.
					GameObject curShipRight = ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).levelShipsRight[i];

					shipInformation = GameObject.Find("MGR_shipInformation");
					int curValue = ((shipNames)shipInformation.GetComponent(typeof(shipNames))).shipPointValue[(int)((markerStats)curShipRight.GetComponent(typeof(markerStats))).shipID];

					if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).campaignMode == v)
					{
						eShipID tempShipID = ((markerStats)curShipRight.GetComponent(typeof(markerStats))).shipID;
						if (((markerStats)curShipRight.GetComponent(typeof(markerStats))).finalStatus != eStatus.withdrew)
						{
							((persistantSave)saveGame.GetComponent(typeof(persistantSave))).PshipOwned[(int)tempShipID] = false;
							if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaign == eAffiliation.USF)
							{
								((persistantSave)saveGame.GetComponent(typeof(persistantSave))).shipsLostUSF = true;
							}
							else
							{
								((persistantSave)saveGame.GetComponent(typeof(persistantSave))).shipsLostNAN = true;
							}
						}
					}

					((Image)imageRightPlayer[i].GetComponent(typeof(Image))).sprite = ((markerStats)curShipRight.GetComponent(typeof(markerStats))).shipSprite;
					((Text)text_ShipNameRightPlayer[i].GetComponent(typeof(Text))).text = ((markerStats)curShipRight.GetComponent(typeof(markerStats))).shipName;

					// Mirrors the left-column status scoring. destroyed and selfDestruct increment
					// shipsDestroyedRight.
					eStatus curStatus = ((markerStats)curShipRight.GetComponent(typeof(markerStats))).finalStatus;
					if (curStatus == eStatus.destroyed)
					{
						((Text)text_StatusRightPlayer[i].GetComponent(typeof(Text))).text = "DESTROYED";
						shipsDestroyedRight++;
						if (rightPlayerisPlayer1)
						{
							tallyCommandPts(-curValue, true, i);
						}
						else
						{
							tallyCommandPts(curValue, true, i);
						}
					}
					else if (curStatus == eStatus.withdrew)
					{
						((Text)text_StatusRightPlayer[i].GetComponent(typeof(Text))).text = "WITHDREW";
						if (rightPlayerisPlayer1)
						{
							tallyCommandPts(-UnityBuiltins.parseInt(curValue * 0.5f), true, i);
						}
						else
						{
							tallyCommandPts(UnityBuiltins.parseInt(curValue * 0.25f), true, i);
						}

					}
					else if (curStatus == eStatus.selfDestruct)
					{
						((Text)text_StatusRightPlayer[i].GetComponent(typeof(Text))).text = "SELF DESTRUCT";
						shipsDestroyedRight++;
						if (rightPlayerisPlayer1)
						{
							tallyCommandPts(-curValue, true, i);
						}
						else
						{
							tallyCommandPts(UnityBuiltins.parseInt(curValue * 0.5f), true, i);
						}

					}
				}
			}
			else
			{
				frameRightPlayer[i].SetActive(false);
			}
		}
		int tempBonusValue = 0;
		// Any endOfMission value other than 1 counts as an interrupted battle. The tally is
		// zeroed, so the totals below add nothing, and the outcome is left unset. The point totals
		// are still saved at the end.
		if (((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).endOfMission != 1)
		{
			commandPtTally = 0;
			((Text)text_OutcomeRight.GetComponent(typeof(Text))).text = "BATTLE INTERRUPTED";
			((Text)text_OutcomeRight.GetComponent(typeof(Text))).color = UnityEngine.Color.blue;
			((Text)text_OutcomeLeft.GetComponent(typeof(Text))).text = "BATTLE INTERRUPTED";
			((Text)text_OutcomeLeft.GetComponent(typeof(Text))).color = UnityEngine.Color.blue;

			Debug.Log("End of Mission" + ((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).endOfMission);
		}
		else
		{
			// The left side is checked first. If every starting ship on both sides was destroyed,
			// this branch decides the outcome. The count must exactly equal numStartingShipsLeft.
			if (shipsDestroyedLeft == ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numStartingShipsLeft)
			{
				outcome = eOutcome.victory;
				if (!rightPlayerisPlayer1)
				{
					outcome = eOutcome.defeat;
					Debug.Log("Defeat");
					// When the Player 1 side lost, defeat music plays only if either side is a
					// CPU. In a match between two humans, victory music plays because one human
					// still won.
					if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeRightPlayer == eTypePlayer.CPU || ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLeftPlayer == eTypePlayer.CPU)
					{
						((audioControl)MGR_Game.GetComponent(typeof(audioControl))).outcomeMusic(outcome);
					}
					else
					{
						((audioControl)MGR_Game.GetComponent(typeof(audioControl))).outcomeMusic(eOutcome.victory);
					}

				}
				else
				{
					Debug.Log("Victory");
					((audioControl)MGR_Game.GetComponent(typeof(audioControl))).outcomeMusic(outcome);
				}
			}
			else if (shipsDestroyedRight == ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numStartingShipsRight)
			{
				outcome = eOutcome.defeat;
				if (!rightPlayerisPlayer1)
				{
					outcome = eOutcome.victory;
					Debug.Log("Victory");
					((audioControl)MGR_Game.GetComponent(typeof(audioControl))).outcomeMusic(outcome);
				}
				else
				{
					Debug.Log("Defeat");
					if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeRightPlayer == eTypePlayer.CPU || ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLeftPlayer == eTypePlayer.CPU)
					{
						((audioControl)MGR_Game.GetComponent(typeof(audioControl))).outcomeMusic(outcome);
					}
					else
					{
						((audioControl)MGR_Game.GetComponent(typeof(audioControl))).outcomeMusic(eOutcome.victory);
					}

				}
			}
			else
			{
				// Neither side lost all its starting ships.
				outcome = eOutcome.indeterminate;
			}
			// With the right column as Player 1, tempBonusValue is reset here. The campaign
			// outcome is stored on the game manager, and the difficulty bonus is only possible in
			// this branch.
			if (rightPlayerisPlayer1)
			{
				tempBonusValue = 0;

				if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).campaignMode)
				{
					((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curOutcome = outcome;
					if (outcome == eOutcome.victory)
					{
						shipInformation = GameObject.Find("MGR_shipInformation");
						// These two achievement checks need lastMissionReached equal to 50 for the
						// given affiliation. They also need the matching side to have started with
						// exactly one ship, whose shipID is the listed carrier in slot 0.
						if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).lastMissionReachedUSF == 50 && ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numStartingShipsRight == 1 && ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).shipIDRight[0] == eShipID.cvnCarrier1)
						{
							((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(56);
						}
						if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).lastMissionReachedNAN == 50 && ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numStartingShipsLeft == 1 && ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).shipIDLeft[0] == eShipID.cvCarrier0)
						{
							((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(57);
						}
						// The bonus is paid once per campaign mission and difficulty. The first
						// medium, hard or impossible victory sets that mission's flag in the
						// matching reached array and earns the bonus. Later wins at the same level
						// earn nothing, and easy never earns a bonus.
						eDifficulty tempDifficulty = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).difficultyLevel;
						if (tempDifficulty == eDifficulty.medium)//lieutenant
						{
							if (!((persistantSave)saveGame.GetComponent(typeof(persistantSave))).lieutenantReachedUSF[((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaignMission])
							{
								((persistantSave)saveGame.GetComponent(typeof(persistantSave))).lieutenantReachedUSF[((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaignMission] = true;
                                // The bonus is the mission's cpAward multiplied by the difficulty
                                // enum's integer value. For example, an award of 20 at a
                                // difficulty whose value is 2 gives 40.
                                tempBonusValue = ((shipNames)shipInformation.GetComponent(typeof(shipNames))).cpAward[((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaignMission];
                                tempBonusValue *= (int)((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).difficultyLevel;
							}
						}
						else if (tempDifficulty == eDifficulty.hard)//captain
						{
							// Same first-time rule for hard difficulty, using captainReachedUSF.
							if (!((persistantSave)saveGame.GetComponent(typeof(persistantSave))).captainReachedUSF[((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaignMission])
							{
								((persistantSave)saveGame.GetComponent(typeof(persistantSave))).captainReachedUSF[((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaignMission] = true;
                                tempBonusValue = ((shipNames)shipInformation.GetComponent(typeof(shipNames))).cpAward[((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaignMission];
                                tempBonusValue *= (int)((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).difficultyLevel;
							}
						}
						else if (tempDifficulty == eDifficulty.impossible)//admiral
						{
							// Same first-time rule for impossible difficulty, using
							// admiralReachedUSF.
							if (!((persistantSave)saveGame.GetComponent(typeof(persistantSave))).admiralReachedUSF[((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaignMission])
							{
								((persistantSave)saveGame.GetComponent(typeof(persistantSave))).admiralReachedUSF[((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaignMission] = true;
                                tempBonusValue = ((shipNames)shipInformation.GetComponent(typeof(shipNames))).cpAward[((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaignMission];
                                tempBonusValue *= (int)((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).difficultyLevel;
							}
						}
					}
				}
				else
				{
					((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(13);
					((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions = ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions + 1;
					// Every finished skirmish increments the counter and calls achievement 13.
					// Each threshold call repeats on every skirmish once the count has passed it.
					// For example, going from 10 to 11 is the first time the first threshold is
					// met.
					if (((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions > 10)
					{
						((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(14);
					}
					if (((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions > 100)
					{
						((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(15);
					}
					if (((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions > 1000)
					{
						((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(16);
					}
				}
				// Outcome texts from the Player 1 side in the right column. The left label names
				// Player 2 only when the left type is human2, and otherwise names the NAN AI.
				if (outcome == eOutcome.victory)//player 1 perspective
				{
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).text = "PLAYER 1 VICTORY";
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).color = UnityEngine.Color.green;
					if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLeftPlayer == eTypePlayer.human2)
					{
						((Text)text_OutcomeLeft.GetComponent(typeof(Text))).text = "PLAYER 2 DEFEAT";
					}
					else
					{
						((Text)text_OutcomeLeft.GetComponent(typeof(Text))).text = "NAN AI DEFEAT";
					}
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).color = UnityEngine.Color.red;
				}
				else if (outcome == eOutcome.defeat)//player 1 perspective
				{
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).text = "PLAYER 1 DEFEAT";
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).color = UnityEngine.Color.red;
					if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeLeftPlayer == eTypePlayer.human2)
					{
						((Text)text_OutcomeLeft.GetComponent(typeof(Text))).text = "PLAYER 2 VICTORY";
					}
					else
					{
						((Text)text_OutcomeLeft.GetComponent(typeof(Text))).text = "NAN AI VICTORY";
					}
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).color = UnityEngine.Color.green;
				}
				else if (outcome == eOutcome.indeterminate)
				{
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).text = "OUTCOME INDETERMINATE";
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).color = UnityEngine.Color.blue;
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).text = "OUTCOME INDETERMINATE";
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).color = UnityEngine.Color.blue;
				}
			}
			else//if false, player 2 perspective
			{
				// When the right column is not Player 1, the skirmish counter and achievements
				// follow the same rules. There is no difficulty bonus and no curOutcome store.
				if (!((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).campaignMode)
				{
					((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(13);
					((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions = ((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions + 1;
					if (((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions > 10)
					{
						((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(14);
					}
					if (((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions > 100)
					{
						((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(15);
					}
					if (((persistantSave)saveGame.GetComponent(typeof(persistantSave))).amtSkirmishMissions > 1000)
					{
						((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(16);
					}
				}

				// In campaign mode, only the NAN carrier achievement is checked from this side.
				if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).campaignMode && outcome == eOutcome.victory)
				{
					shipInformation = GameObject.Find("MGR_shipInformation");
					if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).lastMissionReachedNAN == 50 && ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).numStartingShipsLeft == 1 && ((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).shipIDLeft[0] == eShipID.cvCarrier0)
					{
						((MGR_MissionUI)MGR_Mission_UI.GetComponent(typeof(MGR_MissionUI))).awardAchievement(57);
					}
				}
				//player 2 perspective
				if (outcome == eOutcome.victory)
				{
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).text = "PLAYER 1 VICTORY";
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).color = UnityEngine.Color.green;
					// Here the left column is labelled as Player 1. The right label names Player 2
					// only when the right type is human2, and otherwise names the USF AI.
					if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeRightPlayer == eTypePlayer.human2)
					{
						((Text)text_OutcomeRight.GetComponent(typeof(Text))).text = "PLAYER 2 DEFEAT";
					}
					else
					{
						((Text)text_OutcomeRight.GetComponent(typeof(Text))).text = "USF AI DEFEAT";
					}
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).color = UnityEngine.Color.red;
				}
				else if (outcome == eOutcome.defeat)
				{
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).text = "PLAYER 1 DEFEAT";
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).color = UnityEngine.Color.red;
					if (((MGR_LevelS)MGR_Level.GetComponent(typeof(MGR_LevelS))).typeRightPlayer == eTypePlayer.human2)
					{
						((Text)text_OutcomeRight.GetComponent(typeof(Text))).text = "PLAYER 2 VICTORY";
					}
					else
					{
						((Text)text_OutcomeRight.GetComponent(typeof(Text))).text = "USF AI VICTORY";
					}
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).color = UnityEngine.Color.green;
				}
				else if (outcome == eOutcome.indeterminate)
				{
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).text = "OUTCOME INDETERMINATE";
					((Text)text_OutcomeRight.GetComponent(typeof(Text))).color = UnityEngine.Color.blue;
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).text = "OUTCOME INDETERMINATE";
					((Text)text_OutcomeLeft.GetComponent(typeof(Text))).color = UnityEngine.Color.blue;
				}
			}
		}

		// Both command points and game points are added, and game points are ten times the
		// command-point amounts. For example, a tally of 15 with a bonus of 40 shows "COMMAND PTS
		// AWARDED: 15 + 40 CPs", adds 55 command points and adds 550 game points. A negative tally
		// lowers both totals.
		if (tempBonusValue > 0)
		{
			((Text)text_CommandPts.GetComponent(typeof(Text))).text = "COMMAND PTS AWARDED: " + commandPtTally.ToString("#0") + " + " + tempBonusValue.ToString("#0 CPs");
			((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts + commandPtTally;
			((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts + tempBonusValue;
			
            //add for total score
			((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).gamePoints = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).gamePoints + commandPtTally * 10;
			((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).gamePoints = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).gamePoints + tempBonusValue * 10;
		}
		else
		{
			((Text)text_CommandPts.GetComponent(typeof(Text))).text = "COMMAND PTS AWARDED: " + commandPtTally.ToString("#0");
			((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts + commandPtTally;
			//add for total score
			((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).gamePoints = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).gamePoints + commandPtTally * 10;

		}

		// Campaign mode also adds the same tenfold game points to the per-affiliation total chosen
		// by curCampaign.
		if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).campaignMode)
		{
			//add gamepoints to each affiliation
			if (((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).curCampaign == eAffiliation.USF)
			{
				if (tempBonusValue > 0)
				{
					((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).USFGamePts = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).USFGamePts + commandPtTally * 10;
					((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).USFGamePts = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).USFGamePts + tempBonusValue * 10;
				}
				else
				{
					((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).USFGamePts = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).USFGamePts + commandPtTally * 10;
				}

			}
			else
			{
				if (tempBonusValue > 0)
				{
					((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).NANGamePts = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).NANGamePts + commandPtTally * 10;
					((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).NANGamePts = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).NANGamePts + tempBonusValue * 10;
				}
				else
				{
					((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).NANGamePts = ((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).NANGamePts + commandPtTally * 10;
				}

			}
		}

		// Each total is written under its own tag in the same save file. SetSaveInfo then persists
		// the persistantSave changes made above, including the skirmish counter and the reached
		// flags.
		ES2.Save(((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).commandPts, ("starlighttactics.dat" + "?tag=" + "commandPts"));
		ES2.Save(((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).gamePoints, ("starlighttactics.dat" + "?tag=" + "gamePoints"));
		ES2.Save(((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).USFGamePts, ("starlighttactics.dat" + "?tag=" + "USFGamePts"));
		ES2.Save(((MGR_GameS)MGR_Game.GetComponent(typeof(MGR_GameS))).NANGamePts, ("starlighttactics.dat" + "?tag=" + "NANGamePts"));
		((persistantSave)saveGame.GetComponent(typeof(persistantSave))).SetSaveInfo();
	}



}
