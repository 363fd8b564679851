using UnityEngine;

public class PlayAtRandomPitch : MonoBehaviour {

	private AudioSource aud;

	// Use this for initialization
	void Start () {
		aud = GetComponent<AudioSource> ();
		// Each instance plays once at a random pitch between 0.8 and 1.2.
		aud.pitch = Random.Range (0.8f, 1.2f);
		aud.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
