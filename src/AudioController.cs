using UnityEngine;

public class AudioController : MonoBehaviour {

	public static bool			music;

	void Start ()
	{
		// Music defaults to on each time this object starts.
		music = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
