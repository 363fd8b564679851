/*
 * Makes a bot chase the player over the NavMesh and explode after enough beeps. Update finds the
 * player by tag, then calls CheckAndBeep each frame. A randomOne bot calls it only after a 50 to
 * 100 second sleep. CheckAndBeep follows a player under 100 units away and beeps faster as the
 * closest distance reached shrinks.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ExplodeBot : MonoBehaviour {
	private NavMeshAgent nav;
	private AudioSource aud;
	public AudioClip bleep;
	private float bleepTimer;
	private float distanceToPlayer;
	private GameObject player;
	private Light light;
	private float lightOff;
	private float closest;
	private int bleeps;
	public GameObject explosion;
	private float speed;
	public bool randomOne;
	float sleep;

	// Use this for initialization
	void Start () {
		speed = Random.Range (4f, 10f);
		nav = GetComponent<NavMeshAgent> ();
		aud = GetComponent<AudioSource> ();
		light = GetComponentInChildren<Light> ();
		closest = 100;
		bleeps = 0;
		sleep = Random.Range (50, 100);
		aud.pitch = 0.8f;
	}
	void Update () 
	{
		sleep -= Time.deltaTime;
		nav.speed = speed;
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player");
		} 
		else {
			if (randomOne) {
				if (sleep <= 0) {
					CheckAndBeep ();
				} else {
					distanceToPlayer = 999;
					light.enabled = false;
				}
			} else {
				CheckAndBeep ();
			}
		}
	}

	void CheckAndBeep ()
	{
		distanceToPlayer = Vector3.Distance (transform.position, player.transform.position);
		if (distanceToPlayer < 100) {
			nav.SetDestination (player.transform.position);
			nav.isStopped = false;
			if (distanceToPlayer < closest) {
				closest = distanceToPlayer;
			}
			// bleepTimer grows 15 per second and fires at closest, so at a closest distance of 30
			// a beep comes every 2 seconds; closest only decreases, so the rate never slows.
			bleepTimer += Time.deltaTime*15;
			if (bleepTimer >= closest) {
				aud.pitch += 0.02f;
				aud.PlayOneShot (bleep);
				bleepTimer = 0;
				lightOff = 0.2f;
				bleeps++;
			}
		} else {
			nav.isStopped = true;
		}
		if (lightOff > 0) {
			light.enabled = true;
			lightOff -= Time.deltaTime;
		} else {
			light.enabled = false;
		}
		// The 26th beep spawns the explosion and removes the bot.
		if (bleeps > 25) {
			GameObject boom = Instantiate (explosion, transform.position, Quaternion.identity);
			Destroy (this.gameObject);
		}
	}
}
