using UnityEngine;

public class PampStorm : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// level / 2 is evaluated before it becomes a float, so level 3 gives a speed of 1, not
		// 1.5.
		float speed = RandomMaster.level / 2;
		// The storm only advances once gasTime has run out.
		if (RandomMaster.gasTime <= 0) {
			transform.Translate (Vector3.forward * Time.deltaTime * speed);
		}
	}
}
