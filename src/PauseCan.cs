/*
 * Escape toggles pause only while the level is reallyReady or in the hub; otherwise pause is
 * forced off. Paused stops time, shows the panel and frees the cursor. Unpaused also stops time
 * and frees the cursor if any listed panel, talk, terminal or next-level screen is open; otherwise
 * it locks the cursor and runs time at 1, or at 0.25 while SlowMo juice remains. The public
 * methods are button handlers, and Menu saves stats to PlayerPrefs before loading the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseCan : MonoBehaviour {

	// Pause panel
	public GameObject pan;
	public int paused; // Pause
	// Static so that settings can reach it
	public static int pause; // Pause
	public static bool pauseCan; // Pause settings

	// Use this for initialization
	void Start () {
		paused = 0;
		pauseCan = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Static
		pause = paused;
		// Pause controls
		if (RandomMaster.reallyReady == true || HubCanvas.hub) {
			// Press button
			if (Input.GetKeyDown (KeyCode.Escape)) {
				// Toggle
				if (paused == 0) {
					// The static pause was copied before this toggle, so other scripts see the
					// change one frame later.
					paused = 1;
				} else {
					paused = 0;
				}
			}
		} else {
			paused = 0;
		}
		// Paaaaauuuuuuuuuuuse
		if (paused == 1) {
			Time.timeScale = 0;
			pan.SetActive (true);
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		} else {
			// Go back to game
			if (HubCanvas.perkPanOpen == false && HubCanvas.armouryPanOpen == false && HubCanvas.robotPanOpen == false && NPCTalk.talking == false && CanvasCont.terminal == false && NextLevelCont.showing == false) {
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
				if (SlowMo.slowJuice > 0) {
					Time.timeScale = 0.25f;
				} else {
					Time.timeScale = 1;
				}
			} else {
				Time.timeScale = 0;
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
			}
			pan.SetActive (false);
		}
	}
	// Settings
	public void Resume () {
		paused = 0;
	}
	public void Settings () {
		pauseCan = false;
		MenuTest.pauseSettings = true;
	}
	// Hub
	public void Hub () {
		if (CurrentMission.active == true) {
			// mishStated limits this to one counted failure per mission, which is saved
			// immediately.
			if (CurrentMission.failed == false && CurrentMission.mishStated == false) {
				HubMissionStats.failed++;
				PlayerPrefs.SetInt ("failmish", HubMissionStats.failed);
				CurrentMission.mishStated = true;
				PlayerPrefs.Save ();
			}
		}
		MenuTest.returnToHub = true;
	}
	// Menu
	public void Menu () {
		CurrentMission.active = false;
		if (CanvasCont.score > StatPanel.highestScore) {
			StatPanel.highestScore = CanvasCont.score;
		}
		// Hell runs do not raise highestFloor.
		if (RandomMaster.hell == false) {
			if (RandomMaster.level > StatPanel.highestFloor) {
				StatPanel.highestFloor = RandomMaster.level;
			}
		}
		// All stats are written and saved before the scene load.
		PlayerPrefs.SetInt ("money", StatPanel.moneys);
		PlayerPrefs.SetInt ("highfloor", StatPanel.highestFloor);
		PlayerPrefs.SetInt ("high", StatPanel.highestScore);
		PlayerPrefs.SetInt ("repairs", StatPanel.turrets);
		PlayerPrefs.SetInt ("floors", StatPanel.floors);
		PlayerPrefs.SetInt ("pamps", CanvasCont.yourPamps);
		PlayerPrefs.SetInt ("kills", StatPanel.kills);
		PlayerPrefs.Save ();
		MenuTest.menu = 1;
		paused = 0;
		SceneManager.LoadScene ("menu");
	}
}
