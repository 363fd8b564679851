using UnityEngine;

public class BossTrigger : MonoBehaviour {

	public static int boss;
	public static int bossHp;

	private AudioSource aud;
	
	// Use this for initialization
	void Start ()
	{

		// Fight state resets per scene load: not started, 100 health.
		boss = 0;

		bossHp = 100;

		aud = GetComponent<AudioSource> ();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void OnTriggerEnter (Collider other)
	{

		if (other.tag == "Player")
		{

			// Entering sets the fight flag and plays the cue again on every re-entry.
			boss = 1;

			aud.Play ();
		}

	}
}
