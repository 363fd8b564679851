/*
 * Plays one randomly picked looping clip per object once RandomMaster.reallyReady is true, with
 * pitch and volume chosen once in Start. Powered sources hold that volume while
 * RandomMaster.powerOut is above zero and fade otherwise, and the source is disabled while
 * UnderwaterWilson.underwater is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmbientSounds : MonoBehaviour
{

	public List<AudioClip>	sounds;
	private bool			playing;
	private int				selectedSound;
	private AudioSource		aud;
	public bool				powered;
	private float			volume;

	

	// Use this for initialization
	void Start ()
	{

		aud				= GetComponent<AudioSource> ();
		playing			= false;
		// The integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can be
		// chosen.
		selectedSound	= Random.Range (0, sounds.Count);
		aud.clip		= sounds [selectedSound];
		aud.loop		= true;
		aud.pitch		= Random.Range (0.7f, 1.2f);
		volume			= Random.Range (0.5f, 1f);


	} //END START



	void Update ()
	{

		if (RandomMaster.reallyReady) {
		
			if (!playing) {
				aud.Play ();
				playing = true;
			}
		
			if (playing) {

				if (powered) {
					if (RandomMaster.powerOut > 0) {
						aud.volume = volume;
					} else if (aud.volume > 0) { 
						// At 0.1 per second a volume of 0.8 fades out in about 8 seconds, and the
						// fade stops once volume is no longer above zero.
						aud.volume -= Time.deltaTime * 0.1f;
					}
				} else {

					aud.volume = volume;
				}
			}

			if (UnderwaterWilson.underwater)
				aud.enabled = false;
			else
				aud.enabled = true;
		
		}
	} //END UPDATE

} //END SCRIPT
