using UnityEngine;

public class RandomRotate : MonoBehaviour {

	float turnTimer;
	float turnSpeed;

	public bool slow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		turnTimer -= Time.deltaTime;
		if (turnTimer <= 0) {

			if(!slow)
			{
				// Integer range -5 to 4, so the speed is -150 to 120 in steps of 30, or -25 to 20
				// in steps of 5 when slow. 0 stops the rotation.
				turnSpeed = Random.Range(-5,5)*30;
			}
			else
			{
				turnSpeed = Random.Range(-5,5)*5;
			}
			turnTimer = Random.Range(2,10);
		
		}

		transform.Rotate(Vector3.up * Time.deltaTime * turnSpeed);
	
	}
}
