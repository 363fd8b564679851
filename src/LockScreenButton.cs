/*
 * A trigger button that, when the player presses E inside it, advances one digit of the linked
 * LockScreen chosen by numberToChange (1 to 4), wrapping 9 back to 1, and sets
 * AudioPlayer.interactPlay to 1. It shows its (E) prompt canvas only while the player is inside.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockScreenButton : MonoBehaviour
{
	public GameObject lockScreen;
	bool nearPlayer;
	public int numberToChange;
	public GameObject canvas;
	Text text;

	// Use this for initialization
	void Start ()
	{
		text = canvas.GetComponentInChildren<Text>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		canvas.SetActive(nearPlayer);
		text.text = "(E)";
		if (nearPlayer && Input.GetKeyDown(KeyCode.E))
		{
			DoButton();
		}
	}

	/// <summary>
	/// DoButton is public; a numberToChange outside 1 to 4 only sets interactPlay and changes no
	/// digit.
	/// </summary>
	public void DoButton()
	{
		AudioPlayer.interactPlay = 1;
		if (numberToChange == 1)
		{
			// Example: 8 becomes 9 and 9 becomes 1, so digits stay in the 1 to 9 range the lock
			// generates.
			if (lockScreen.GetComponent<LockScreen>().num1 < 9)
			{
				lockScreen.GetComponent<LockScreen>().num1 += 1;
			}
			else
			{
				lockScreen.GetComponent<LockScreen>().num1 = 1;
			}
		}
		if (numberToChange == 2)
		{
			if (lockScreen.GetComponent<LockScreen>().num2 < 9)
			{
				lockScreen.GetComponent<LockScreen>().num2 += 1;
			}
			else
			{
				lockScreen.GetComponent<LockScreen>().num2 = 1;
			}
		}
		if (numberToChange == 3)
		{
			if (lockScreen.GetComponent<LockScreen>().num3 < 9)
			{
				lockScreen.GetComponent<LockScreen>().num3 += 1;
			}
			else
			{
				lockScreen.GetComponent<LockScreen>().num3 = 1;
			}
		}
		if (numberToChange == 4)
		{
			if (lockScreen.GetComponent<LockScreen>().num4 < 9)
			{
				lockScreen.GetComponent<LockScreen>().num4 += 1;
			}
			else
			{
				lockScreen.GetComponent<LockScreen>().num4 = 1;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			nearPlayer = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			nearPlayer = false;
		}
	}
}
