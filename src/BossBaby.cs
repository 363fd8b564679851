/*
 * Turns on extra boss turrets as the boss weakens: turrets 3-5 at boss HP 80 or below and turrets
 * 6-8 at 50 or below. Each group switches off again whenever HP is above its threshold.
 */
using UnityEngine;

public class BossBaby : MonoBehaviour {

	public GameObject turret3;
	public GameObject turret4;
	public GameObject turret5;
	public GameObject turret6;
	public GameObject turret7;
	public GameObject turret8;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if (BossTrigger.bossHp <= 80) {
			turret3.SetActive (true);
			turret4.SetActive (true);
			turret5.SetActive (true);
		} else {
			turret3.SetActive (false);
			turret4.SetActive (false);
			turret5.SetActive (false);
		}

		if (BossTrigger.bossHp <= 50) {
			turret6.SetActive (true);
			turret7.SetActive (true);
			turret8.SetActive (true);
		} else {
			turret6.SetActive (false);
			turret7.SetActive (false);
			turret8.SetActive (false);
		}
	}
}
