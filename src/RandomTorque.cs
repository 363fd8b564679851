/*
 * Gives the rigidbody a random horizontal push of up to 40 per axis and a random spin when it
 * starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RandomTorque : MonoBehaviour {

	public RandomTorque () {
	}

	void Start () 
	{
		gameObject.GetComponent<Rigidbody>().AddForce (new Vector3(Random.Range (-20f, 20f), 0, Random.Range (-20f, 20f)) * 2);
	    gameObject.GetComponent<Rigidbody>().AddTorque (new Vector3 (Random.Range(-20f, 20f), Random.Range(-20f, 20f), Random.Range(-20f, 20f)));
	}
}
