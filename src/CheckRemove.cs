/*
 * Turns this object's navigation obstacle off while ShowGoldenPath.checker is 1, and turns it back
 * on 2 seconds after checker leaves that value.
 */
using UnityEngine;
using UnityEngine.AI;

public class CheckRemove : MonoBehaviour {
    NavMeshObstacle obs;
    float timer;
	// Use this for initialization
	void Start () {
        timer = 2;
        obs = GetComponent<NavMeshObstacle>();
	}
	
	// Update is called once per frame
	void Update () {
		// Holding the timer at 2 makes the re-enable delay restart every time checker returns to
		// 1.
		if(ShowGoldenPath.checker == 1)
        {
            obs.enabled = false;
            timer = 2;
        }
        else
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                obs.enabled = true;
            }
        }
	}
    
}
