/*
 * Moves a train forward at a random speed for twenty seconds, then destroys it, and damages the
 * player by 22 per second while they stay in its trigger.
 */
using UnityEngine;

public class TrainMover : MonoBehaviour
{
	float life;
	float hurtTime;
	int speed;

	// Use this for initialization
	void Start ()
	{
		life = 20;
		speed = Random.Range(15, 30);
	}
	
	// Update is called once per frame
	void Update ()
	{
		life-= Time.deltaTime;

		if(life <= 0)
		{
			Destroy(gameObject);
		}

		transform.Translate(Vector3.forward * Time.deltaTime * speed);
	}

	void OnTriggerStay(Collider other)
	{
		if(other.tag == "Player")
		{
			CanvasCont.lastHit = 0;
			hurtTime-= Time.deltaTime;
			
			// hurtTime starts at zero, so the first contact hurts at once.
			if(hurtTime <= 0)
			{
				if(CanvasCont.shield <= 0)
				{
					CanvasCont.hp-= 22;
				
					if(HubCanvas.challenge && CurrentMission.chalTarget == 1)
					{
						CurrentMission.chalCurrent -= 22;
					}
				}
				else
				{
					CanvasCont.shield -= 22;
				}
				
				hurtTime = 1;
				CanvasCont.panTime = 0.15f;
				CanvasCont.panCol = 3;
			}
		}
	}
}
