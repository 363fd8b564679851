/*
 * Spawns random picks from enemyF at this marker. One spawn happens after the start delay, once
 * DistanceToEnd drops below 30. More spawns follow each time a level-scaled "too long" countdown
 * expires. Both paths skip spawning while CanvasCont.enemyF is set. Markers flagged endBoss or
 * spawnOnActive destroy themselves on their first Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyFSpawner : MonoBehaviour {
	
	public bool endBoss;
	public List <GameObject> enemyF;
	int enemySelect;
	public bool spawned;
	Renderer rend;
	private float timer;
	private int endSpawn;
	public bool spawnOnActive;

	private float tooLongTimer;
	public int tooLong;
	private float timeSpeeder;
	private float timerSpeed;

	// Use this for initialization
	void Start () 
	{
		rend = GetComponent<Renderer>();
		rend.enabled = false;
	
		if(!spawnOnActive)
		{
			timer = 10;
		}
		else
		{
			timer = 1;
		}
	
		endSpawn = Random.Range(0,10);
	
		if(RandomMaster.level > 1)
		{
			// At level 1 or below, the first entry is always used.
			enemySelect = Random.Range(0,enemyF.Count);
		}
		else
		{
			enemySelect = 0;
		}	
	
		if(RandomMaster.level > 7)
		{
			tooLong = Random.Range(0,4);
		}
		else
		{
			tooLong = Random.Range(0,10);
		}
		
		tooLongTimer = Random.Range(555,999);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The countdown speeds up with level. At level 4, timerSpeed is 2, so 555 seconds run out
		// in about 278.
		timeSpeeder = RandomMaster.level * .25f;
		timerSpeed = 1 + timeSpeeder;
	
		if(endBoss)
		{
			Destroy(gameObject);
		}
	
		if(spawnOnActive)
		{
			Destroy(gameObject);
		}
		
		// Both timers run only while RandomMaster.reallyReady is set.
		if(RandomMaster.reallyReady)
		{
			timer -= Time.deltaTime;
			tooLongTimer -= Time.deltaTime * timerSpeed;
		}
		
		//too long timer
		if(tooLongTimer < 0)
		{
			if(!CanvasCont.enemyF)
			{
				enemySelect = Random.Range(0,enemyF.Count);
				Instantiate(enemyF[enemySelect],transform.position,Quaternion.identity);
			}
			tooLongTimer = Random.Range(400,666);
		}
		
		if(timer <= 0 && spawned == false)
		{
			if(DistanceToEnd.distanceToEnd < 30)
			{
				if(!CanvasCont.enemyF)
				{
					enemySelect = Random.Range(0,enemyF.Count);
					tooLongTimer = Random.Range(400,666);
					Instantiate(enemyF[enemySelect],transform.position,Quaternion.identity);
					// Above level 10, a second enemy is spawned with its own random pick.
					if(RandomMaster.level > 10)
					{
						enemySelect = Random.Range(0,enemyF.Count);
						Instantiate(enemyF[enemySelect],transform.position,Quaternion.identity);
					}
					spawned = true;
				}
			}
		}
	}
}
