using UnityEngine;

public class RandomFlame : MonoBehaviour {

	ParticleSystem part;

	bool on;

	float timer;

	// Use this for initialization
	void Start () {
	  part = GetComponent<ParticleSystem>();
		// Whole seconds 0 to 19 before the first toggle. Later toggles come every 1 to 9 seconds.
		timer = Random.Range(0,20);
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if(timer <= 0)
		{
			timer = Random.Range(1,10);
			on = !on;
		}
		if (on) 
		{
			part.enableEmission = true;
		}
		else 
		{
			part.enableEmission = false;
		}
	}
}
