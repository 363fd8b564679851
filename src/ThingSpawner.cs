/*
 * After a three-second delay, spawns one randomly chosen prefab from things with a random Y
 * rotation, then destroys this spawner whether or not anything appeared.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThingSpawner : MonoBehaviour
{

	public List<GameObject> things;
	public bool always;

	int thing;
	int spawnOrNot;
	bool spawned;
	float spawnTimer = 3;

	// Use this for initialization
	void Start ()
	{
		if (!always)
		{
			// Integer Range excludes 5, so spawning happens one time in five.
			spawnOrNot = Random.Range(0, 5);
		}
		else
		{
			spawnOrNot = 0;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		spawnTimer-= Time.deltaTime;
	
		if(spawnTimer <= 0 && !spawned)
		{
			if(spawnOrNot == 0)
			{
				spawned = true;
				thing = Random.Range(0, things.Count);

				if(things[thing] != null)
				{
					Instantiate(things[thing], transform.position, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0)));
				}

				Destroy(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
}
