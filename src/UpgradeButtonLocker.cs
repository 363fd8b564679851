/*
 * Each frame, shows this perk button as locked (grey "LOCKED", extras hidden) while
 * StatPanel.levelToDisplay is below level, else shows perkName in colour with extras visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButtonLocker : MonoBehaviour {
    public Text nameText;
    public string perkName;
    public int level;
    public GameObject thingsToHide;
    public Color colour;

	void Start () {
        colour.a = 255;
	}
	

	void Update () {

        // A display level equal to level counts as unlocked.
        if (StatPanel.levelToDisplay < level)
        {
            nameText.color = Color.grey;
            nameText.text = "LOCKED";
            thingsToHide.SetActive(false);
        }
        else
        {          
            nameText.color = colour;
            nameText.text = perkName;
            thingsToHide.SetActive(true);
        }
	}
}
