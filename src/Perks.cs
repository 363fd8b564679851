using UnityEngine;

/// <summary>
/// Static perk values are read across scripts. Each frame, this applies movement values to the
/// first-person controller.
/// </summary>
public class Perks : MonoBehaviour {

	public GameObject player; // Player object

	// Useful info
	public static int cool; // Helps projectile heat not cook gun
	public static int multi; // Multi health gain
	public static int ammo; // Multi ammo gain
	public static float shop; // Sale!!!
	public static int explode; // Health on explode kill
	public static int maxHealth; // More health
	public static int maxAmmo; // More ammo
	public static float turretRate; // Turret regen rate
	public static float explodeRadius; // Explode radius
	public static int expodeBurn; // Explode burning chance
	public static int grenadeDrop; // Chance to drop more grenades
	public static int shopStock; // More shop stock
	public static int regen; // Regen hp 
	public static int torchRange; // Torch time
	public static int damage; // Damage
	public static float heat; // Heat gen
	public static int crit; // Crit chance
	public static float walkSpeed; // Extra movement speed
	public static float jumpHeight; // Jump height
	public static int focus; // Elbow Oil regen
	public static int quickExit; // Quick replace after death
	public static int burning; // Bullet burn chance
	public static int burnDamage; // Burn per second
	public static int explodeProtect; // Explode protection
	public static int explodeDamage; // Enemy bullet damage per explode level
	public static float sprint; // Sprint speeed
	public static int stunChance; // Stun bullet chance
	public static int stunTime; // Stun bullet time
	public static int headBonus; // Head shot time bonus
	public static float headBonusTime;
	public static int headCurrent;
	public static float partPrice; // Cheaper parts
	public static int parts; // Value of parts pickups
	public static float oxygen; // Oxygen usage
	public static int bounces; // Bullet bounces
	public static int grenBurn; // Grenade burn damage
	public static int grenShock; // Grenade stun time
	public static int wage; // Wager give/take
	public static int tempBonus;
	public static float gunRate; // Shoot speed
	public static float gunDam; // Gun damage per level
	public static int homingBullet; // Homing bullet chance
	public static float nocturnal; // Damage at night
	public static int leech; // Leech parts per kill value
	public static float shield;
	public static int turDam; // Turret damage
	public static int hackSpeed; // Hacking speed

	// Use this for initialization
	void Start () {
		// partPrice and shop act as divisors or multipliers. Unset zeros are replaced by 1, which
		// keeps division by partPrice finite in PipeFix.
		if (partPrice == 0) {
			partPrice = 1;
		}
		if (shop == 0) {
			shop = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Timer for the ole' headshots
		if (headBonusTime > 0) {
			headBonusTime -= Time.deltaTime;
		} else {
			// The headshot streak resets to zero once headBonusTime runs out.
			headCurrent = 0;
		}
		if (player != null) {
			if (CanvasCont.hp > 0) {
				if (CanvasCont.stunned <= 0) {
					// Tutorial sprint fast thing
					if (RobotMakerPan.t1 == 5 || RobotMakerPan.t2 == 5 || RobotMakerPan.t3 == 5) {
						if (BonusCont.timer > 0 && BonusCont.bonus == 2) {
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 18 + walkSpeed;
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_JumpSpeed = 8 + jumpHeight;
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 18 + walkSpeed + sprint;
						} else {
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 9 + walkSpeed;
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_JumpSpeed = 8 + jumpHeight;
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 9 + walkSpeed + sprint;
						}
					} else {
						if (BonusCont.timer > 0 && BonusCont.bonus == 2) {
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 16 + walkSpeed;
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_JumpSpeed = 7 + jumpHeight;
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 16 + walkSpeed + sprint;
						} else {
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 8 + walkSpeed;
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_JumpSpeed = 6 + jumpHeight;
							player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 8 + walkSpeed + sprint;
						}
					}
				} else {
					// A stunned player cannot walk, run or jump.
					player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 0;
					player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_JumpSpeed = 0;
					player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 0;
				}
			} else {
				// At zero health the player is frozen in levels, but in the hub the last speeds
				// are left unchanged.
				if (HubCanvas.hub == false) {
					player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_WalkSpeed = 0;
					player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_JumpSpeed = 0;
					player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController> ().m_RunSpeed = 0;
				}
			}
		} else {
			// While no player is found, no speeds are applied. The search repeats each frame.
			player = GameObject.FindGameObjectWithTag ("Player");
		}
	}
}
