using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class IntroCutscene : MonoBehaviour
{
	float timer;

	// Use this for initialization
	void Start ()
	{
		timer = 35;
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer -= Time.deltaTime;
		// After 35 seconds the next scene in build order loads.
		if (timer <= 0)
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
		}
	}
}
