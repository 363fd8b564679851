/*
 * Slows time to a quarter while slowJuice lasts, draining it in FixedUpdate. The juice is cleared,
 * and normal time restored, in the hub, before the level is really ready and at zero hp.
 */
using UnityEngine;

public class SlowMo : MonoBehaviour
{
    public bool slow;
    public bool overheat;
    public static float slowJuice;
    bool reloading;
    float slowed;

    // Start is called before the first frame update
    void Start()
    {
        slow = false;
        slowed = 0;
        slowJuice = 0;
    }

    void FixedUpdate()
    {
        if(!HubCanvas.hub)
        {
            if(RandomMaster.reallyReady)
            {
                if (CanvasCont.hp > 0)
                {
                    if (slowJuice > 0)
                    {
                        // Inside FixedUpdate, deltaTime is the 0.005 fixed step, and steps still
                        // come 50 times per real second. Juice therefore drains by 1.25 per real
                        // second, so 10 juice lasts about 8 seconds.
                        slowed += Time.deltaTime * 10;
                        slowJuice -= Time.deltaTime * 5;
                        Time.timeScale = 0.25f;
                        // Scaling the fixed step with timeScale keeps physics stepping at the same
                        // real rate during the slowdown.
                        Time.fixedDeltaTime = 0.02f * Time.timeScale;
                    }
                    else
                    {
                        slowed = 0;
                        Time.timeScale = 1;
                        Time.fixedDeltaTime = 0.02f * Time.timeScale;
                    }
                }
                else
                {
                    slowJuice = 0;
                }
            }
            else
            {
                slowJuice = 0;
            }
        }
        else
        {
            slowJuice = 0;
        }

        // Clearing the juice in the hub, before the level is ready or at zero hp also ends the
        // slowdown.
        if (slowJuice <= 0)
        {
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
        }
    }

    /// <summary>
    /// With a Perks.focus of 0 this gives 10 juice.
    /// </summary>
    public void DoAbility()
    {
        slowJuice = (10 + Perks.focus);
    }
    public void StopAbility()
    {
        // slowed grows 0.05 per slowed step, so stopping works only after about 20 steps, which is
        // about 0.4 real seconds.
        if(slowed > 1)
        {
            slowJuice = 0;
        }
    }
}
