/*
 * A pipe in a power chain. The starter is powered while RandomMaster.powerOut is above zero, and
 * every other pipe copies previousPipe's powered only when that pipe is fixed, so one broken link
 * unpowers everything after it. Each pipe starts fixed on a 1 in 2 roll. An unfixed pipe shows its
 * cost to a nearby player, and pressing E pays CanvasCont.parts to fix it. Emission turns cyan
 * where powered and red otherwise, with sparks on a powered but unfixed pipe.
 */
using UnityEngine;
using UnityEngine.UI;

public class PipeFix : MonoBehaviour {

	// Cost
	private int cost;

	// Are we the first pipe?
	public bool starter;
	public bool ender;

	// Are we powered?
	public bool powered;

	// Are we working?
	public bool isFixed;

	// Player stuff
	public GameObject canvas; // Main canvas
	public Text costText; // Cost
	public Text prompt; // Ready?
	public GameObject pipeTrans; // Pipe transparent
	public GameObject fixedPipe; // Pipe model
	public GameObject previousPipe; // Pipe before this one
	private bool nearPlayer; // Is player near this pipe?

	public Renderer mePipe;
	private Material mePipeMat;
	public Renderer youPipe;
	private Material youPipeMat;

	public ParticleSystem sparks;

	private int preFixedChance;

	// Use this for initialization
	void Start () {
		preFixedChance = Random.Range (0, 2);
		mePipeMat = mePipe.material;
		youPipeMat = youPipe.material;

		if (preFixedChance == 0) {
			isFixed = true;
		}
	}

	// Update is called once per frame
	void Update () {
		// Calculate cost
		if (RobotMakerPan.t1 == 3 || RobotMakerPan.t2 == 3 || RobotMakerPan.t3 == 3) {
			// Example: at level 4 with partPrice 1 the cost is 12 here or 24 below; a partPrice of
			// 1.5 turns 24 into 16.
			cost = Mathf.RoundToInt((RandomMaster.level * 3) / Perks.partPrice);
		} else {
			cost = Mathf.RoundToInt((RandomMaster.level * 6) / Perks.partPrice);			
		}

		if (isFixed == false) {
			canvas.SetActive (nearPlayer);
			costText.text = cost.ToString ();
			if (CanvasCont.parts >= cost) {
				prompt.text = "(E) Fix";
			} else {
				prompt.text = "";
			}
		} else {
			canvas.SetActive (false);
			prompt.gameObject.SetActive (false);

		} 
		// Pipe colour
		if (RandomMaster.powerOut > 0) {
			if (powered == true) {
				mePipeMat.SetColor ("_EmissionColor", Color.cyan);
				if (isFixed == true) {
					youPipeMat.SetColor ("_EmissionColor", Color.cyan);
					sparks.enableEmission = false;
				} else {
					sparks.enableEmission = true;
				}
			} else {
				mePipeMat.SetColor ("_EmissionColor", Color.red);
				youPipeMat.SetColor ("_EmissionColor", Color.red);
				sparks.enableEmission = false;
			}
		} else {
			powered = false;
			mePipeMat.SetColor ("_EmissionColor", Color.red);
			youPipeMat.SetColor ("_EmissionColor", Color.red);
			sparks.enableEmission = false;
		}

		// Powering
		if (starter == false) {
			// Non-starter pipes need a previousPipe that has a PipeFix. Each pipe reads its
			// predecessor's last value, so power may take several frames to run down a long chain.
			PipeFix checker = previousPipe.GetComponent<PipeFix> (); // Previous pipe
			if (checker.isFixed) {
				powered = checker.powered;
			} else {
				powered = false;
			}
		} else {
			if (RandomMaster.powerOut > 0) {
				powered = true;
			} else {
				powered = false;
			}
		}
		// Wrapping up
		if (isFixed == false) {
			if (nearPlayer == true && Input.GetKeyDown (KeyCode.E)) {
				if (CanvasCont.parts >= cost) {
					FixPipe ();
				}
			}
			pipeTrans.SetActive (nearPlayer);
			fixedPipe.SetActive (false);
		} else {
			pipeTrans.SetActive (false);
			fixedPipe.SetActive (true);
		}
	}

	// Fix it
	void FixPipe () {
		// The cost is checked again here, so parts are spent only when the total covers it.
		if (CanvasCont.parts >= cost) {
			CanvasCont.parts -= cost;
			isFixed = true;
		}
	}

	// Set near player
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			nearPlayer = true;
		}
	}
	void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			nearPlayer = false;
		}
	}
}
