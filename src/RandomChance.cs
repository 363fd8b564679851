using UnityEngine;

public class RandomChance : MonoBehaviour {

	public int here;
	
	public bool half;

	public bool powerQuest;

	// Use this for initialization
	void Start () {

		if (!half) {
			// Integer range with an exclusive max: 1 in 5 objects survive, or 1 in 2 when half is
			// set.
			here = Random.Range (0, 5);
		} else {
			here = Random.Range (0, 2);
		}
		if (here == 0) 
		{
			gameObject.SetActive(true);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
