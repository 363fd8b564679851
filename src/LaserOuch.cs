/*
 * A short-lived damage sphere: damage is set from the current level (2 below level 10, 4 below 20,
 * else 6) and hits the player on contact, taking shield before health. Its collider turns off
 * after 0.25 s and the object is destroyed about 4 s later.
 */
using UnityEngine;

public class LaserOuch : MonoBehaviour
{
	SphereCollider col;
	float timer;
	int damage;

	// Use this for initialization
	void Start ()
	{
		timer = 0.25f;
		col = GetComponent<SphereCollider>();
		if (RandomMaster.level < 10)
		{
			damage = 2;
		}
		else if (RandomMaster.level < 20)
		{
			damage = 4;
		}
		else
		{
			damage = 6;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer -= Time.deltaTime;
		if (timer <= 0)
		{
			col.enabled = false;
		}

		if (timer < -4)
		{
			Destroy(this.gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			// While bonus 3 is active, contact destroys the sphere without dealing damage.
			if (BonusCont.timer > 0 && BonusCont.bonus == 3)
			{
				Destroy(this.gameObject);
			}
			else
			{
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
				CanvasCont.lastHit = 0;
				CanvasCont.panTime = 0.15f;
				CanvasCont.panCol = 3;
			}
		}
	}
}
