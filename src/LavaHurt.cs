/*
 * Damages the player once per second while they stay in the trigger, with shield taking damage
 * before health. Outside hell, damage is 14 plus the level, or 22 plus the level if any
 * RobotMakerPan slot equals 10; in hell it is a flat 25.
 */
using UnityEngine;
using UnityEngine.AI;

public class LavaHurt : MonoBehaviour
{
	float hurtTime;
	int damage;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (RandomMaster.hell == false)
		{
			if (RobotMakerPan.t1 == 10 || RobotMakerPan.t2 == 10 || RobotMakerPan.t3 == 10)
			{
				damage = 22 + RandomMaster.level;
			}
			else
			{
				damage = 14 + RandomMaster.level;
			}
		}
		else
		{
			damage = 25;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player")
		{
			hurtTime -= Time.deltaTime;
			if (hurtTime <= 0)
			{
				if (BonusCont.timer > 0 && BonusCont.bonus == 3)
				{
					// hurtTime is not reset here, so damage lands on the first stay after bonus 3
					// ends.
					return;
				}
				else
				{
					CanvasCont.lastHit = 0;
					if (CanvasCont.shield <= 0)
					{
						CanvasCont.hp -= damage;
						if (HubCanvas.challenge && CurrentMission.chalTarget == 1)
						{
							CurrentMission.chalCurrent -= damage;
						}
					}
					else
					{
						CanvasCont.shield -= damage;
					}
					hurtTime = 1.0f;
					CanvasCont.panTime = 0.15f;
					CanvasCont.panCol = 3;
				}
			}
		}
	}
}
