/*
 * Marks the escort's destination. While an Escort-tagged collider stays in the trigger, alive and
 * not yet delivered, it sets that machine's mining flag and tries Deliver. Deliver completes the
 * objective and spawns pamp only once EndRandomy.isOpen is true. Particles emit only while the
 * escort is present, alive and undelivered.
 */
using UnityEngine;
using UnityEngine.UI;

public class EscortTarget : MonoBehaviour 
{

	public GameObject pamp;
	public bool delivered;
	public bool here;
	public ParticleSystem parts;


	void Start () 
	{
	
	}

	void Update () 
	{
		if (here) {
			if (!delivered) {
				if (Objectives.escortHealth > 0) {
					parts.enableEmission = true;
				} else {
					parts.enableEmission = false;
				}
			} else {
				parts.enableEmission = false;
			}
		} else {
			parts.enableEmission = false;
		}
	}

	void Deliver ()
	{
		if (EndRandomy.isOpen) {
			Objectives.escortComplete = true;
			delivered = true;
			Instantiate (pamp, transform.position, Quaternion.identity);
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Escort") {
			here = true;
		}
	}
	public void OnTriggerExit (Collider other)
	{
		if (other.tag == "Escort") {
			here = false;
		}
	}
	void OnTriggerStay (Collider other)
	{
		if (other.tag == "Escort") {
			if (!delivered) {
				if (Objectives.escortHealth > 0) {
					other.GetComponent<EscortMachine> ().mining = true;
					Deliver ();
				}
			}
		}
	}
}
