using UnityEngine;

public class RandomScale : MonoBehaviour {

	public float minScale;
	public float maxScale;

	// Use this for initialization
	void Start () {

		// One factor for all axes keeps the proportions.
		gameObject.transform.localScale = Vector3.one * (Random.Range (minScale, maxScale));

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
