using UnityEngine;

public class Boss : MonoBehaviour {

	public GameObject explode;

	public GameObject door;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Once health hits zero, one explosion spawns and the door opens; otherwise the door stays
		// shut.
		if (BossTrigger.bossHp <= 0) {
			Instantiate (explode, transform.position, Quaternion.identity);
			door.SetActive (false);
			Destroy (gameObject);

		
		} else {
			door.SetActive (true);
		}
	}
}
