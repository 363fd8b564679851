/*
 * Counts down five seconds and spawns one fuel object here. On the next frame the timer is still
 * expired, so the spawner destroys itself.
 */
using UnityEngine;

public class FuelSpawner : MonoBehaviour
{

    public GameObject fuel;
    private bool spawned;
    private float spawnIn = 5f;
     
    void Start()
    {
        spawnIn = 5f;
    }

    void Update()
    {
        spawnIn -= Time.deltaTime;
        if (spawnIn <= 0f)
        {
            if (!spawned)
            {
                Instantiate(fuel, transform.position, Quaternion.identity);
                spawned = true;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
