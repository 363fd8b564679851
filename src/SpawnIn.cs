/*
 * Moves this object to point once the level is really ready, did not fail and has loaded. It then
 * shows the gun only while hp is above zero and NextLevelCont.showing is false. In hell mode it
 * skips the move and keeps the gun on. Entering a "FallZone" trigger puts it back at point.
 */
using UnityEngine;

public class SpawnIn : MonoBehaviour
{
    public Transform point;
    public GameObject gun;
    private bool spawned;
    // Start is called before the first frame update
    void Start()
    {
        spawned = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(!RandomMaster.hell)
        {
            if (RandomMaster.reallyReady && !RandomMaster.failed && LoadingScreen.loaded)
            {
                if (!spawned)
                {
                    // The spawned flag limits this move to once per level start, which leaves
                    // later movement free.
                    transform.position = point.position;
                    transform.rotation = point.rotation;
                    spawned = true;
                }
            }

            if (spawned)
            {
                if (CanvasCont.hp > 0)
                {
                    if (!NextLevelCont.showing)
                    {
                        gun.SetActive(true);
                    }
                    else
                    {
                        gun.SetActive(false);
                    }
                }
                else
                {
                    gun.SetActive(false);
                }
            }
            else
            {
                gun.SetActive(false);
            }
        }
        else
        {
            // Hell mode counts as already spawned, so leaving it never causes a jump to point.
            spawned = true;
            gun.SetActive(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "FallZone")
        {
            // Copies the rotation as well as the position, so a fall leaves the object facing the
            // way point does.
            transform.position = point.position;
            transform.rotation = point.rotation;
        }
    }
}
