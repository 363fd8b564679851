using UnityEngine;
using UnityEngine.UI;


public class PampCounter : MonoBehaviour {

	/// <summary>
	/// Looks up the child Text at start and shows the player's pamp count every frame.
	/// </summary>
	private Text text; // Display text

	// Use this for initialization
	void Start () {
		text = GetComponentInChildren<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		text.text = CanvasCont.yourPamps.ToString();
	}
}
