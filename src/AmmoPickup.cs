/*
 * Spawns as a timed pickup that adds ammo or health to the player. Start rolls a size from 0-9:
 * 0-6 is small (value 2), 7-8 medium (value 5) and 9 large (value 10), so about 70/20/10 percent,
 * and scales the object to match. Update counts down a 5-10 second life, blinks the renderer
 * during the last 3 seconds and destroys the object at zero. A Player-tagged touch adds the value
 * to Gun.ammo or CanvasCont.hp only while that total is below its Perks cap, then sets a popup and
 * a sound flag and destroys the pickup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AmmoPickup : MonoBehaviour
{

	public bool		health;
	public int		value;
	private int		realValue;
	private int		scoreBonus;
	private Light	light;
	public Renderer	rend;
	private float	timer;
	private bool	on;
	private float	flashTime;
	private float	flashes;
	private bool	collected;
	private int		size;
	private bool	medium;
	private bool	large;


	// Use this for initialization
	void Start ()
	{

		collected	= false;
		timer		= Random.Range (5f, 10f);
		light		= GetComponentInChildren<Light> ();

		size	= Random.Range (0, 10);

		if (size < 7) {
			medium	= false;
			large	= false;
		}

		if (size == 7 || size == 8) {
			medium = true;
			large = false;
		}

		if (size == 9) {
			medium = false;
			large = true;
		}

		if (!medium && !large) {
			realValue = 2;
			gameObject.transform.localScale = Vector3.one * 0.12f;
		} else if (medium && !large) {
			realValue = 5;
			gameObject.transform.localScale = Vector3.one * 0.25f;
		} else if (!medium && large) {
			realValue = 10;
			gameObject.transform.localScale = Vector3.one * 0.4f;
		}

	} //END START



	void Update ()
	{

		// The light follows the blink state, so it stays off until DoFlash first switches it on.
		light.enabled = on;

		scoreBonus = CanvasCont.multi;

		timer -= Time.deltaTime;

		if (timer < 3)
			DoFlash ();

		if (timer <= 0)
			Destroy (gameObject);

	} //END UPDATE



	void DoFlash ()
	{

		flashTime -= Time.deltaTime;

		if (flashTime <= 0)
		{

			flashes += 0.05f;

			// flashes and flashTime start at zero, so the first toggle is immediate, and the gaps
			// then shrink by 0.05 s each time (0.55, 0.50, 0.45 ...), making the blinking speed up
			// as removal nears.
			flashTime = 0.6f - flashes;

			if (on)
			{
				rend.enabled = false;

				on = false;
			}
			else
			{
				rend.enabled = true;

				on = true;
			}
		}

	} //END DO FLASH



	public void OnTriggerEnter (Collider other)
	{

		if (other.gameObject.tag == "Player" && !collected)
		{
			if (!health)
			{
				// The cap decides only whether the pickup is taken, and the full value is then
				// added: ammo 1 below the cap plus a large pickup ends 9 above it.
				if (Gun.ammo < Perks.maxAmmo)
				{

					AudioPlayer.ammoPlay = 1;

					Gun.ammo += realValue;

					CanvasCont.panTime = 0.1f;
					CanvasCont.panCol = 1;

					// collected blocks a second trigger before Destroy takes effect at the end of
					// the frame.
					collected = true;

					if (!medium && !large) {
						CanvasCont.quickPopColour	= Color.yellow;
						CanvasCont.quickPop			= "Small Ammo Collected";
						CanvasCont.quickPopTime			= 1f;
					} else if (medium && !large) {
						CanvasCont.quickPopColour	= Color.yellow;
						CanvasCont.quickPop			= "Medium Ammo Collected";
						CanvasCont.quickPopTime			= 1f;
					} else if (!medium && large) {
						CanvasCont.quickPopColour	= Color.yellow;
						CanvasCont.quickPop			= "Large Ammo Collected";
						CanvasCont.quickPopTime			= 1f;
					}

					Destroy (gameObject);

				}
			} else {
				if (CanvasCont.hp < Perks.maxHealth)
				{

					AudioPlayer.healthPlay = 1;

					CanvasCont.hp += realValue;

					CanvasCont.panTime = 0.1f;
					CanvasCont.panCol = 2;

					collected = true;

					if (!medium && !large) {
						CanvasCont.quickPopColour	= Color.green;
						CanvasCont.quickPop			= "Small Health Collected";
						CanvasCont.quickPopTime			= 1f;
					} else if (medium && !large) {
						CanvasCont.quickPopColour	= Color.green;
						CanvasCont.quickPop			= "Medium Health Collected";
						CanvasCont.quickPopTime			= 1f;
					} else if (!medium && large) {
						CanvasCont.quickPopColour	= Color.green;
						CanvasCont.quickPop			= "Large Health Collected";
						CanvasCont.quickPopTime			= 1f;
					}

					Destroy (gameObject);
				}
			}
		}

	} //END ON TRIGGER ENTER

} //END SCRIPT
