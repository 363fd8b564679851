using UnityEngine;

public class Toilet : MonoBehaviour
{

	public GameObject pamp;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Explosion")
		{
			Instantiate(pamp, transform.position, Quaternion.identity);
			StatPanel.toilets++;
			// Saved immediately so the count persists across sessions under the key "toilet".
			PlayerPrefs.SetInt("toilet", StatPanel.toilets);
			PlayerPrefs.Save();
			Destroy(gameObject);
		}
	}
}
