/*
 * Each frame, shows a notice on this Text component while the player has any PAMPs, and clears it
 * otherwise.
 */
using UnityEngine;

public class AvailableText : MonoBehaviour {
	
	private UnityEngine.UI.Text text;

	void Start () {
		text = GetComponent<UnityEngine.UI.Text>();
	}
	
	void Update () 
	{
		if (CanvasCont.yourPamps > 0)
		{
			text.text = "-You have available PAMPs-";
		}
		else
		{
			text.text = string.Empty;
		}
	}
}
