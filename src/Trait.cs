/*
 * Each frame, shows the trait name at index number from the RobotMakerPan on roboMaker, greyed as
 * LOCKED when this object's ButtonLocker is locked, and blank when that name is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trait : MonoBehaviour {

	public GameObject roboMaker;
	public Text text;

	public int number;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(roboMaker.GetComponent<RobotMakerPan>().traitNames[number] != null)
		{
			if(!GetComponent<ButtonLocker>().locked)
			{
				text.text = roboMaker.GetComponent<RobotMakerPan>().traitNames[number];
				
				text.color = Color.white;
			}
			else
			{
				text.color = Color.grey;
				
				text.text = "LOCKED";
			}
		}
		else
		{
			text.text = string.Empty;
		}
	}
}
