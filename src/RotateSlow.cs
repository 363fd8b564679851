using UnityEngine;

public class RotateSlow : MonoBehaviour {

	public float speed;
	public bool alarm;
	public bool wolf;
	public bool upDown;



	// Use this for initialization
	void Start () {

		if (alarm) {

			// Alarms get an integer speed from 300 to 399 degrees per second.
			speed = Random.Range (300, 400);

		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!upDown) {

			transform.Rotate (Vector3.up * Time.deltaTime * speed);

		} else {

			transform.Rotate (Vector3.back * Time.deltaTime * speed);

		}

		if (wolf) {

			// Speeds up by 3 degrees per second every second, with no cap.
			speed += Time.deltaTime * 3;


		}

	}
}
