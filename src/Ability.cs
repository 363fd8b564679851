using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ability : MonoBehaviour {

	public static int						ability;
	public static float						abilityTimer;
	public SlowMo							slowMo;

	

	// Use this for initialization
	void Start () {

		slowMo		= GetComponent<SlowMo>();

		ability		= 1;
		abilityTimer = 30f;
		
	}

	void Update () {
	
		// Recharge only runs once slow-mo juice is spent; UpgradePan.ability scales the rate, so
		// at 1 a full charge from 0 takes 30 seconds.
		if (SlowMo.slowJuice <= 0f && abilityTimer < 30f) {
			abilityTimer += Time.deltaTime * UpgradePan.ability;
		}

		if (Input.GetKeyDown (KeyCode.Q)) {
			if (abilityTimer >= 30f && ability == 1) {
				slowMo.DoAbility ();
				abilityTimer = 0f;
			}
				
			// A press while the ability runs (the timer stays 0 until the juice is spent) stops it.
			else if (abilityTimer == 0f) {
				slowMo.StopAbility ();
			}
		}
	}
}
