/*
 * A short-lived explosion that destroys itself after 0.1 seconds and damages the player on
 * contact.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ExplosionEffect : MonoBehaviour {

	private float timer;
	public int damage;
	int playerDamage;

	void Start () 
	{
		timer = 0.1f;
		damage = UpgradePan.explodeDam + Perks.explodeDamage;
		if (Perks.explodeProtect < 10) {
			playerDamage = 10 - Perks.explodeProtect;
		} else {
			playerDamage = 0;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		timer -= Time.deltaTime;
		if (timer <= 0) {
			Destroy (this.gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			// With bonus 3 active the explosion is only consumed. Otherwise it takes 20 minus
			// twice explodeProtect from shield, or from hp once shield is at or below zero. For
			// example, explodeProtect 3 costs 14.
			if (BonusCont.timer > 0 && BonusCont.bonus == 3) {
				Destroy (this.gameObject);
			} else {
				Destroy (this.gameObject);
				if (CanvasCont.shield <= 0) {
					CanvasCont.hp -= 20 - (Perks.explodeProtect*2);
					if (HubCanvas.challenge && CurrentMission.chalTarget == 1) {
						CurrentMission.chalCurrent -= 20 - (Perks.explodeProtect*2);
					}
				} else {
					CanvasCont.shield -= 20 - (Perks.explodeProtect*2);
				}
				CanvasCont.lastHit = 0;
				CanvasCont.panTime = 0.2f;
				CanvasCont.panCol = 3;
				CameraShake.shakeDuration = 0.1f;
				CameraShake.shakeAmount = 0.7f;
			}
		}
	}
}
