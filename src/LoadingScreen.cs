/*
 * Runs the level loading screen: it shows a random hint and status text while RandomMaster
 * generates the level, reloads the scene if generation fails or stays not ready for 30 seconds,
 * and once ready fades out for two seconds before enabling the mission panel and hiding itself.
 * loaded is public and static and is true only after that hand-off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{

	public List<string> hints;
	int hintSelect;
	public Text hintText;

	public GameObject mishPan;

	public bool failed;
	public Text text;
	bool done;

	public Text waiting;
	float goodText;
	float loadedTimer;
	public GameObject fadeOut;
	public static bool loaded;
	public RawImage logo;
	float emergencyRestart;
	// Use this for initialization
	void Start ()
	{
		loadedTimer = 2;
		loaded = false;
		done = false;
		failed = false;
		goodText = 2.0f;
		// Integer Random.Range excludes its upper bound, so hintSelect is a valid index into
		// hints.
		hintSelect = Random.Range(0, hints.Count);
		emergencyRestart = 30.0f;

	}
	
	// Update is called once per frame
	void Update ()
	{
		hintText.text = hints[hintSelect];

		if (RandomMaster.reallyReady == false)
		{
			emergencyRestart -= Time.deltaTime;
		}
		else
		{
			emergencyRestart = 30.0f;
		}
		// The countdown restarts whenever reallyReady is true, so only 30 unbroken seconds without
		// readiness trigger the reload.
		if (emergencyRestart <= 0)
		{
			failed = true;
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}

		if (PossibleExits.waitPlease)
		{
			waiting.text = "Waiting...";
		}
		else if (ShowGoldenPath.checker == 1)
		{

			// goodText delays the Nice or Too spooky result by two seconds after checking begins;
			// it is never reset, so later checks show the result at once.
			goodText -= Time.deltaTime;
			if (goodText <= 0)
			{
				if (RandomMaster.failed == false)
				{
					logo.color = Color.cyan;
					waiting.text = "Nice";
				}
				else
				{
					logo.color = Color.red;
					waiting.text = "Too spooky";
				}
			}
			else
			{
				waiting.text = string.Empty;
			}
		}
		else
		{
			waiting.text = string.Empty;
		}

		if (RandomMaster.failed && RandomMaster.reallyReady)
		{
			failed = true;
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}

		if (failed)
		{
			text.text = "Hold on...";
		}
		else
		{	
			if (ShowGoldenPath.checker == 0)
			{
				if (RandomMaster.reallyReady == false)
				{
					logo.color = Color.white;
					text.text = "Generating...";
				}
				else
				{
					logo.color = Color.cyan;
					text.text = "Let's go!";
				}
			}
			else
			{
				text.text = "Checking...";
			}
		}

		if (RandomMaster.reallyReady)
		{
			loadedTimer -= Time.deltaTime;
			fadeOut.SetActive(true);
			if (loadedTimer <= 0)
			{
				if (RandomMaster.failed == false)
				{
					loaded = true;
					mishPan.SetActive(true);
					this.gameObject.SetActive(false);
				}
			}

		}
		else
		{
			loaded = false;
			fadeOut.SetActive(false);
			mishPan.SetActive(false);
		}
	}
}
