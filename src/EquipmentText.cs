/*
 * Mirrors the shared static prompt into the attached UI Text each frame, then recomputes it from
 * the equipment state.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentText : MonoBehaviour {

	Text text;
	public static string prompt;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Displayed before being recomputed below, so changes show one frame late.
		text.text = prompt;
		if (Gun.equipment) {
			if (EquipmentCont.equipmentNumber == 0) {
				prompt = "";
			}
			if (EquipmentCont.equipmentNumber == 1) {
				prompt = "";
			}
			if (EquipmentCont.equipmentNumber == 2) {
				prompt = "(R) Assemble Turret";
			}
		} 
		else {
			prompt = "";
		}
	}
}
