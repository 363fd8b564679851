using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class F3DDespawn : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Removes the object two seconds after it spawns, whatever it is doing.
		StartCoroutine ("Despawn");
	}

	IEnumerator Despawn() 
	{
		yield return new WaitForSeconds (2.00f);
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
