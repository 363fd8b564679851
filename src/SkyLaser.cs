/*
 * Drives one laser strike. After 3 seconds it turns on the laser and a light and plays the sound
 * once, with an integer light range of 5 to 24 and intensity of 1 to 14. Six seconds later it
 * hides the laser, the light and the projector.
 */
using UnityEngine;

public class SkyLaser : MonoBehaviour
{
    private AudioSource aud;
    public AudioClip sound;
    public GameObject laser;
    public Light light;
    float timer;
    bool lasering;
    public GameObject projector;

    // Start is called before the first frame update
    void Start()
    {
        aud = GetComponent<AudioSource>();
        lasering = false;
        timer = 3;
        laser.SetActive(false);
        light.gameObject.SetActive(false);
        light.intensity = 0;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if(timer <= 0)
        {
            if(!lasering)
            {
                light.gameObject.SetActive(true);
                aud.PlayOneShot(sound);
                timer = 6;
                lasering = true;
                laser.SetActive(true);
                light.range = Random.Range(5, 25);
                light.intensity = Random.Range(1, 15);
            }
            else
            {
                // Once the six seconds are up, the timer keeps falling, so this branch runs every
                // frame and keeps everything hidden.
                projector.SetActive(false);
                if (timer <= 0)
                {
                    laser.SetActive(false);
                    light.intensity = 0;
                    light.gameObject.SetActive(false);
                }
            }
        }
    }
}
