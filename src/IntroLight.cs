using UnityEngine;

public class IntroLight : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Sinks 3 units per second until the level is ready, then removes itself.
		if (RandomMaster.reallyReady == false)
		{
			transform.position += Vector3.down * Time.deltaTime * 3;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}
