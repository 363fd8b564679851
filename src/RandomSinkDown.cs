using UnityEngine;

public class RandomSinkDown : MonoBehaviour {

	public float timer;
	public float speed;



	// Use this for initialization
	void Start () {
		// Whole seconds 20 to 59 before sinking starts. After that the object sinks with no end.
		timer = Random.Range (20, 60);

		speed = Random.Range (0.5f, 1.5f);
	}
	
	// Update is called once per frame
	void Update () {

		timer -= Time.deltaTime;

		if (timer <= 0) {

			transform.position += Vector3.down*Time.deltaTime*speed;

		}
	
	}
}
