/*
 * After a one-second timer, spawns one randomly picked extension prefab at this object's position
 * and rotation, or a random stopper when stopChance is zero, then destroys itself the following
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExtensionMaker : MonoBehaviour {

	public List<GameObject> extensions;
	private int selected;
	public List<GameObject> stoppers;
	private int stopSelected;
	private float timer;
	public bool done;
	public GameObject stopper;
	private int stopChance;
	private int difficulty;

	// Use this for initialization
	void Start () {
		timer = 1;
		selected = Random.Range (0, extensions.Count);
		stopSelected = Random.Range (0, stoppers.Count);
		difficulty = Difficulty.dif + 2;
		if (RandomMaster.level == 1) {
			// Integer Random.Range excludes its maximum, so level 1 gets a stopper one time in
			// three, other levels one in four.
			stopChance = Random.Range (0, 3);
		} else {
			stopChance = Random.Range (0, 4);
		}
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if (timer <= 0) {
			if (!done) {
				if (stopChance != 0) {
					Instantiate (extensions [selected], transform.position, transform.rotation);
				} else {
					Instantiate (stoppers [stopSelected], transform.position, transform.rotation);
				}
				done = true;
			} else {
				Destroy (this.gameObject);
			}
		}
	}
}
