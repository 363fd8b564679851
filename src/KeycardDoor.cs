/*
 * A door that opens by spending one keycard from the shared CanvasCont count when the player is in
 * its trigger and presses E. Once open it stays open: it turns cyan, moves upward each frame and
 * fades the room light up toward intensity 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class KeycardDoor : MonoBehaviour
{
	public bool nearPlayer;
	public Text requireText;
	public Text lockText;
	public bool open;
	public Light light;
	public Light roomLight;
	NavMeshObstacle obs;

	// Use this for initialization
	void Start ()
	{
		open = false;
		obs = GetComponent<NavMeshObstacle>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (ShowGoldenPath.checker == 1)
		{
			obs.carving = false;
		}
		else
		{
			obs.carving = true;
		}
		
		if (open == false)
		{
			// The room stays dark until the door opens.
			roomLight.intensity = 0;
			lockText.text = "LOCKED";
			lockText.color = Color.red;
			light.color = Color.red;
			if (nearPlayer)
			{
				if (CanvasCont.keycard > 0)
				{
					requireText.text = "(E) use KEYCARD";
					if (Input.GetKeyDown(KeyCode.E))
					{
						open = true;
						CanvasCont.keycard--;
					}
				}
				else
				{
					requireText.text = "Needs KEYCARD";
				}
				
			}
			else
			{
				requireText.text = string.Empty;
			}
		}
		else
		{
			lockText.text = "OPEN";
			lockText.color = Color.cyan;
			light.color = Color.cyan;
			// Intensity rises 0.4 per second from 0, so it reaches 2 after about five seconds.
			if (roomLight.intensity < 2.0f)
			{
				roomLight.intensity += Time.deltaTime * 0.4f;
			}
			requireText.text = string.Empty;
			transform.position += Vector3.up * Time.deltaTime;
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
