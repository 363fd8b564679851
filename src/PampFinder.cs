/*
 * Hovers distance units above the chamber that the object tagged MySon picked through
 * ShowGoldenPath, searching each frame until both are found. Its 20 s countdown runs only while
 * RandomMaster.reallyReady is true; once it expires, the object destroys itself whenever
 * Objectives.generators is false.
 */
using UnityEngine;

public class PampFinder : MonoBehaviour {

	public GameObject target;
	public float distance = 45;

	GameObject mySon;
	float checker;

	// Use this for initialization
	void Start () {
		checker = 20f;
	}
	
	// Update is called once per frame
	void Update () {
		if (RandomMaster.reallyReady == true) {
			checker -= Time.deltaTime;
		}
		if (mySon == null) {
			mySon = GameObject.FindGameObjectWithTag ("MySon");
		} else {
			if (target == null) {
				target = mySon.GetComponent<ShowGoldenPath>().pickedChamber;
			}
		}
		if (target != null) {
			transform.position = new Vector3 (target.transform.position.x, target.transform.position.y + distance, target.transform.position.z);
		}
		if (checker < 0f && Objectives.generators == false){
			Destroy(this.gameObject);
		}
	}
}
