/*
 * Edits three trait slots for the robot. Awake loads t1 to t3 from PlayerPrefs, with missing keys
 * giving 0. The Slot buttons open the selector for a slot, TraitSelect stores the chosen Trait
 * number and returns to the trait panel, and Save writes the slots back and calls
 * HubCanvas.SaveRobot. Update redraws the text every frame and locks slots 2 and 3 below levels 4
 * and 8.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic; 

public class RobotMakerPan : MonoBehaviour {

	public GameObject traitPan;
	public GameObject selectorPan;

	public int traitSlot;

	public Text slotReminder;

	public Text trait1;
	public Text trait2;
	public Text trait3;
	
	public Text t1Desc;
	public Text t2Desc;
	public Text t3Desc;

	public int panOpen;

	/// <summary>
	/// These are static, so they are shared by every instance and other scripts. Each must be a
	/// valid index into traitNames and traitDesc.
	/// </summary>
	public static int t1;
	public static int t2;
	public static int t3;

	public List<string> traitNames;
	public List<string> traitDesc;

	public GameObject hubCanvas;

	public Button trait2But;
	public Button trait3But;

	// Use this for initialization
	void Awake () {
		panOpen = 1;

		if (PlayerPrefs.HasKey ("tra1")) {
			t1 = PlayerPrefs.GetInt("tra1");
		} else {
			t1 = 0;
		}

		if (PlayerPrefs.HasKey ("tra2")) {
			t2 = PlayerPrefs.GetInt("tra2");
		} else {
			t2 = 0;
		}

		if (PlayerPrefs.HasKey ("tra3")) {
			t3 = PlayerPrefs.GetInt("tra3");
		} else {
			t3 = 0;
		}

	}
	
	// Update is called once per frame
	void Update () {


		slotReminder.text = "Select a trait for Slot " + traitSlot;

		if (panOpen == 1) {
			traitPan.SetActive(true);
			selectorPan.SetActive(false);
		}

		if (panOpen == 2) {
			traitPan.SetActive(false);
			selectorPan.SetActive(true);
		}


		// Turns literal backslash-n sequences in the list entries into real line breaks.
		trait1.text = traitNames [t1].Replace("\\n", "\n");
		trait2.text = traitNames [t2].Replace("\\n", "\n");
		trait3.text = traitNames [t3].Replace("\\n", "\n");

		t1Desc.text = traitDesc[t1].Replace("\\n", "\n");
		t2Desc.text = traitDesc[t2].Replace("\\n", "\n");
		t3Desc.text = traitDesc[t3].Replace("\\n", "\n");

		// Locking also resets the slot to 0, so a stored trait there is dropped while the
		// displayed level is below 4. LOCKED replaces the name set above.
		if (StatPanel.levelToDisplay < 4) {
			trait2But.interactable = false;
			trait2.color = Color.grey;
			trait2.text = "LOCKED";
			t2 = 0;
		} else {
			trait2.color = Color.white;
			trait2But.interactable = true;
		}
		if (StatPanel.levelToDisplay < 8) {
			t3 = 0;
			trait3.color = Color.grey;
			trait3.text = "LOCKED";
			trait3But.interactable = false;
		} else {
			trait3.color = Color.white;
			trait3But.interactable = true;
		}

	}

	public void TraitSelect()
	{

		if (traitSlot == 1) {
			// Reads the number from the Trait on whichever UI object the EventSystem has selected,
			// which is the button just clicked.
			t1 = EventSystem.current.currentSelectedGameObject.GetComponent<Trait> ().number;
		}
		if (traitSlot == 2) {
			t2 = EventSystem.current.currentSelectedGameObject.GetComponent<Trait> ().number;
		}
		if (traitSlot == 3) {
			t3 = EventSystem.current.currentSelectedGameObject.GetComponent<Trait> ().number;
		}
		panOpen = 1;

	}

	public void Slot1()
	{
		panOpen = 2;
		traitSlot = 1;
	}

	public void Slot2()
	{
		panOpen = 2;
		traitSlot = 2;
	}

	public void Slot3()
	{
		panOpen = 2;
		traitSlot = 3;
	}

	public void Save()
	{
		PlayerPrefs.SetInt("tra1", t1);
		PlayerPrefs.SetInt("tra2", t2);
		PlayerPrefs.SetInt("tra3", t3);

		PlayerPrefs.Save ();

		hubCanvas.GetComponent<HubCanvas> ().SaveRobot ();
	}
}
