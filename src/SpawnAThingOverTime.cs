/*
 * Every minTime to maxTime minus 1 whole seconds, spawns thingToSpawn at this transform if the
 * player is closer than minDistance. Until the player is found, the distance stays 0 and counts as
 * close.
 */
using UnityEngine;

public class SpawnAThingOverTime : MonoBehaviour
{
    public int minDistance;
    float distanceToPlayer;
    GameObject player;
    public GameObject thingToSpawn;
    public int minTime;
    public int maxTime;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = Random.Range(minTime, maxTime);
    }

    // Update is called once per frame
    void Update()
    {
        if(player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        else
        {
            distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
        }

        timer -= Time.deltaTime;
        if(timer <= 0)
        {
            if(distanceToPlayer < minDistance)
            {
                Instantiate(thingToSpawn, transform.position, transform.rotation);
            }
            // The timer is rerolled whether or not anything spawned.
            timer = Random.Range(minTime, maxTime);
        }
    }
}
