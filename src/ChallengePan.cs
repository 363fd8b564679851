/*
 * Shows three independent timed pop-up panels, for a perk, a challenge name and a level, driven by
 * static timers and texts that other scripts set. While a timer is positive its panel shows and
 * counts down, and a matching static flag lets other code know the panel is on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengePan : MonoBehaviour {
    public GameObject pan;
    /// <summary>
    /// Seconds the challenge panel stays visible.
    /// </summary>
    public static float timer;
    public static float lvlTimer;
    public Text challengeName;
    public Text levl;
    public GameObject lvlPan;
    public static string challenge;
    public static bool showing;
    public static bool lvlShowing;
    /// <summary>
    /// perkShowing, showing and lvlShowing mirror whether each panel is currently displayed.
    /// </summary>
    public static bool perkShowing;
    public GameObject perkPan;
    public static float perkTimer;
    public static string perkName;
    public static string perkCurrent;
    public Text perkNameText;
    public Text perkCurrentText;
    public static Color textCol;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(perkTimer > 0)
        {
            perkShowing = true;
            perkPan.SetActive(true);
            perkTimer -= Time.deltaTime;
            perkNameText.text = perkName;
            perkNameText.color = textCol;
            perkCurrentText.text = perkCurrent;

        }
        else
        {
            perkShowing = false;
            perkPan.SetActive(false);
        }
		if(timer > 0)
        {
            showing = true;
            timer -= Time.deltaTime;
            // The challenge name is shown in single quotes.
            challengeName.text = "'" + challenge + "'";
            pan.SetActive(true);
        }
        else
        {
            showing = false;
            pan.SetActive(false);
        }
        if(lvlTimer > 0)
        {
            lvlShowing = true;
            lvlTimer -= Time.deltaTime;
            levl.text = StatPanel.levelToDisplay.ToString();
            lvlPan.SetActive(true);
        }
        else
        {
            lvlShowing = false;
            lvlPan.SetActive(false);
        }
	}
}
