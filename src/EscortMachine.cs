/*
 * Drives an escort vehicle over a NavMesh toward an object tagged EscortTarget, with its
 * visibility, movement and label governed by static state in Objectives, RandomMaster and
 * EndRandomy. Each frame Update refreshes the label, rerolls speed now and then, rechecks the path
 * to the target every 3 seconds, shows or hides parts and collider by escort health, and decides
 * whether to stop. The agent moves only while the player is within 13 units, unless it is marked
 * stuck, in which case it heads for the player instead. Explosions entering its trigger lower the
 * shared escort health.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Collections.Generic;

public class EscortMachine : MonoBehaviour {

	public Transform aimForThis;
	public GameObject body;
	NavMeshAgent nav;
	Transform player;
	public float distanceToPlayer;
	public Transform target;
	public float speed;
	float changeSpeed;
	public bool stop;
	float hoverTime;
	bool hovUp;
	public GameObject canvas;
	public bool gotIt;
	public List<GameObject> parts;
	Collider col;
	NavMeshPath path;
	float pathCheck;
	public bool stuck;
	public float stuckTime;
	bool drawLine;
	float distanceCheck;
	public bool mining;
	Text text;

	void Start () 
	{
		// Health is a static field, so each Start resets it to 100 for every reader.
		Objectives.escortHealth = 100;
		nav = GetComponent<NavMeshAgent> ();
		gotIt = false;
		col = GetComponent<Collider> ();
		text = canvas.GetComponentInChildren<Text> ();
	}

	void Update () 
	{

		if (text != null) {
			if (!mining) {
				text.text = "Protect";
			} else {
				if (!EndRandomy.activated) {
					text.text = "Activate Exit";
				} else {
					if (!EndRandomy.isOpen) {
						text.text = "Protect";
					} else {
						text.text = "";
					}
				}
			}
		}
		else {
			// The Text is looked up again each frame until the canvas provides one.
			text = canvas.GetComponentInChildren<Text> ();
		}


		changeSpeed -= Time.deltaTime;
		if (changeSpeed <= 0)
		{
			// Integer Random.Range excludes the maximum, so the next speed change comes after 10
			// to 19 seconds.
			changeSpeed = Random.Range (10,20);
			speed = Random.Range (2f, 6f);
		}
		if (target != null) 
		{
			pathCheck -= Time.deltaTime;
			if (pathCheck <= 0) {
				CheckPath ();
				pathCheck = 3;
			}
		}
		if (RandomMaster.reallyReady) {
			// At zero health the escort and side objectives are cleared and the parts and collider
			// hidden, so later explosions no longer register.
			if (Objectives.escortHealth <= 0) {
				Objectives.escort = false;
				Objectives.sideActive = false;
				foreach (GameObject child in parts) {
					child.gameObject.SetActive (false);
				}
				col.enabled = false;
			} else {
				if (Objectives.escort) {
					foreach (GameObject child in parts) {
						child.gameObject.SetActive (true);
					}
					col.enabled = true;
				} else {
					foreach (GameObject child in parts) {
						child.gameObject.SetActive (false);
					}
					col.enabled = false;
				}
			}
		}
		if (player != null) {
			CheckDistanceToPlayer ();
		} else {
			player = GameObject.FindGameObjectWithTag ("Player").transform;
		}

		if (RandomMaster.reallyReady) {
			// A stuck escort keeps moving toward the player; otherwise it halts once the last
			// sampled player distance reaches 13 or health is gone.
			if (!stuck) {
				if (distanceToPlayer < 13f) {
					if (Objectives.escortHealth > 0) {
						stop = false;
					}
					else {
						stop = true;
					}
				} else {
					stop = true;
				}
			} else {
				stop = false;
			}
		} else {
			stop = true;
		}

		if (Objectives.escort)
		{
			if (Objectives.escortHealth > 0) {
				if (!mining) {
					nav.isStopped = stop;
					// The canvas is shown exactly when the agent is halted; while mining it stays
					// visible and the agent stays still.
					canvas.SetActive (stop);
				}
				else {
					nav.isStopped = true;
					canvas.SetActive (true);
				}
			} else {
				canvas.SetActive (false);
				nav.isStopped = true;
			}

		}
		else 
		{
			nav.isStopped = true;
			canvas.SetActive (false);
			col.enabled = false;
		}

		if (RandomMaster.reallyReady) {
			if (target != null) {
				if (!stuck) {
					nav.SetDestination (target.position);
				} else {
					nav.SetDestination (player.position);
				}
			} else {
				// Path checks and destination updates wait until this lookup has found a target.
				target = GameObject.FindGameObjectWithTag ("EscortTarget").transform;
			}
		}

		nav.speed = speed;

		if (Input.GetKey (KeyCode.T)) {
			drawLine = true;
		} else {
			drawLine = false;
		}

	}

	void CheckDistanceToPlayer ()
	{
		distanceCheck -= Time.deltaTime;
		if (distanceCheck <= 0) {
			// Distance is sampled only every 1 to 3 seconds, so the stop decision can lag the
			// player's real position by that long.
			distanceCheck = Random.Range (1f, 3f);
			if (player != null) {
				distanceToPlayer = Vector3.Distance (transform.position, player.position);
			}
		}
	}
	void CheckPath()
	{
		path = new NavMeshPath ();
		nav.CalculatePath (target.position, path);
		// A complete path with the player under 20 units clears stuck; anything else sets it.
		// Example: complete path, player at 25 gives stuck, so the escort heads for the player.
		if (path.status == NavMeshPathStatus.PathComplete) {
			if (distanceToPlayer < 20) {
				stuck = false;
			}
			else {
				stuck = true;
			}
		} else {
			stuck = true;
		}
		if (path != null) {
			DrawPath ();
		}
	}
	void DrawPath() {	
		// Get the agent component.
		var agent = GetComponent<NavMeshAgent>();
		// Check for nulls (very important) and that there is a valid path computed.
		if (agent == null || agent.path == null)
			return;

		// Get existing line renderer if any.
		var line = GetComponent<LineRenderer>();
		// If no line renderer attached lets add one.
		if (line == null)	{
			line = gameObject.AddComponent<LineRenderer>();
			line.material = new Material(Shader.Find("Sprites/Default")) { color = Color.yellow };
			line.SetWidth(.1f,.1f);
			line.SetColors(Color.yellow, Color.yellow);
		}   

		// The line is rebuilt from path corners every 3 seconds but shown only if T was held on
		// the latest Update.
		line.SetVertexCount(path.corners.Length);
		line.enabled = drawLine;

		for (int i = 0; i < path.corners.Length; i++){
			line.SetPosition(i, path.corners[i]);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Explosion") {
			Objectives.escortHealth -= Random.Range (5, 15);
		}
	}
}
