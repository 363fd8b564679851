/*
 * Once RandomMaster.ready is 1, asks this object's NavMeshAgent each frame for a path to the
 * object tagged "Winner" and stores whether it is usable in the static good. Meanwhile it collects
 * objects tagged "PampThing", picks one at random and marks it picked if it can be reached. After
 * checkTime seconds it sets RandomMaster.reallyReady, and also sets failed when the latest path is
 * not complete. After that it deactivates itself, and disabling or destroying it removes the
 * target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ShowGoldenPath : MonoBehaviour
{
    public Transform target;
    NavMeshPath path;
    float elapsed;
    /// <summary>
    /// Stays 0 until a target has been found and a path calculated, and the countdown and chamber
    /// pick wait for it.
    /// </summary>
    public static int checker;
    public static float checkTime;
    NavMeshAgent agent;
    /// <summary>
    /// True for partial paths as well, because only PathInvalid counts as bad, while the final
    /// verdict needs PathComplete.
    /// </summary>
    public static bool good;
    public List<GameObject> chambers;
    public List<GameObject> reachableChambers;
    public GameObject pickedChamber;
    int chamberPick;
    private bool pickedOne;
    /// <summary>
    /// Resets the shared statics checker and checkTime for the level.
    /// </summary>
    void Start()
    {
        pickedOne = false;
        checker = 0;
        path = new NavMeshPath();
        elapsed = 0;
        checkTime = 5;
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!RandomMaster.reallyReady)
        {
            if(RandomMaster.ready == 1)
            {
                if(target != null)
                {
                    checker = 1;
                    path = new NavMeshPath();
                    // The path is recalculated every frame, so the verdict at the end of the
                    // countdown uses the latest path.
                    agent.CalculatePath(target.position, path);
                    if (path.status != NavMeshPathStatus.PathInvalid)
                    {
                        good = true;
                    }
                    else
                    {
                        good = false;
                    }
                }
                else
                {
                    target = GameObject.FindGameObjectWithTag("Winner").transform;
                }

                if(checker == 1)
                {
                    if(!pickedOne)
                    {
                        LookForPamps();
                    }

                    // The countdown starts on the first frame with a target, runs on scaled time,
                    // and lasts 5 seconds from Start.
                    checkTime -= Time.deltaTime;
                    if(checkTime <= 0)
                    {
                        if(path.status == NavMeshPathStatus.PathComplete)
                        {
                            RandomMaster.reallyReady = true;
                            RandomMaster.failed = false;
                            Debug.Log("amazing");
                        }
                        else
                        {
                            Debug.Log("woops");
                            RandomMaster.reallyReady = true;
                            RandomMaster.failed = true;
                        }
                    }
                    else
                    {
                        // This holds reallyReady false for every frame of the countdown.
                        RandomMaster.reallyReady = false;
                    }
                }
            }
        }
        else
        {
            // Deactivating the object triggers OnDisable, which removes the target.
            checker = 0;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs each frame until one chamber is picked, adding newly found tagged objects without
    /// duplicates.
    /// </summary>
    void LookForPamps()
    {
        foreach (GameObject pamp in GameObject.FindGameObjectsWithTag("PampThing"))
        {
            if (!chambers.Contains(pamp))
            {
                chambers.Add(pamp);
            }
        }

        if(!pickedOne && chambers.Count > 0)
        {
            PickOne();
        }
    }

    void PickOne()
    {
        // Any index from 0 to Count minus 1 can come up. pickedOne is set even when the pick is
        // unreachable, so no second pick is made.
        chamberPick = Random.Range(0, chambers.Count);
        pickedChamber = chambers[chamberPick];
        pickedOne = true;

        if(pickedChamber != null)
        {
            NavMeshPath check = new NavMeshPath();
            agent.CalculatePath(pickedChamber.transform.position, check);
            if (check.status != NavMeshPathStatus.PathInvalid)
            {
                // GetComponentInParent searches the chamber itself first and then its parents.
                pickedChamber.GetComponentInParent<PampThing>().picked = true;
            }
        }
    }

    void CheckReachable(GameObject cham)
    {
        NavMeshPath path = new NavMeshPath();
        agent.CalculatePath(cham.transform.position, path);
        if (path.status != NavMeshPathStatus.PathInvalid)
        {
            if (!reachableChambers.Contains(cham))
            {
                reachableChambers.Add(cham);
            }
        }
    }

    /// <summary>
    /// OnDisable and OnDestroy both hide and destroy the target, and the null check skips them once
    /// the target is gone.
    /// </summary>
    void OnDisable()
    {
        if(target != null)
        {
            target.GetComponent<Renderer>().enabled = false;
            target.gameObject.SetActive(false);
            Destroy(target.gameObject);
        }
    }

    void OnDestroy()
    {
        if (target != null)
        {
            target.GetComponent<Renderer>().enabled = false;
            target.gameObject.SetActive(false);
            Destroy(target.gameObject);
        }
    }
}
