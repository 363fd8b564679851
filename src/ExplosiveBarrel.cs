/*
 * A destructible barrel that may turn into an ExplodeBot and otherwise explodes after hits or
 * after burning. Each bullet or explosion trigger costs 1 of its 1 to 5 hp and lights a 5-second
 * fire. At zero hp it waits a short random delay, shakes the camera and spawns the explosion.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ExplosiveBarrel : MonoBehaviour {

	public GameObject explosion;
	public int hp;
	float flashTime;
	bool flashOn;
	Renderer rend;
	float explodeTime;
	public GameObject explodeBot;
	int explodeBotChance;
	public ParticleSystem fire;
	float fireTimer;
	bool onFire;

	public void Start ()
	{
		explodeTime = Random.Range (0.05f, 0.3f);
		rend = GetComponent<Renderer> ();
		// Past level 3, a roll of 0 here (1 in 50) replaces the barrel with a randomOne ExplodeBot
		// on the next Update.
		explodeBotChance = Random.Range (0, 50);
		hp = Random.Range (1, 6);
		onFire = false;
	}

	public void Update ()
	{
		if (RandomMaster.level > 3) {
			if (explodeBotChance == 0) {
				GameObject bob = Instantiate (explodeBot, transform.position, transform.rotation);
				bob.GetComponent<ExplodeBot> ().randomOne = true;
				Destroy (this.gameObject);
			}
		}

		if (hp <= 0) {
			explodeTime -= Time.deltaTime;
			if (explodeTime <= 0) {
				CameraShake.shakeAmount = 0.3f;
				CameraShake.shakeDuration = 0.5f;
				GameObject boom = Instantiate (explosion, transform.position, Quaternion.identity);
				Destroy (this.gameObject);
			}
		}

		if (fireTimer > 0) {
			fireTimer -= Time.deltaTime;
			fire.enableEmission = true;
			onFire = true;
		} else {
			fire.enableEmission = false;
		}
		// Once a fire burns out without a new hit, hp is forced to zero, so any single hit
		// eventually explodes the barrel.
		if (onFire) {
			if (fireTimer <= 0) {
				hp = 0;
			}
		}
	}

	void OnTriggerEnter (Collider other) 
	{
		if (other.tag == "Bullet" || other.tag == "EnemyBullet" || other.tag == "Explosion") {
			hp -= 1;
			fireTimer = 5;
		}
	}
}
