using UnityEngine;

public class ExtensionPoint : MonoBehaviour {

	public GameObject extensionMaker;
	bool done;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spawns one maker on the first frame, then removes the point next frame.
		if (!done) {
			Instantiate (extensionMaker, transform.position, transform.rotation);
			done = true;
		} else {
			Destroy (this.gameObject);
		}
	}
}
