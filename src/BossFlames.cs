using UnityEngine;

public class BossFlames : MonoBehaviour {

	public ParticleSystem	parts;
	public int hp;

	// Use this for initialization
	void Start () {
		parts = GetComponent<ParticleSystem> ();
	}
	
	// Update is called once per frame
	void Update () {

		// Each flame emitter lights at its own hp threshold and goes out once the boss is dead.
		if (BossTrigger.bossHp <= hp) {

			if (BossTrigger.bossHp > 0)
				parts.enableEmission = true;
			else
				parts.enableEmission = false;
		}
		else {
			parts.enableEmission = false;

		}
	}
}
