using UnityEngine;

public class AnimationEnd : MonoBehaviour {

	public float life;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		life -= Time.deltaTime;

		if (life <= 0) {
			// Deactivates rather than destroys, so the object can be reused by re-enabling it
			// after resetting life.
			gameObject.SetActive (false);
		}
	}
}
