using UnityEngine;

/// <summary>
/// While the parent enemy is within 20 units of the player, drops a sky laser every 20 to 49
/// seconds.
/// </summary>
public class SkyLaserSpawnPoint : MonoBehaviour
{
    public GameObject laser;
    float timer;
    float distanceToPlayer;

    // Start is called before the first frame update
    void Start()
    {
        timer = Random.Range(20, 50);
    }

    // Update is called once per frame
    void Update()
    {
        distanceToPlayer = GetComponentInParent<EnemyFCont>().distanceToPlayer;
        if(distanceToPlayer < 20)
        {
            // The countdown pauses while the player is farther away.
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                Instantiate(laser, transform.position, Quaternion.identity);
                timer = Random.Range(20, 50);
            }
        }
    }
}
