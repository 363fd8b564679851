/*
 * Plays background music picked at random from auds, then switches to a looping track from
 * battleAuds once EndRandomy.activated is set, fading the volume in several situations. Everything
 * past the mute check needs CanvasCont.hp above zero. Normal music also waits for
 * RandomMaster.reallyReady, and the playing flag records whether a normal track has started. When
 * AudioController.music is false, the volume is forced to zero at both the start and the end of
 * Update, so no volume set in between is heard.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicBoi : MonoBehaviour
{
    public List<AudioClip> auds;
    public List<AudioClip> battleAuds;
    int selected;
    AudioSource m_audio;
    int battleSelect;
    bool playing;
    bool battlePlaying;
    float nextTrack;
    // Start is called before the first frame update
    void Start()
    {
        m_audio = GetComponent<AudioSource>();
        // The integer Random.Range excludes its maximum, so this picks 0 to Count-1. With an empty
        // list it gives 0, and indexing auds[0] later throws.
        selected = Random.Range(0, auds.Count);
        battleSelect = Random.Range(0, battleAuds.Count);
        // The integer range gives a whole number of seconds from 200 to 299 before the next track
        // change.
        nextTrack = Random.Range(200, 300);
    }

    // Update is called once per frame
    void Update()
    {
        if(!AudioController.music)
        {
            m_audio.volume = 0f;    
        }

        if(CanvasCont.hp > 0)
        {
            if (RandomMaster.reallyReady)
            {
                if (!RandomMaster.failed && !EndRandomy.activated)
                {
                    if (!playing)
                    {
                        if (AudioController.music)
                        {
                            m_audio.volume = 0.6f;
                        }
                        playing = true;
                        m_audio.clip = auds[selected];
                        m_audio.Play();
                    }
                    else
                    {
                        // Looping is turned off so a normal track can end on its own. When the
                        // countdown passes zero, a new random index is played, which may be the
                        // same track again, and the timer is rerolled.
                        m_audio.loop = false;
                        nextTrack -= Time.deltaTime;
                        if (nextTrack < 0)
                        {
                            selected = Random.Range(0, auds.Count);
                            m_audio.clip = auds[selected];
                            m_audio.Play();
                            nextTrack = Random.Range(200, 300);
                        }
                    }
                }
            }
            else
            {
                // Clearing playing while not ready means the first branch will start a track again
                // once reallyReady returns.
                playing = false;
            }

            if (playing)
            {
                if (EndRandomy.activated)
                {
                    // The battle track is started only once, with looping on. After that, this
                    // branch only adjusts the volume.
                    if (!battlePlaying)
                    {
                        m_audio.loop = true;
                        battlePlaying = true;
                        m_audio.clip = battleAuds[battleSelect];
                        m_audio.Play();
                    }
                    else
                    {
                        if (EndRandomy.isOpen)
                        {
                            // Fades at 0.1 per second, so from 0.7 the music reaches silence in
                            // about 7 seconds.
                            m_audio.volume -= Time.deltaTime * 0.1f;
                        }
                        else
                        {
                            if (AudioController.music)
                            {
                                m_audio.volume = 0.7f;
                            }
                        }
                    }
                }
                else
                {
                    // Before the end is activated, getting within 50 units of it starts the same
                    // slow fade.
                    if (DistanceToEnd.distanceToEnd < 50)
                    {
                        m_audio.volume -= Time.deltaTime * 0.1f;
                    }
                }
            }
        }
        else
        {
            // After death, the volume falls at 0.25 per second, so from 0.6 it is silent in about
            // 2.4 seconds.
            m_audio.volume -= Time.deltaTime * 0.25f;
        }

        if (!AudioController.music)
        {
            m_audio.volume = 0f;
        }
    }


}
