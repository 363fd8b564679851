using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes a menu button interactable only once the displayed player level reaches levelReq.
/// </summary>
public class ButtonLocker : MonoBehaviour {

    private Button but;

    public int levelReq;

    public bool locked;

	// Use this for initialization
	void Start () {
        but = GetComponent<Button>();
	}
	
	// Update is called once per frame
	void Update () {
        // Checked every frame, so the button unlocks as soon as the level rises.
        if (StatPanel.levelToDisplay < levelReq)
        {
            locked = true;
            but.interactable = false;
        }
        else
        {
            locked = false;
            but.interactable = true;
        }
	}
}
