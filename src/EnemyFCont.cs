/*
 * Copies one enemy's distance to the player and its health into CanvasCont's static fields. When
 * the component is disabled, it spawns the optional bonusDrop.
 */
using UnityEngine;

public class EnemyFCont : MonoBehaviour {

	public float maxHealth;
	public float health;
	private float timer;
	public float distanceToPlayer;
	private int distanceUpdate;
	private float disTimer;
	GameObject player;
	
	public GameObject bonusDrop;
	// Use this for initialization
	void Start () {
	
		timer = 1f;
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		if(player != null)
		{
			// The distance is measured once a second and rounded, so 12.6 becomes 13.
			disTimer -= Time.deltaTime;
			if(disTimer <= 0)
			{
				distanceToPlayer = Vector3.Distance(player.transform.position,transform.position);
				distanceUpdate = Mathf.RoundToInt(distanceToPlayer);
				CanvasCont.distanceToEnemyF = distanceUpdate;
				disTimer = 1;
			}
		}
		else
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
		
		timer -= Time.deltaTime;
		// timer starts at 1 and is never reset, so after the first second health is copied every
		// frame.
		if(timer <= 0)
		{
			maxHealth = GetComponent<Enemy>().maxHealth;
			health = GetComponent<Enemy>().health;
			CanvasCont.enemyFHealth = health;
			CanvasCont.enemyFMaxHealth = maxHealth;
		}
	}
	
	void OnDisable()
	{
		if(bonusDrop != null)
		{
			Instantiate(bonusDrop,transform.position,Quaternion.identity);
		}
		// The shared health falls to 0 once this enemy is disabled.
		CanvasCont.enemyFHealth = 0;
	}
}
