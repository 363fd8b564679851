/*
 * Acts as a station for the player. While the player is inside its trigger it shows the prompt
 * canvas, and pressing E applies every enabled option: it opens the robot panel, cycles
 * FriendMaker body or head through 1-3, or cycles size through 0-2.
 */
using UnityEngine;

public class BodyButton : MonoBehaviour {

	public bool			body;
	public bool				size;
	public bool				head;
	public bool				name;

	private bool			nearPlayer;
	public GameObject		canvas;

	
	void Start ()
	{
	
	}
	

	void Update ()
	{

		canvas.SetActive (nearPlayer);

		if (nearPlayer)
		{
			if (Input.GetKeyDown (KeyCode.E))
				DoIt ();
		}
	
	}

	void DoIt ()
	{
		if (name)
		{
			HubCanvas.robotPanOpen = true;
		}


		if (body)
		{
		
			if (FriendMaker.body < 3)
				FriendMaker.body ++;
			else
				FriendMaker.body = 1;

		}

		if (head)
		{

			if (FriendMaker.head < 3)
				FriendMaker.head ++;
			else
				FriendMaker.head = 1;

		}

		if (size)
		{

			// Size wraps back to 0, while body and head wrap back to 1.
			if (FriendMaker.size < 2)
				FriendMaker.size ++;
			else
				FriendMaker.size = 0;

		}

	
	}

	void OnTriggerEnter (Collider other)
	{
	
		if (other.tag == "Player")
			nearPlayer = true;

	}
	
	
	
	void OnTriggerExit (Collider other)
	{
	
		if (other.tag == "Player")
			nearPlayer = false;

	}
}
