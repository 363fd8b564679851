/*
 * Plays one-shot effects requested through static int flags. A script sets a flag above zero, and
 * the next Update plays the matching clip once on the shared AudioSource and resets the flag to
 * zero. Each flag is checked on its own, so several clips can start in the same frame.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {

	private AudioSource					aud;
	public AudioClip					lvlUp;
	public AudioClip					interact;
	public AudioClip					buy;
	public AudioClip					die;
	public AudioClip					splash;
	public AudioClip					pampCollect;
	public AudioClip					parts;
	public AudioClip					ammo;
	public AudioClip					health;
	public AudioClip					spooky;
	public AudioClip					powerup;
	public AudioClip					hiss;

	public static int					ammoPlay;
	public static int					healthPlay;
	public static int					partPlay;
	public static int					lvlUpPlay;
	public static int					interactPlay;
	public static int					buyPlay;
	public static int					diePlay;
	public static int					splashPlay;
	public static int					pampCollectPlay;
	public static int					spookyPlay;
	public static int					powerupPlay;
	public static int					hissPlay;

	
	void Start ()
	{
		aud				= GetComponent<AudioSource>();
		aud.clip		= null;
		aud.playOnAwake	= false;

		// ammoPlay, healthPlay and partPlay are not cleared here, so any value they already hold
		// still plays on the first Update.
		powerupPlay		= 0;
		spookyPlay		= 0;
		lvlUpPlay		= 0;
		interactPlay	= 0;
		buyPlay			= 0;
		diePlay			=	0;
		splashPlay		= 0;
		pampCollectPlay	=0;
		hissPlay		= 0;
	}
	

	void Update ()
	{

			// A flag set twice before Update still plays only once, because it works as a trigger
			// and not as a count.
			if (hissPlay > 0)	{

				aud.PlayOneShot (hiss);
				hissPlay = 0;

			}

			if (powerupPlay > 0) {

				aud.PlayOneShot (powerup);
				powerupPlay = 0;
			}

			if (spookyPlay > 0)	{

				aud.PlayOneShot (spooky);
				spookyPlay = 0;
			}

			if (ammoPlay > 0)	{

				aud.PlayOneShot (ammo);
				ammoPlay = 0;
			}

			if (healthPlay > 0)	{

				aud.PlayOneShot (health);
				healthPlay = 0;
			}

			if (pampCollectPlay > 0) {

				aud.PlayOneShot (pampCollect);
				pampCollectPlay = 0;
			}

			if (partPlay > 0) {

				aud.PlayOneShot (parts);
				partPlay = 0;
			}

			if (lvlUpPlay > 0)	{

				aud.PlayOneShot (lvlUp);
				lvlUpPlay = 0;

			}

			if (interactPlay > 0) {

				aud.PlayOneShot (interact);
				interactPlay = 0;
			}

			if (diePlay > 0) {

				aud.PlayOneShot (die);
				diePlay = 0;
			}

			if (buyPlay > 0) {

				aud.PlayOneShot (buy);

				buyPlay = 0;
			}

			if (splashPlay > 0) {

				aud.PlayOneShot (splash);
				splashPlay = 0;
			}
	}

	/// <summary>
	/// Buy sets aud.clip and calls Play instead of going through the flag path and PlayOneShot.
	/// </summary>
	public void Buy ()
	{
		aud.clip = buy;
		aud.Play ();
	}
}
