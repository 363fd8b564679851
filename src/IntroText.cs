/*
 * Shows intro lines one after another, ten seconds apart, and loads the next scene when the player
 * holds space long enough. Start also resets health, ammo and grenades.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IntroText : MonoBehaviour
{
	public Text text;
	float timer;
	int line;
	public GameObject skipper;
	public Slider slide;
	public float skip;

	// Use this for initialization
	void Start ()
	{
		timer = 0;
		line = 0;
		CanvasCont.hp = 100;
		Gun.ammo = 50;
		Gun.grenades = 4;
		skip = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		slide.value = skip;
		slide.maxValue = 100;

		if (Input.GetKey("space"))
		{
			// Skip fills by 50 per second, so passing 99 takes about two seconds of holding;
			// releasing space resets it.
			skip += Time.deltaTime * 50;
		}
		if (Input.GetKeyUp("space"))
		{
			skip = 0;
		}

		if (skip < 1)
		{
			skipper.SetActive(false);
		}
		else
		{
			skipper.SetActive(true);
		}
		if (skip > 99)
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
		}

		timer -= Time.deltaTime;
		if (timer <= 0)
		{
			line += 1;
			timer = 10;
		}
		if (line == 1)
		{
			text.text = "In the distant future, year 2005...";
		}
		if (line == 2)
		{
			text.text = "all of the PAMPS have been stolen by PAMP Bandits.";
		}
		if (line == 3)
		{
			text.text = "Guarded by the PAMP OVERLORD";
		}
		if (line == 4)
		{
			text.text = "Eat PAMPS";
		}
	}
}
