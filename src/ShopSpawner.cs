using UnityEngine;

/// <summary>
/// Rolls once on Start; a roll of 0 out of 0 to 2 (one chance in three), or alwaysHere, spawns the
/// shop here.
/// </summary>
public class ShopSpawner : MonoBehaviour
{
    public GameObject shop;
    public bool alwaysHere;
    private int here;
    private bool spawned;
    // Start is called before the first frame update
    void Start()
    {
        here = Random.Range(0, 3);
        if(alwaysHere)
        {
            here = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A nonzero roll removes this spawner; alwaysHere never gets one.
        if(here != 0)
        {
            if(!alwaysHere)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            // Spawns the shop on the first frame and destroys the spawner on the next, so at most
            // one shop comes from each spawner.
            if(!spawned)
            {
                Instantiate(shop, transform.position, transform.rotation);
                spawned = true;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
