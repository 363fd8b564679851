/*
 * Plays one clip chosen at random from sounds, optionally at a random pitch of 0.6 to 1.3. It
 * enables the AudioSource only while RandomMaster.reallyReady is set. sounds must hold at least
 * one clip.
 */
using UnityEngine;
using System.Collections.Generic;
public class RandomSoundFromList : MonoBehaviour {

	public bool randomPitch;

	public bool looping;

	public List<AudioClip> sounds;

	int selected;

	 AudioSource audio;


	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();

	    selected = Random.Range(0,sounds.Count);

		audio.clip = sounds[selected];

		audio.loop = looping;

		if (randomPitch) 
		{
			audio.pitch = Random.Range(0.6f,1.3f);
		}
		else
		{
			audio.pitch = 1;
		}

		audio.Play ();


	}
	
	// Update is called once per frame
	void Update () {
		audio.enabled = RandomMaster.reallyReady;
	}
}
