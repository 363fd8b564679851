/*
 * Spins the object about its Y axis at one degree per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlaneRotation : MonoBehaviour {

	void Update ()
	{
		transform.Rotate (new Vector3 (0, 1, 0) * Time.deltaTime);
	}
}
