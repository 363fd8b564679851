/*
 * A part pickup. Start rolls its size (7 in 10 small, 2 medium, 1 large), sets worth to a base
 * plus RandomMaster.level, with smaller bases when any RobotMakerPan slot is 7, and scales it to
 * 0.5, 1 or 1.5. Update adds the Perks.parts bonus, counts down a 10–20 s life, blinks in the last
 * 3 s and destroys the pickup on timeout or collection.
 */
using UnityEngine;

public class PartCollection : MonoBehaviour {

	public GameObject spawnFlash;

	// Picked up?
	private bool collected; 

	// Parts you get
	private int worth;

	// Light
	private Light light;

	// Glass
	public Renderer rend;

	// Timer
	private float timer;

	// Flash
	private bool on;
	private float flashTime;
	private float flashes;

	// Size
	private int size;
	private bool medium;
	private bool large;

	// Work bonus
	private float bonus;
	private int worthWork;

	// Total worth
	private int finalWorth;

	// No pickup at start
	private float pickupTimer;

	// Use this for initialization
	void Start () {
		Instantiate (spawnFlash, transform.position, transform.rotation);
		pickupTimer = 0;
		// Pay bonus: 20 % of the worth per Scavenger stack
		bonus = Perks.parts / 5f;
		// Size
		size = Random.Range (0, 10);
		if (size < 7) {
			medium = false;
			large = false;
		}
		if (size == 7 || size == 8) {
			medium = true;
			large = false;
		}
		if (size == 9) {
			medium = false;
			large = true;
		}
		// Worth calc
		if (medium == false && large == false) {
			if (RobotMakerPan.t1 == 7 || RobotMakerPan.t2 == 7 || RobotMakerPan.t3 == 7) {
				worth = 1 + RandomMaster.level;
			} else {
				worth = 2 + RandomMaster.level;
			}
			gameObject.transform.localScale = Vector3.one * 0.5f;
		} else if (medium == true && large == false) {
			if (RobotMakerPan.t1 == 7 || RobotMakerPan.t2 == 7 || RobotMakerPan.t3 == 7) {
				worth = 3 + RandomMaster.level;
			} else {
				// Example: at level 3, a medium pickup without slot 7 is worth 5+3=8. With
				// Perks.parts 2 the bonus is 0.4, RoundToInt(3.2) gives 3, and the payout is 11.
				worth = 5 + RandomMaster.level;
			}
			gameObject.transform.localScale = Vector3.one * 1.0f;
		} else if (medium == false && large == true) {
			if (RobotMakerPan.t1 == 7 || RobotMakerPan.t2 == 7 || RobotMakerPan.t3 == 7) {
				worth = 6 + RandomMaster.level;
			} else {
				worth = 10 + RandomMaster.level;
			}
			gameObject.transform.localScale = Vector3.one * 1.5f;
		}
		// Timer
		timer = Random.Range (10f, 20f);
		// Light
		light = GetComponentInChildren<Light>();
	}
	
	// Update is called once per frame
	void Update () {
		// Timer
		pickupTimer += Time.deltaTime;
		// Bonus calc
		worthWork = Mathf.RoundToInt (worth * bonus);
		// Total calc
		finalWorth = worth + worthWork;
		// The light shines only during the on phases of the blinking, because on stays false until
		// DoFlash first runs.
		light.enabled = on;
		timer -= Time.deltaTime;
		// Flash
		if (timer < 3f) {
			DoFlash ();
		}
		// Destroy if time out
		if (timer <= 0) {
			Destroy (gameObject);
		}
		// Feedback
		if (collected == true) {
			if (medium == false && large == false) {
				CanvasCont.quickPopColour = Color.grey;
				CanvasCont.quickPop = "Small Parts Collected";
			} else if (medium == true && large == false) {
				CanvasCont.quickPopColour = Color.grey;
				CanvasCont.quickPop = "Medium Parts Collected";
			} else if (medium == false && large == true) {
				CanvasCont.quickPopColour = Color.grey;
				CanvasCont.quickPop = "Large Parts Collected";
			}
			CanvasCont.quickPopTime = 1;
			Destroy (gameObject);
		}
	}

	// Glass flash
	void DoFlash () {
		// flashTime starts at 0, so the first toggle is immediate. Each toggle adds 0.05 to
		// flashes, giving intervals of 0.55, 0.5, 0.45 s and so on, so the blinking speeds up.
		flashTime -= Time.deltaTime;
		if (flashTime <= 0) {
			flashes += 0.05f;
			flashTime = 0.6f - flashes;
			if (on == true) {
				rend.enabled = false;
				on = false;
			} else {
				rend.enabled = true;
				on = true;				
			}
		}
	}

	// Pick up
	void OnTriggerEnter (Collider other) {
		// The 0.1 s delay keeps the pickup from being collected the instant it spawns.
		if (pickupTimer > 0.1f) {
			if (other.tag == "Player") {
				if (collected == false) {
					AudioPlayer.partPlay = 1;
					CanvasCont.parts += finalWorth;
					// collected blocks a second payout; the popup and the destruction happen in
					// the next Update.
					collected = true;
				}
			}
		}
	}
}
