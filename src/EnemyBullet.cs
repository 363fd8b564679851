/*
 * Drives one enemy projectile. Start picks the renderer and model, rolls the turn rate, speed and
 * damage from Difficulty.dif and RandomMaster.level, plays a pitch-shifted sound and adds a random
 * aim spread. Update moves it forward each frame, and homing, bigBoy and shocker bullets also
 * steer toward the nearest object tagged "EnemyTarget". OnTriggerEnter settles hits on walls,
 * targets, the player and escorts.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {

	public bool bigBoy;
	public bool shocker;
	public bool homing;
	public GameObject hit;
	private GameObject player;
	public GameObject trail;
	private AudioSource aud;
	public float acc;
	private float turn;
	public GameObject bullet;
	private Renderer rend;
	public GameObject rocket;

	float bulletSpeed;
	int damage;
	void Start () {
		// bigBoy and shocker bullets draw with their own Renderer; the others use the child bullet
		// object's Renderer.
		if(bigBoy || shocker)
		{
			rend = GetComponent<Renderer>();
		}
		else
		{
			rend = bullet.GetComponent<Renderer>();
		}
		
		if(!bigBoy && !shocker)
		{
			if(homing)
			{
				rocket.SetActive(true);
				rend.enabled = false;
				// The turn rate is fed to RotateTowards as radians per second. It is 0.1 to 1
				// below level 10 and 0.5 to 2 from level 10 on.
				if(RandomMaster.level < 10)
				{
					turn = Random.Range(0.1f,1);
				}
				else
				{
					turn = Random.Range(.5f,2);
				}
			}
			else
			{
				rend.enabled = true;
				rocket.SetActive(false);
			}
		}
		else
		{
			rend.enabled = true;
			rocket.SetActive(false);
			turn = Random.Range(.5f,1.5f);
		}
		if(player == null)
		{
			FindClosestTarget();
		}
		aud = GetComponent<AudioSource>();
		if(player != null)
		{
		}
		aud.pitch = Random.Range(.8f,1.2f);
		aud.Play();
		
		// Each Euler axis gets an offset in [-acc, acc] degrees, so an acc of 0 fires straight
		// ahead.
		Vector3 newRot = new Vector3(Random.Range(acc * -1,acc),Random.Range(acc * -1,acc),Random.Range(acc * -1,acc));
		transform.Rotate(newRot);
		
		// Integer Random.Range excludes its maximum. For example, dif 2 and level 5 give 10 to 24
		// plus 4, so a speed of 14 to 28.
		int dif = Difficulty.dif * 2;
		if(RandomMaster.level < 12)
		{
			bulletSpeed = Random.Range(10,25) + dif;
		}
		else
		{
			bulletSpeed = Random.Range(15,35) + dif;
		}
		
		if(!bigBoy)
		{
			// For example, dif 1 at level 3 gives 1 + 4 + 3 = 8 damage.
			damage = Difficulty.dif + 4 + RandomMaster.level;
		}
		else
		{
			if(RandomMaster.level != 666)
			{
				damage = 1 + RandomMaster.level;
			}
			else
			{
				damage = 25;
			}
		}
		
	}
	
	
	void Update () {
		if(player == null)
		{
			FindClosestTarget();
		}
		if(!shocker)
		{
			if(!bigBoy)
			{
				if(!homing)
				{
					if(RandomMaster.level < 12)
					{
						transform.Translate(Vector3.forward * Time.deltaTime * bulletSpeed);
					}
					else
					{
						transform.Translate(Vector3.forward * Time.deltaTime * bulletSpeed);
					}
				}
				else
				{
					// The homing speed is rolled again every frame from 10 to 19 instead of using
					// bulletSpeed.
					transform.Translate(Vector3.forward * Time.deltaTime * Random.Range(10,20));
					FacePlayer();
				}
			}
			else
			{
				transform.Translate(Vector3.forward * Time.deltaTime * Random.Range(8,20));
				FacePlayer();
			}
		}
		else
		{
			transform.Translate(Vector3.forward * Time.deltaTime * Random.Range(5,15));
			FacePlayer();
		}
	}
	
	void FacePlayer()
	{
		if(player != null)
		{
	        Vector3 targetDir = player.transform.position - transform.position;
	
	        // Scaling by deltaTime keeps the turn rate independent of frame rate. The magnitude
	        // delta of 0 keeps the forward vector at unit length.
	        float step = turn * Time.deltaTime;
	
	        Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0F);
	        transform.rotation = Quaternion.LookRotation(newDir);
		}
	}
	
public GameObject FindClosestTarget()
{
    GameObject[] gos;
    // The search writes player directly, comparing squared distances, which sort the same as true
    // distances. If nothing is tagged, player stays null and Update searches again.
    gos = GameObject.FindGameObjectsWithTag ("EnemyTarget"); 
    GameObject closest = null; 
    float distance = Mathf.Infinity; 
    Vector3 position = transform.position; 
    foreach (GameObject go in gos) { 
        Vector3 diff = (go.transform.position - position); 
        float curDistance = diff.sqrMagnitude; 
        if (curDistance < distance) { 
            player = go;
            distance = curDistance; 
        } 
    } 
    return closest; 
}
	

	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Wall" || other.tag == "EnemyTarget")
		{
			Instantiate(hit,transform.position,transform.rotation);
			// The trail is unparented first so it outlives the destroyed bullet.
			trail.transform.parent = null;
			Destroy(gameObject);
		}
		if(other.tag == "Player")
		{
			// While bonus 3 is running, the bullet vanishes without any effect.
			if(BonusCont.timer > 0 && BonusCont.bonus == 3)
			{
				Destroy(gameObject);
			}
			else
			{
				CanvasCont.multi = 1;
				trail.transform.parent = null;
				CanvasCont.panTime = .15f;
				CanvasCont.panCol = 3;
				CameraShake.shakeDuration = .3f;
				CameraShake.shakeAmount = .7f;
				Destroy(gameObject);
				if(shocker)
				{
					CanvasCont.stunned = 2;
				}
				// Damage comes off the shield while any remains, otherwise off hp.
				if(CanvasCont.shield <= 0)
				{
					CanvasCont.hp -= damage;
					// In a challenge whose chalTarget is 1, the same damage is also taken from
					// chalCurrent.
					if(HubCanvas.challenge)
					{
						if(CurrentMission.chalTarget == 1)
						{
							CurrentMission.chalCurrent -= damage;
						}
					}
				}
				else
				{
					CanvasCont.shield -= damage;
				}
				CanvasCont.lastHit = 0;
				if(CanvasCont.carryFuelCell)
				{
					Gun.forceDrop = true;
				}
			}
		}
		if(other.tag == "Escort")
		{
			// An escort loses 2 to 10 health.
			Objectives.escortHealth -= Random.Range(2,11);
			trail.transform.parent = null;
			Destroy(gameObject);
		}
	}
}
