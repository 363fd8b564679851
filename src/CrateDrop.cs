/*
 * Turns a crate into a drop when a bullet, explosion or enemy bullet enters its trigger. Start
 * pre-rolls the drop: 1 in 1000 gives the egg, otherwise 1 in 75 gives a rare item, otherwise a
 * common item.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrateDrop : MonoBehaviour {
    public List<GameObject> thingsToDrop;
    int thing;
    public GameObject explode;
    public GameObject egg;
    public List<GameObject> rareThingsToDrop;
    int rareThing;
    int rareChance;
    int eggChance;
    bool dropped;
    int chanceMulti;
    // Use this for initialization
    void Start () {
        rareThing = Random.Range(0, rareThingsToDrop.Count);
        dropped = false;
        thing = Random.Range(0, thingsToDrop.Count);
        // Only a roll of 0 counts, so 0..999 gives a 1 in 1000 egg chance and 0..74 a 1 in 75 rare
        // chance.
        eggChance = Random.Range(0, 1000);
        rareChance = Random.Range(0, 75);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Bullet" || other.tag == "Explosion" || other.tag == "EnemyBullet")
        {
            // dropped keeps a second hit in the same frame from dropping twice.
            if(!dropped)
            {
                dropped = true;
                Destroy(other.gameObject);
                // Destroy takes effect at the end of the frame, so the crate's transform is still
                // readable for the drops below.
                Destroy(this.gameObject);
                if (eggChance != 0)
                {
                    if (rareChance != 0)
                    {
                        GameObject toDrop = Instantiate(thingsToDrop[thing], transform.position, Quaternion.identity);
                    }
                    else
                    {
                        
                        GameObject toDrop = Instantiate(rareThingsToDrop[rareThing], transform.position, transform.rotation);
                    }
                }
                else
                {
                    GameObject toDrop = Instantiate(egg, transform.position, Quaternion.identity);
                }
                    GameObject explo = Instantiate(explode, transform.position, Quaternion.identity);
            }

        }
    }
}
