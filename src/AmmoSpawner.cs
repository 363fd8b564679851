using UnityEngine;

public class AmmoSpawner : MonoBehaviour {

	public GameObject	ammo;
	private float		timer;
	
	// Use this for initialization
	void Start () {

		// Integer overload: delay is a whole number from 10 to 29 seconds.
		timer	= Random.Range (10, 30);
	
	}
	
	// Update is called once per frame
	void Update () {

		timer -= Time.deltaTime;

		if (timer <= 0)
		{
			Instantiate (ammo, transform.position, Quaternion.identity);
			timer = Random.Range (10, 30);
		}

	}
}
