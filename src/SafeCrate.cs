/*
 * Hackable safe: while the player stands in its trigger and holds E, progress climbs toward 100,
 * and it drains when the key is released or the player leaves. At 100 the safe becomes ready,
 * shows steam, slides its lid open and grants a random timed bonus once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SafeCrate : MonoBehaviour {

    public float progress;
    public Vector3 startPos;
    public Vector3 targetPos;
    private bool gotPos;
    /// <summary>
    /// posCheck starts at zero, so the first Update enables the lid and records its start and
    /// target positions.
    /// </summary>
    private float posCheck;
    public GameObject lid;
    private bool nearPlayer;
    private bool ready;

    private bool active;

    public GameObject prompt;
    public GameObject steam;

    public Transform rewardPos;
    public GameObject reward;

    private bool rewarded;
    // Use this for initialization
    void Start () {

        steam.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {

        if (lid != null)
        {
            posCheck -= Time.deltaTime;
            if (posCheck <= 0)
            {
                lid.SetActive(true);
                if (!gotPos)
                {
                    targetPos = lid.transform.position;
                    // The lid's open position is half a unit along its own up axis.
                    targetPos += lid.transform.up * 0.5f;
                    startPos = lid.transform.position;
                    gotPos = true;
                }
            }
        }

        if (!ready)
        {
            steam.SetActive(false);

            if (nearPlayer)
            {
                prompt.SetActive(true);

                if (Input.GetKey(KeyCode.E))
                {
                    prompt.SetActive(false);
                    active = true;

                    // If any of RobotMakerPan.t1, t2 or t3 equals 2, the gain per second is drawn
                    // from 20 to 45 instead of 10 to 25, plus Perks.hackSpeed, and it is redrawn
                    // every frame.
                    if (RobotMakerPan.t1 == 2 || RobotMakerPan.t2 == 2 || RobotMakerPan.t3 == 2)
                    {
                        progress += Time.deltaTime * (Random.Range(20f, 45f) + Perks.hackSpeed);
                    }
                    else
                    {
                        // With hackSpeed at zero, this rate takes four to ten seconds to reach
                        // 100.
                        progress += Time.deltaTime * (Random.Range(10f, 25f) + Perks.hackSpeed);
                    }

                }
                else
                {
                    active = false;

                    if (progress > 0)
                    {
                        // Without the key held, progress decays at 40 per second, so a full bar
                        // empties in two and a half seconds.
                        progress -= Time.deltaTime * 40;
                    }
                }
            }
            else
            {
                prompt.SetActive(false);

                if (progress > 0)
                {
                    progress -= Time.deltaTime * 40;
                }
            }
        }

        
        if(active)
        {
            if (!ready)
            {
                prompt.SetActive(false);

                if (progress >= 100)
                {
                    // ready is only set while E is held, and the reset block is skipped once
                    // ready, so active stays true and the lid keeps moving.
                    ready = true;
                }
            }
            else
            {
                steam.SetActive(true);
                prompt.SetActive(false);

                progress = 100;

                float step = 0.1f * Time.deltaTime;

                // At 0.1 units per second, the half-unit lift takes five seconds.
                lid.transform.position = Vector3.MoveTowards(lid.transform.position, targetPos, step);

                if (!rewarded)
                {
                    // The flag is set before the call so the reward is granted only once.
                    rewarded = true;
                    GiveReward();
                }
            }
        }
        
		
	}


    void GiveReward()
    {
        // Integer Random.Range excludes its upper bound, so the bonus is 1 to 4; its duration
        // comes from Perks.tempBonus.
        BonusCont.bonus = Random.Range(1, 5);
        BonusCont.timer = Perks.tempBonus;

        AudioPlayer.powerupPlay = 1;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            nearPlayer = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag =="Player")
        {
            nearPlayer = false;
        }
    }


}
