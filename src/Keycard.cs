using UnityEngine;
using UnityEngine.UI;

public class Keycard : MonoBehaviour
{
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
		if (other.tag == "Player")
		{
			// Adds one keycard and removes the pickup so it cannot be collected twice.
			CanvasCont.crawleyTextTimer = 3;
			CanvasCont.keycard++;
			Destroy(this.gameObject);
		}
	}
}
