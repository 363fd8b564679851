/*
 * Emits particles while the parent Enemy's health is below maxHealth / dividedBy, rounded. For
 * example, maxHealth 100 and dividedBy 4 emit below 25.
 */
using UnityEngine;

public class EnemyLowHealthParticles : MonoBehaviour {

	private float health;
	private float maxHealth;
	public float dividedBy;
	ParticleSystem parts;
	// Use this for initialization
	void Start () {
	
		parts = GetComponent<ParticleSystem>();
	
	}
	
	// Update is called once per frame
	void Update () {
		
		health = GetComponentInParent<Enemy>().health;
		maxHealth = GetComponentInParent<Enemy>().maxHealth;
		
		int check = Mathf.RoundToInt(maxHealth / dividedBy);
		
		if(health < check)
		{
			parts.enableEmission = true;
		}
		else
		{
			parts.enableEmission = false;
		}
	
	}
}
