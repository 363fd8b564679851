using UnityEngine;

public class TrainSpawner : MonoBehaviour
{

	public GameObject train;
	public float timer;

	// Use this for initialization
	void Start ()
	{
		// First train after 30 to 99 seconds; later ones every 8 to 39.
		timer = Random.Range(30, 100);
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer-= Time.deltaTime;

		if(timer <= 0)
		{
			Instantiate(train, transform.position, transform.rotation);
			timer = Random.Range(8, 40);
		}
	}
}
